// The game's two scenes, "MainMenu" and "Demo Scene", built in code as the editor would hold them: the objects that the
// scripts look up and the fields that the inspector sets. No art: every object is an empty placeholder.
using System.Collections.Generic;
using System.Linq;
using RAIN.Core;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
	// What the host drives: the scene's button target, its slider (volume or health bar) and the fire joystick.
	public static MonoBehaviour Manager;
	/// <summary>
	/// In MainMenu this is the settings slider, starting at 1; in Demo Scene it is a Slider on the
	/// Sliders panel, starting at 100.
	/// </summary>
	public static Slider Slider;
	public static JoyStickFire Joystick;
	// The UI objects, in the order that show prints them.
	public static readonly List<GameObject> Ui = new List<GameObject>();
	// What RAIN's sensor reports to every robot: "isLight".
	public static bool Light;
	// The scenes by build index, as the code loads them.
	public static readonly string[] Names = { "MainMenu", "Demo Scene" };

	// Each level's spawn points that LevelManager indexes (TankLevel1 to TankLevel20).
	static readonly int[] tankPoints = { 1, 2, 3, 1, 2, 3, 4, 2, 3, 4, 5, 6, 3, 3, 4, 5, 6, 7, 4, 7 };

	/// <summary>
	/// The order fixes the build indices, MainMenu 0 and Demo Scene 1, matching Names, which
	/// IndexOf and show rely on.
	/// </summary>
	public static void Register()
	{
		SceneManager.AddScene(Names[0], MainMenu);
		SceneManager.AddScene(Names[1], DemoScene);
	}

	/// <summary>
	/// Each active EnemyTank gets the flag in its AIRig's working memory before the engine frame,
	/// so this frame's Updates read the current value.
	/// </summary>
	public static void Frame()
	{
		foreach (var robot in GameObject.FindGameObjectsWithTag("EnemyTank"))
			robot.GetComponentInChildren<AIRig>().AI.WorkingMemory.SetItem("isLight", Light);
		Host.Frame();
	}

	/// <summary>
	/// Counts frames, not game time: "wait 1" runs 1 / 0.02 = 50 frames even when Time.timeScale is
	/// 0, and "wait 0.005" (0.25 of a frame) runs none.
	/// </summary>
	public static void Run(float seconds)
	{
		for (int i = (int)System.Math.Round(seconds / Host.step); i > 0; i--)
			Frame();
	}

	/// <summary>
	/// The GameObject constructor puts the object in the loaded scene; the parent is set before
	/// localPosition, so at is relative to the parent.
	/// </summary>
	static GameObject Make(string name, Transform parent = null, Vector3 at = default, string tag = "Untagged")
	{
		var obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent;
		obj.transform.localPosition = at;
		return obj;
	}

	/// <summary>
	/// Panels join Ui in creation order, which is show's order; show skips one while it or a parent
	/// is inactive.
	/// </summary>
	static GameObject Panel(string name, Transform parent, bool active = true)
	{
		var panel = Make(name, parent);
		panel.SetActive(active);
		Ui.Add(panel);
		return panel;
	}

	static T Widget<T>(string name, Transform parent) where T : Component, new() => Panel(name, parent).AddComponent<T>();

	static void Ad() => Make("AdmobMIRETRAInterstitialObject").AddComponent<AdmobMIRETRA_Interstitial>();

	/// <summary>
	/// Ui is emptied here because SceneManager.Load's Host.Clear empties only the engine's own
	/// lists.
	/// </summary>
	static void MainMenu()
	{
		Ui.Clear();
		var menu = Make("GamePlayManager").AddComponent<GamePlayManager>();
		menu.gameObject.AddComponent<AudioSource>();
		var canvas = Make("Canvas").transform;
		menu.MainPlayPanel = Panel("MainPlayPanel", canvas);
		menu.SettingPanel = Panel("SettingPanel", canvas);
		menu.slider = Widget<Slider>("Slider", menu.SettingPanel.transform);
		menu.slider.value = 1;
		menu.SliderValue = Widget<Text>("SliderValue", menu.SettingPanel.transform);
		menu.SettingBackBtn = Widget<Button>("SettingBackBtn", menu.SettingPanel.transform).gameObject;
		menu.LevelGunPlayPanel = Panel("LevelGunPlayPanel", canvas);
		menu.LevelGunPlayPanel.AddComponent<Image>();
		var tabs = menu.LevelGunPlayPanel.transform;
		menu.LevelsButn = Widget<Button>("LevelsButn", tabs);
		menu.GunsButn = Widget<Button>("GunsButn", tabs);
		menu.SettingBtn = Widget<Button>("SettingBtn", tabs);
		menu.SceneLevelButn = new[] { Widget<Button>("Level1Page", tabs), Widget<Button>("Level2Page", tabs) };
		menu.LevelButtons1 = Panel("LevelButtons1", tabs);
		menu.SceneLevel1Btn = Enumerable.Range(1, 20).Select(i => Widget<Button>("Level" + i, menu.LevelButtons1.transform).gameObject).ToArray();
		// Locks cover levels 2 to 20 only: Lock i is a child of SceneLevel1Btn[i - 1], the button
		// named Level i, so LockBtn[0] is Lock2 and Level1 has none.
		menu.LockBtn = Enumerable.Range(2, 19).Select(i => Panel("Lock" + i, menu.SceneLevel1Btn[i - 1].transform)).ToArray();
		menu.LevelButtons2 = Panel("LevelButtons2", tabs);
		menu.GunsPanel = Panel("GunsPanel", tabs);
		menu.GunsButon = Enumerable.Range(1, 4).Select(i => Widget<Button>("Gun" + i, menu.GunsPanel.transform).gameObject).ToArray();
		menu.LoadingPanel = Panel("LoadingPanel", canvas);
		Ad();
		Manager = menu;
		Slider = menu.slider;
		// Null here, so the drag command answers that this scene has no joystick.
		Joystick = null;
	}

	static void DemoScene()
	{
		Ui.Clear();
		var game = Make("GameManager").AddComponent<GameManager>();
		var canvas = Make("Canvas").transform;
		game.LevelNum = Widget<Text>("LevelNum", canvas);
		game.NumberEenemy = Widget<Text>("NumberEenemy", canvas);
		game.ShowTime = Widget<Text>("ShowTime", canvas);
		game.Sliders = Panel("Sliders", canvas);
		Slider = game.Sliders.AddComponent<Slider>();
		Slider.value = 100;
		game.MiniMap = Panel("MiniMap", canvas);
		game.PlyerControlerJOy = Panel("PlyerControlerJOy", canvas);
		// The stick is tagged PlayerJoyStick, centred at (100, 100) with a 200 by 200 size, and
		// Drag presses relative to that centre.
		var stick = Widget<Image>("FireJoyStick", canvas);
		stick.gameObject.tag = "PlayerJoyStick";
		stick.rectTransform.anchoredPosition = new Vector2(100, 100);
		stick.rectTransform.sizeDelta = new Vector2(200, 200);
		Widget<Image>("Knob", stick.transform);
		Joystick = stick.gameObject.AddComponent<JoyStickFire>();
		// These three panels start inactive, so show leaves them out until a script activates
		// them.
		game.PausePanel = Panel("PausePanel", canvas, false);
		game.LevelCompltePanel = Panel("LevelCompltePanel", canvas, false);
		game.LevelFalled = Panel("LevelFalled", canvas, false);
		game.LoadingPanl = Panel("LoadingPanl", canvas);
		Ad();
		Manager = game;

		var explosion = Prefab("Explosion", "Explosion");
		foreach (var at in new[] { new Vector3(0, 0, 10), new Vector3(-8, 0, 8) })
		{
			// Barrels stand at (0, 0, 10) and (-8, 0, 8); their Rigidbody lets the host's physics
			// report a touch within 1.5 units to OnCollisionEnter.
			var barrel = Make("Barrel", null, at, "Destructible");
			var hit = barrel.AddComponent<OtherObjectHit>();
			hit.ExplosionPrefab = explosion;
			hit.BulletSound = new AudioClip { name = "Blast" };
			barrel.AddComponent<AudioSource>();
			barrel.AddComponent<Rigidbody>();
		}

		// One arena for every level: the player at the centre facing +z, each level's first enemy straight ahead.
		var levels = Make("LevelManager").AddComponent<LevelManager>();
		var points = levels.transform;
		// All 20 player points are the centre with heading 0, facing +z.
		levels.PlayerPostions = Enumerable.Range(0, 20).Select(i => Point(points, new Vector3(0, 0, 0), 0)).ToArray();
		// TankLevel n gets tankPoints[n - 1] points, set by field name: the first at (0, 0, 20),
		// point k at (-30 + 10k, 0, 35); level 7's four are (0, 0, 20), (-20, 0, 35), (-10, 0, 35)
		// and (0, 0, 35), all at heading 180, facing the player.
		for (int n = 1; n <= 20; n++)
			typeof(LevelManager).GetField("TankLevel" + n).SetValue(levels, Enumerable.Range(0, tankPoints[n - 1])
				.Select(k => Point(points, k == 0 ? new Vector3(0, 0, 20) : new Vector3(-30 + 10 * k, 0, 35), 180)).ToArray());
		// Six points at x = -25, -15, -5, 5, 15 and 25, on z = 50.
		levels.HelicoterSpawnPoint = Enumerable.Range(0, 6).Select(i => Point(points, new Vector3(-25 + 10 * i, 0, 50), 180)).ToArray();
		levels.SpacShipPostin = Enumerable.Range(0, 3).Select(i => Point(points, new Vector3(-40 + 40 * i, 20, 80), 180)).ToArray();
		levels.SpaceShips = new[] { Prefab("SpaceShip", "SpaceShip") };
		levels.Player = Player();
		levels.Tank = Robot("Tank", false, 0.5f, explosion);
		levels.BigTank = Robot("BigTank", true, 0.25f, explosion);
		levels.Helicoptor = Robot("Helicoptor", false, 0.5f, explosion);
	}

	/// <summary>
	/// heading turns about y in degrees; 180 turns forward from +z to -z.
	/// </summary>
	static Transform Point(Transform parent, Vector3 at, float heading)
	{
		var point = Make("SpawnPoint", parent, at).transform;
		point.rotation = Quaternion.Euler(0, heading, 0);
		return point;
	}

	/// <summary>
	/// A positive mass adds a Rigidbody of that mass, and with 0 the host's physics neither moves
	/// nor touches the copies; Host.Prefab takes the object out of the scene, so only copies made
	/// by Instantiate run.
	/// </summary>
	static GameObject Prefab(string name, string tag = "Untagged", float mass = 0)
	{
		var prefab = Make(name, null, default, tag);
		if (mass > 0)
			prefab.AddComponent<Rigidbody>().mass = mass;
		return Host.Prefab(prefab);
	}

	static GameObject Player()
	{
		var player = Make("Player", null, default, "ObjectPlayer");
		player.AddComponent<Rigidbody>();
		// The turret is the FireButn-tagged child whose heading show prints; its muzzle sits 3
		// units ahead of it.
		var turret = Make("Turret", player.transform, default, "FireButn");
		var gun = turret.AddComponent<FireScript>();
		gun.Bullet = Prefab("Bullet", "PlayerBullet", 4);
		gun.ParticulorEffectBulet = Prefab("BulletTrail", "OtherObjectExplosn", 1);
		gun.ParticlerEffect = Prefab("MuzzleFlash");
		gun.InstantiatePoint = Make("Muzzle", turret.transform, new Vector3(0, 0, 3)).transform;
		gun.BulletSound = new AudioClip { name = "Shot" };
		turret.AddComponent<AudioSource>();
		turret.AddComponent<RotateFireObject>();
		turret.AddComponent<BulletHit>();
		player.AddComponent<RotationObjt>().GunDirection = turret.transform;
		return Host.Prefab(player);
	}

	/// <summary>
	/// twoGuns adds Gun2 one unit along local x from Gun; LifeValue is 0.5 for Tank and Helicoptor
	/// and 0.25 for BigTank.
	/// </summary>
	static GameObject Robot(string name, bool twoGuns, float lifeValue, GameObject explosion)
	{
		var robot = Make(name, null, default, "EnemyTank");
		var ai = robot.AddComponent<RebotAI>();
		ai.BulletSpawnPnt = Make("Gun", robot.transform, new Vector3(0, 0, 2)).transform;
		if (twoGuns)
			ai.SecondBulletSpawnPnt = Make("Gun2", robot.transform, new Vector3(1, 0, 2)).transform;
		ai.BulletObjt = Prefab("RobotBullet", "EnemyBullet", 1);
		ai.ExplosionPrefab = explosion;
		ai.DamageRebot = Prefab("RobotBlast", "Explosion");
		ai.ImageLifes = Make("LifeBar", robot.transform);
		ai.ImageLifes.AddComponent<Image>();
		ai.BulletSound = new AudioClip { name = "RobotShot" };
		ai.speed = 15;
		ai.LifeValue = lifeValue;
		robot.AddComponent<AudioSource>();
		robot.AddComponent<Animation>();
		robot.AddComponent<Rigidbody>();
		robot.AddComponent<AIRig>();
		return Host.Prefab(robot);
	}
}
