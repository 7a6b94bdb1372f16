/*
 * Drives the game's menu and play scenes through their public buttons, frames and saved
 * preferences, and checks the visible outcome. GameTest resets the process-wide state before each
 * test: it points PlayerPrefs at a fresh temporary file and clears statics such as
 * BulletHit.shakeObject and RTCTankController.speed. MenuTests then opens scene 0, while each
 * PlayTests case calls Play to store a level and open scene 1. Time moves only through
 * Scenes.Frame and Scenes.Run, so every timing assertion counts from those calls. The Menu and
 * Game casts assume that the matching scene is the one currently loaded.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts with its own empty PlayerPrefs file and a scene freshly built by the example's scene code.
public abstract class GameTest
{
	/// <summary>
	/// Runs once per process, before any test constructor, so scene registration is never repeated.
	/// </summary>
	static GameTest() => Scenes.Register();

	protected GameTest()
	{
		// A new temporary file per test means no unlocked level, gun choice or volume setting
		// carries over from an earlier test.
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		// Invariant culture makes the slider label format 0.4 as "0.4" on any machine.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		// A test that ends paused or failed leaves timeScale at 0 and the listener paused, so both
		// are restored here.
		Time.timeScale = 1;
		AudioListener.pause = false;
		Host.quit = false;
		Scenes.Light = false;
		RTCTankController.speed = 0;
		BulletHit.shakeObject = false;
	}

	protected static void Open(int scene)
	{
		SceneManager.Load(scene);
		Scenes.Frame();
	}

	/// <summary>
	/// SceneLevel1 is written before scene 1 opens, so the game scene finds the chosen level when
	/// it loads.
	/// </summary>
	protected static void Play(int level)
	{
		PlayerPrefs.SetInt("SceneLevel1", level);
		Open(1);
	}

	/// <summary>
	/// Throws InvalidCastException if the current manager belongs to the other scene.
	/// </summary>
	protected static GamePlayManager Menu => (GamePlayManager)Scenes.Manager;
	protected static GameManager Game => (GameManager)Scenes.Manager;
	/// <summary>
	/// Counts interstitials requested so far; throws if no object with this name is in the scene.
	/// </summary>
	protected static int Ads => GameObject.Find("AdmobMIRETRAInterstitialObject").GetComponent<AdmobMIRETRA_Interstitial>().shown;
	protected static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);
	protected static Button Button(GameObject obj) => obj.GetComponent<Button>();
	protected static float Life(GameObject robot) => robot.GetComponent<RebotAI>().ImageLifes.GetComponent<Image>().fillAmount;
	/// <summary>
	/// The pointer sits x pixels to the right of (100, 100); for example, Touch(50) lands at (150,
	/// 100).
	/// </summary>
	protected static PointerEventData Touch(float x) => new PointerEventData { position = new Vector2(100 + x, 100) };

	protected static void DestroyEnemies(int count)
	{
		// Removes the first count robots found; if fewer exist, all of them are removed.
		foreach (var robot in Tagged("EnemyTank").Take(count))
			UnityEngine.Object.Destroy(robot);
	}
}

public class MenuTests : GameTest
{
	public MenuTests() => Open(0);

	[Fact]
	public void ButtonActionShowsAndHidesThePanels()
	{
		Menu.ButtonAction("Play");
		Scenes.Frame();
		Assert.False(Menu.MainPlayPanel.activeSelf);
		Assert.True(Menu.LevelGunPlayPanel.activeSelf && Menu.LevelButtons1.activeSelf);
		Assert.False(Menu.LevelsButn.interactable || Menu.SceneLevelButn[0].interactable || Menu.SettingBackBtn.activeSelf);
		Menu.ButtonAction("GunPanel");
		Assert.True(Menu.GunsPanel.activeSelf && !Menu.LevelButtons1.activeSelf && !Menu.GunsButn.interactable && Menu.LevelsButn.interactable);
		Menu.ButtonAction("Levels");
		Assert.True(Menu.LevelButtons1.activeSelf && !Menu.GunsPanel.activeSelf && !Menu.LevelsButn.interactable);
		Menu.ButtonAction("Level2");
		Assert.True(Menu.LevelButtons2.activeSelf && !Menu.LevelButtons1.activeSelf && !Menu.SceneLevelButn[1].interactable);
		Assert.Equal("Active2", PlayerPrefs.GetString("LevelActive"));
		Menu.ButtonAction("Level1");
		Assert.True(Menu.LevelButtons1.activeSelf && !Menu.SceneLevelButn[0].interactable && Menu.SceneLevelButn[1].interactable);
		Menu.ButtonAction("Setting");
		Assert.True(Menu.SettingPanel.activeSelf && !Menu.LevelButtons1.activeSelf && !Menu.SettingBtn.interactable);
		Assert.False(Menu.LevelGunPlayPanel.GetComponent<Image>().enabled);
		Menu.ButtonAction("Back");
		Scenes.Frame();
		Assert.True(Menu.MainPlayPanel.activeSelf && Menu.SettingBackBtn.activeSelf);
		Assert.False(Menu.LevelGunPlayPanel.activeSelf || Menu.SettingPanel.activeSelf);
		// Over the whole button sequence, exactly two interstitials are expected.
		Assert.Equal(2, Ads);
	}

	[Fact]
	public void OnlyUnlockedLevelsCanBeChosen()
	{
		// Unlock keys store the level's own number, so level 2 saves 2.
		PlayerPrefs.SetInt("UnlockLevel2", 2);
		PlayerPrefs.SetInt("UnlockLevel3", 3);
		Open(0);
		Assert.False(Menu.LockBtn[0].activeSelf || Menu.LockBtn[1].activeSelf);
		Assert.True(Menu.LockBtn[2].activeSelf);
		Menu.SceneLevel1(3);
		Assert.False(Button(Menu.SceneLevel1Btn[2]).interactable);
		Assert.True(Button(Menu.SceneLevel1Btn[0]).interactable);
		// Level 4 is still locked, so this choice must not replace level 3, which the
		// GamePlayScene action then saves.
		Menu.SceneLevel1(4);
		Menu.ButtonAction("GamePlayScene");
		Assert.Equal(3, PlayerPrefs.GetInt("SceneLevel1"));
	}

	[Fact]
	public void GunsThreeAndFourWaitForLevelsFiveAndEight()
	{
		Menu.GunSlection(2);
		// Gun 3 is refused until UnlockLevel5 exists, so the saved choice stays at gun 2.
		Menu.GunSlection(3);
		Assert.Equal(2, PlayerPrefs.GetInt("Gun"));
		PlayerPrefs.SetInt("UnlockLevel5", 5);
		Menu.GunSlection(3);
		Menu.GunSlection(4);
		Assert.Equal(3, PlayerPrefs.GetInt("Gun"));
		// Only the selected gun's button, gun 3 at index 2, is disabled.
		Assert.Equal(new[] { true, true, false, true }, Menu.GunsButon.Select(g => Button(g).interactable));
		PlayerPrefs.SetInt("UnlockLevel8", 8);
		Menu.GunSlection(4);
		Assert.Equal(4, PlayerPrefs.GetInt("Gun"));
	}

	[Fact]
	public void SliderSetsTheMusicVolumeAndItsLabel()
	{
		Menu.slider.value = 0.4f;
		Scenes.Frame();
		Assert.Equal(0.4f, Menu.GetComponent<AudioSource>().volume);
		Assert.Equal("0.4", Menu.SliderValue.text);
	}

	[Fact]
	public void MoreGameOpensTheStoreAndExitQuits()
	{
		var output = new StringWriter();
		var stdout = Console.Out;
		Console.SetOut(output);
		Menu.ButtonAction("MoreGame");
		Console.SetOut(stdout);
		// The store link goes to standard output, so output is captured and stdout restored before
		// asserting.
		Assert.Contains("https://play.google.com/store/apps/details?id=com.example.combatgame", output.ToString());
		Assert.False(Host.quit);
		Menu.ButtonAction("Exit");
		Assert.True(Host.quit);
	}

	[Fact]
	public void GamePlaySceneSavesTheChoiceAndLoadsTheLevel()
	{
		Menu.ButtonAction("Play");
		Menu.GunSlection(2);
		Menu.ButtonAction("GamePlayScene");
		// The level switch is not immediate: scene 0 is still loaded until the two frames below
		// have run.
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, PlayerPrefs.GetInt("SceneLevel1"));
		Assert.Equal(2, PlayerPrefs.GetInt("SlectedGun"));
		Scenes.Frame();
		Scenes.Frame();
		Assert.Equal("Level:1", Game.LevelNum.text);
	}
}

public class PlayTests : GameTest
{
	[Fact]
	public void LevelOneSetsUpThePlayerEnemiesSpaceshipsAndHud()
	{
		Play(1);
		Scenes.Frame();
		Assert.Single(Tagged("ObjectPlayer"));
		Assert.Equal(new[] { "Tank(Clone)", "Helicoptor(Clone)" }, Tagged("EnemyTank").Select(o => o.name));
		Assert.Equal(new Vector3(0, 0, 20), Tagged("EnemyTank")[0].transform.position);
		Assert.Equal(3, Tagged("SpaceShip").Length);
		Assert.Equal("Level:1", Game.LevelNum.text);
		Assert.Equal("Enemy: 2", Game.NumberEenemy.text);
		// "01:39" is 99 seconds, the starting time for level 1.
		Assert.StartsWith("01:39:", Game.ShowTime.text);
	}

	[Theory]
	[InlineData(2, 2, 0, 2)]
	[InlineData(4, 0, 1, 1)]
	[InlineData(7, 3, 1, 0)]
	[InlineData(13, 0, 3, 0)]
	public void EachLevelSpawnsItsOwnMix(int level, int tanks, int bigTanks, int helicopters)
	{
		Play(level);
		var names = Tagged("EnemyTank").Select(o => o.name).ToList();
		Assert.Equal(tanks, names.Count(n => n == "Tank(Clone)"));
		Assert.Equal(bigTanks, names.Count(n => n == "BigTank(Clone)"));
		Assert.Equal(helicopters, names.Count(n => n == "Helicoptor(Clone)"));
	}

	[Fact]
	public void RunningOutOfTimeFailsTheLevel()
	{
		Play(1);
		// After 98 of the 99 seconds, one second is left and the level has not failed yet.
		Scenes.Run(98);
		Assert.StartsWith("00:01:", Game.ShowTime.text);
		Assert.False(Game.LevelFalled.activeSelf);
		Scenes.Run(2);
		Assert.True(Game.LevelFalled.activeSelf);
		Assert.False(Game.MiniMap.activeSelf || Game.Sliders.activeSelf || Game.PlyerControlerJOy.activeSelf || Game.ShowTime.enabled);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void AHealthBarAtOneFailsTheLevelAndShowsOneAd()
	{
		Play(1);
		// A health value of 1.5 is still alive; at exactly 1 the level fails.
		Scenes.Slider.value = 1.5f;
		Scenes.Run(0.5f);
		Assert.False(Game.LevelFalled.activeSelf);
		Scenes.Slider.value = 1;
		Scenes.Run(1);
		Assert.True(Game.LevelFalled.activeSelf && AudioListener.pause);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void ClearingTheEnemiesUnlocksTheNextLevelAndCompletesIt()
	{
		Play(1);
		DestroyEnemies(2);
		// The next level is unlocked within 2 seconds, but the completion panel is expected only
		// after a further 0.2 seconds.
		Scenes.Run(2);
		Assert.Equal(2, PlayerPrefs.GetInt("UnlockLevel2"));
		Assert.False(Game.LevelCompltePanel.activeSelf);
		Scenes.Run(0.2f);
		Assert.True(Game.LevelCompltePanel.activeSelf);
		Assert.False(Game.MiniMap.activeSelf || Game.LevelNum.enabled);
		Assert.Equal(0, Time.timeScale);
		Scenes.Run(1);
		Assert.Equal(1, Ads);
	}

	[Fact]
	public void CompletingLevelThreeUnlocksLevelFourOnly()
	{
		Play(3);
		DestroyEnemies(4);
		Scenes.Run(0.1f);
		Assert.Equal(4, PlayerPrefs.GetInt("UnlockLevel4"));
		// An unset key reads as 0, so this sum is 0 only if neither level 3 nor level 5 was
		// written.
		Assert.Equal(0, PlayerPrefs.GetInt("UnlockLevel3") + PlayerPrefs.GetInt("UnlockLevel5"));
	}

	[Fact]
	public void PauseStopsTimeAndSoundAndResumeBringsThemBack()
	{
		Play(1);
		Game.Paused();
		Scenes.Run(1);
		var shown = Game.ShowTime.text;
		Assert.True(Game.PausePanel.activeSelf && AudioListener.pause);
		Assert.False(Game.Sliders.activeSelf || Game.MiniMap.activeSelf || Game.NumberEenemy.enabled);
		Assert.Equal(1, Ads);
		Scenes.Run(1);
		// While paused, the clock text does not change across a whole second.
		Assert.Equal(shown, Game.ShowTime.text);
		Game.Resume();
		Scenes.Run(1);
		Assert.False(Game.PausePanel.activeSelf || AudioListener.pause);
		Assert.True(Game.Sliders.activeSelf && Game.MiniMap.activeSelf && Game.PlyerControlerJOy.activeSelf && Game.ShowTime.enabled);
		Assert.NotEqual(shown, Game.ShowTime.text);
	}

	[Fact]
	public void ReplayNextAndMainMenuButtons()
	{
		Play(1);
		var first = Game;
		Game.Reply();
		Scenes.Frame();
		Scenes.Frame();
		// Replay loads a new manager instance, not a reset of the old one.
		Assert.NotSame(first, Game);
		Assert.Equal("Level:1", Game.LevelNum.text);
		Game.NextBtn();
		Scenes.Frame();
		Scenes.Frame();
		Assert.Equal("Level:2", Game.LevelNum.text);
		Game.MainMenu();
		Scenes.Frame();
		Assert.IsType<GamePlayManager>(Scenes.Manager);
	}

	[Fact]
	public void FireShootsWithEffectsSoundShakeAndReload()
	{
		Play(1);
		var turret = Tagged("FireButn")[0];
		var rest = turret.transform.localPosition;
		Game.PlayerFIre();
		var bullet = Tagged("PlayerBullet").Single();
		// The bullet starts at z = 3 and moves at 20 units per second toward the tank at z = 20,
		// so it reaches the tank in about 0.85 seconds.
		Assert.Equal(new Vector3(0, 0, 3), bullet.transform.position);
		Assert.Equal(new Vector3(0, 0, 20), bullet.GetComponent<Rigidbody>().velocity);
		Assert.NotNull(GameObject.Find("MuzzleFlash(Clone)"));
		Assert.True(turret.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Shot", turret.GetComponent<AudioSource>().clip.name);
		Assert.True(BulletHit.shakeObject);
		Scenes.Run(0.5f);
		Assert.Equal(bullet.transform.position.z, Tagged("OtherObjectExplosn").Single().transform.position.z, 0.5);
		Assert.False(BulletHit.shakeObject);
		Assert.Equal(rest, turret.transform.localPosition);
		// About half a second after the first shot, a second shot is refused, so only one bullet
		// exists.
		Game.PlayerFIre();
		Assert.Single(Tagged("PlayerBullet"));
		Scenes.Run(1.6f);
		Game.PlayerFIre();
		// After another 1.6 seconds, 2.1 seconds in all, firing works again and the new bullet
		// starts back at z = 3.
		Assert.Equal(3, Tagged("PlayerBullet").Single().transform.position.z);
	}

	[Fact]
	public void RobotsFireEveryFewSecondsOnceTheyGetLightAndTurnToThePlayer()
	{
		Play(4);
		Scenes.Light = true;
		Scenes.Run(1.3f);
		// With light, three enemy bullets exist by 1.3 seconds and six by 3.3 seconds.
		Assert.Equal(3, Tagged("EnemyBullet").Length);
		Scenes.Run(0.5f);
		var helicopter = Tagged("EnemyTank").Single(o => o.name == "Helicoptor(Clone)").transform;
		var toPlayer = (Vector3.zero - helicopter.position).normalized;
		// The forward and to-player directions are compared in the ground plane only; a dot
		// product above 0.99 means the helicopter faces within about 8 degrees of the player at
		// the origin.
		Assert.True(helicopter.forward.x * toPlayer.x + helicopter.forward.z * toPlayer.z > 0.99f);
		Scenes.Run(1.5f);
		Assert.Equal(6, Tagged("EnemyBullet").Length);
	}

	[Fact]
	public void RobotsStayIdleInTheDark()
	{
		Play(4);
		Scenes.Run(3);
		Assert.Empty(Tagged("EnemyBullet"));
	}

	[Fact]
	public void PlayerBulletsWearARobotDownUntilItBlowsUp()
	{
		Play(1);
		var tank = Tagged("EnemyTank")[0];
		Game.PlayerFIre();
		Scenes.Run(1);
		// One hit halves the fill to 0.5, so a second hit destroys the tank.
		Assert.Equal(0.5f, Life(tank));
		Assert.Empty(Tagged("PlayerBullet"));
		Assert.Contains(Tagged("Explosion"), e => e.transform.position.z > 15);
		Scenes.Run(1.1f);
		// The 2.1 seconds since the first shot cover the reload, so this shot fires.
		Game.PlayerFIre();
		Scenes.Run(1);
		Assert.True(tank == null);
		Assert.NotNull(GameObject.Find("RobotBlast(Clone)"));
		Assert.Equal("Enemy: 1", Game.NumberEenemy.text);
	}

	[Fact]
	public void OnlyPlayerBulletsHurtRobots()
	{
		Play(1);
		var tank = Tagged("EnemyTank")[0];
		// The bullet effect prefab is placed on the tank without being a player bullet, and the
		// tank's life must stay full.
		UnityEngine.Object.Instantiate(Tagged("FireButn")[0].GetComponent<FireScript>().ParticulorEffectBulet, tank.transform.position, Quaternion.identity);
		Scenes.Run(0.1f);
		Assert.Equal(1, Life(tank));
	}

	[Fact]
	public void LevelElevenSendsAFifthTankOnceTwoAreGone()
	{
		Play(11);
		Scenes.Run(1);
		Assert.Equal(4, Tagged("EnemyTank").Length);
		DestroyEnemies(2);
		Scenes.Run(1);
		// Once two of the four tanks are gone, a fifth appears at (10, 0, 35), which leaves three.
		Assert.Equal(new Vector3(10, 0, 35), Tagged("EnemyTank").Last().transform.position);
		Assert.Equal(3, Tagged("EnemyTank").Length);
	}

	[Fact]
	public void TheBulletTrailBlowsUpABarrelInItsWay()
	{
		Play(1);
		var barrel = GameObject.Find("Barrel");
		Game.PlayerFIre();
		// The barrel lies in the bullet's path, so within 0.6 seconds it is hidden, plays its
		// "Blast" clip and leaves an explosion at its position.
		Scenes.Run(0.6f);
		Assert.False(barrel.activeSelf);
		Assert.True(barrel.GetComponent<AudioSource>().isPlaying);
		Assert.Equal("Blast", barrel.GetComponent<AudioSource>().clip.name);
		Assert.Contains(Tagged("Explosion"), e => e.transform.position.Equals(barrel.transform.position));
	}

	[Fact]
	public void DraggingTheJoystickSetsTheInputAndMovesTheKnob()
	{
		Play(1);
		var knob = Scenes.Joystick.transform.GetChild(0).GetComponent<Image>().rectTransform;
		Scenes.Joystick.OnPointerDown(Touch(50));
		Assert.Equal(0.5f, Scenes.Joystick.Horizontal());
		// A 50-pixel offset is expected to give an input of 0.5 and to move the knob about 33.3
		// pixels.
		Assert.Equal(100 / 3f, knob.anchoredPosition.x, 3);
		Scenes.Joystick.OnDrag(Touch(-400));
		// A 400-pixel drag to the left is expected to clamp the input at -1.
		Assert.Equal(-1, Scenes.Joystick.Horizontal());
		Scenes.Joystick.OnPointerUp(Touch(-400));
		Assert.Equal(0, Scenes.Joystick.Horizontal());
		Assert.Equal(0, knob.anchoredPosition.x);
	}

	[Fact]
	public void TheTurretTurnsWithTheJoystick()
	{
		Play(1);
		Scenes.Joystick.OnPointerDown(Touch(100));
		Scenes.Run(0.2f);
		// Full right input held for 0.2 seconds is expected to turn the turret to 40 degrees.
		Assert.Equal(40, Tagged("FireButn")[0].transform.eulerAngles.y, 1);
	}

	[Fact]
	public void TheTankBodyTurnsTowardsTheGunAtFiveOrMore()
	{
		Play(1);
		var body = Tagged("ObjectPlayer")[0].transform;
		var turret = Tagged("FireButn")[0].transform;
		Scenes.Joystick.OnPointerDown(Touch(100));
		Scenes.Run(0.2f);
		Scenes.Joystick.OnPointerUp(Touch(100));
		// At speed 4 the body stays at 0 degrees; at 5 it is expected to turn partway toward the
		// turret's 40 degrees, between 5 and 35, while the turret stays put.
		RTCTankController.speed = 4;
		Scenes.Run(1);
		Assert.Equal(0, body.eulerAngles.y);
		RTCTankController.speed = 5;
		Scenes.Run(1);
		Assert.InRange(body.eulerAngles.y, 5, 35);
		Assert.Equal(40, turret.eulerAngles.y, 1);
	}
}
