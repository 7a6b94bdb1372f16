/*Game Manager this script only for game play scene Main feacher of game is play */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using RAIN.Core;
/// <summary>
/// Runs one level of the gameplay scene. It reads the level number from PlayerPrefs, starts a
/// countdown, shows the time and enemy count each frame, and opens the complete or failed panel,
/// each of which freezes play by setting Time.timeScale to 0.
/// </summary>
public class GameManager : MonoBehaviour
{

  public GameObject PausePanel;
  public GameObject LevelCompltePanel;
  public GameObject LevelFalled;
  public GameObject MiniMap;
  public GameObject Sliders;
  public GameObject PlyerControlerJOy;
  public GameObject LoadingPanl;
  public FireScript firePlayer;
  public GameObject[] Enemys;
  /// <summary>
  /// Level number read from the "SceneLevel1" key. The menu writes it before the scene loads, and
  /// NextBtn raises it by one.
  /// </summary>
  private int assignLevel;
  public static bool SliderActive = true;
  // Game Timmer  Text to display the game timne
  private float GameTime;
  public static int EnemysCount;
  private int TotalEnemys;
  // Texts
  public Text LevelNum;
  public Text NumberEenemy;
  public Text ShowTime;

  public static GameManager GameMngerStatic;
  /// <summary>
  /// Static, so LevelFallied and other scripts share one slider. A value at or below 1 counts as a
  /// loss.
  /// </summary>
  public static Slider sliderValue;
  /// <summary>
  /// Lets the failed panel be activated only once. StartingGame clears it.
  /// </summary>
  private bool levelFailedPanelShown;

  private AdmobMIRETRA_Interstitial admobinter;
  /// <summary>
  /// Shared by the failed and completed paths, so only one interstitial is shown per scene load,
  /// whichever path comes first.
  /// </summary>
  private bool adShown;
  // Use this for initialization
  void Start()
  {
 		adShown=false;

    // Time.timeScale and AudioListener.pause are global and are left at 0 and paused by the pause,
    // fail and complete panels, so a reloaded scene must restore them.
    Time.timeScale = 1;
    LoadingPanl.SetActive(false);
    AudioListener.pause = false;
    SliderActive = false;

    // assing slider to gaemaobjects slider
    sliderValue = Sliders.GetComponent<Slider>();
    //Time is running in this game 
    Time.timeScale = 1;
    EnemysCount = 0;

    // GetInt returns 0 when the key is missing. A number outside 1 to 20 matches no branch and
    // leaves GameTime at 0, so the first Update already counts as out of time.
    assignLevel = PlayerPrefs.GetInt("SceneLevel1");
    LevelNum.text = "Level:" + assignLevel.ToString();

    // Seconds and enemies per level. For example, level 3 gives 330 seconds and 4 enemies.
    if (assignLevel == 1)
    {
      // take the gamaeme time

      GameTime = 100;
      // total enemy in level1
      TotalEnemys = 2;
    }
    if (assignLevel == 2)
    {
      GameTime = 150;
      TotalEnemys = 3;
    }
    if (assignLevel == 3)
    {
      GameTime = 330;
      TotalEnemys = 4;
    }
    if (assignLevel == 4)
    {
      GameTime = 370;
      TotalEnemys = 5;
    }
    if (assignLevel == 5)
    {
      GameTime = 400;
      TotalEnemys = 5;
    }
    if (assignLevel == 6)
    {
      GameTime = 500;
      TotalEnemys = 5;
    }
    if (assignLevel == 7)
    {
      GameTime = 600;
      TotalEnemys = 6;
    }
    if (assignLevel == 8)
    {
      GameTime = 700;
      TotalEnemys = 7;
    }
    if (assignLevel == 9)
    {
      GameTime = 800;
      TotalEnemys = 8;
    }
    if (assignLevel == 10)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 11)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 12)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 13)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 14)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 15)
    {
      GameTime = 920;
      TotalEnemys = 10;
    }
    if (assignLevel == 16)
    {
      GameTime = 940;
      TotalEnemys = 10;
    }
    if (assignLevel == 17)
    {
      GameTime = 950;
      TotalEnemys = 10;
    }
    if (assignLevel == 18)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 19)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }
    if (assignLevel == 20)
    {
      GameTime = 900;
      TotalEnemys = 10;
    }

	// admobinter stays null when no object with this name exists in the scene.
	if (GameObject.Find("AdmobMIRETRAInterstitialObject") != null)
	{
		admobinter = GameObject.Find("AdmobMIRETRAInterstitialObject").GetComponent<AdmobMIRETRA_Interstitial>();
	}
  }
  // for level completde
  private void StartingGame()
  {
    // Clears the once-only flag for the failed panel and hides the pause, complete and failed
    // panels.
    levelFailedPanelShown = false;
    EnemysCount = 0;
    PausePanel.SetActive(false);
    LevelCompltePanel.SetActive(false);
    LevelFalled.SetActive(false);
  }
  // Update is called once per frames
  void Update()
  {
    // Both tag searches run every frame. The enemy count on screen and the completion check use
    // the number of objects tagged "EnemyTank", not EnemysCount.
    firePlayer = GameObject.FindGameObjectWithTag("FireButn").GetComponent<FireScript>();
    Enemys = GameObject.FindGameObjectsWithTag("EnemyTank");
    // display the numebr of enemies
    NumberEenemy.text = "Enemy: " + Enemys.Length;

    LevelCompleted();
    GameTime -= Time.deltaTime;

    // The cast applies to GameTime before dividing. For example, 125.5 gives 125 / 60 = 2 minutes,
    // 125 % 60 = 5 seconds and 12550 % 100 = 50 hundredths, shown as "02:05:50".
    int Minute = (int)GameTime / 60;
    int Second = (int)GameTime % 60;
    int Hundredths = (int)(GameTime * 100) % 100;
    // The text is refreshed only while time is positive, so the display stays at its last positive
    // value.
    if (GameTime > 0)
    {
      ShowTime.text = string.Format("{0:00}:{1:00}:{2:00}", Minute, Second, Hundredths);
    }
    else
    {
      LevelFallied();
    }
    // LevelFallied tests its own conditions, so calling it every frame acts only once the slider
    // or the timer has run out.
    LevelFallied();


  }
  #region CalbackEvents
  public void MainMenu()
  {
    Application.LoadLevel("MainMenu");
  }
  public void NextBtn()
  {
    LoadingPanl.SetActive(true);
    PausePanel.SetActive(false);
    LevelFalled.SetActive(false);
    LevelCompltePanel.SetActive(false);
    // Raises the stored level by one before reloading the same scene, so the new Start picks the
    // next level's row from the table.
    PlayerPrefs.SetInt("SceneLevel1", PlayerPrefs.GetInt("SceneLevel1") + 1);
    Time.timeScale = 1;
    Application.LoadLevel(Application.loadedLevel);
  }
  public void Reply()
  {
    LoadingPanl.SetActive(true);
    LevelFalled.SetActive(false);
    PausePanel.SetActive(false);
    LevelCompltePanel.SetActive(false);
    Time.timeScale = 1;
    // Reloads the current scene without touching "SceneLevel1", so the same level starts again
    // with a fresh timer.
    Application.LoadLevel(Application.loadedLevel);
  }
  public void Paused()
  {
    // Pausing freezes time and audio and hides the HUD. Resume undoes each of these steps.
    AudioListener.pause = true;

    Time.timeScale = 0;
    PausePanel.SetActive(true);
    MiniMap.SetActive(false);
    Sliders.SetActive(false);
    PlyerControlerJOy.SetActive(false);
    LevelNum.enabled = false;
    NumberEenemy.enabled = false;
    ShowTime.enabled = false;
    // interstitial add code:
    admobinter.showInterstitialImmediately();


  }
  public void Resume()
  {

    AudioListener.pause = false;
    Time.timeScale = 1;
    Sliders.SetActive(true);
    PausePanel.SetActive(false);
    PlyerControlerJOy.SetActive(true);
    MiniMap.SetActive(true);
    LevelNum.enabled = true;
    NumberEenemy.enabled = true;
    ShowTime.enabled = true;

  }
  public void LevelFallied()
  {
    // Loses when the slider is at or below 1, or when less than one second remains. For example,
    // at GameTime 0.6 the level fails even though the clock last showed a value under a second.
    if (sliderValue.value <= 1 || GameTime < 1)
    {
      ShowLevelFailedPanel();
      AudioListener.pause = true;

      Time.timeScale = 0;
      MiniMap.SetActive(false);
      Sliders.SetActive(false);
      PlyerControlerJOy.SetActive(false);
      LevelNum.enabled = false;
      NumberEenemy.enabled = false;
      ShowTime.enabled = false;
			// adShown is shared with LevelCompletes, so a level that is first completed and then
			// failed still shows only one ad.
			if(!adShown){
				admobinter.showInterstitialImmediately();
				adShown=true;
			}
    }

  }

  private void ShowLevelFailedPanel()
  {
    if (!levelFailedPanelShown)
    {
      LevelFalled.SetActive(true);
      levelFailedPanelShown = true;
    }

  }

  public void PlayerFIre()
  {
    // firePlayer is looked up again every Update, so this calls the FireScript found most
    // recently.
    firePlayer.Fire();
  }
  #endregion
  private void LevelCompleted()
  {

    // This branch runs on every frame in which no enemy remains. Each run starts another
    // LevelCompletes coroutine and rewrites the unlock key.
    if (Enemys.Length < 1)
    {
      AudioListener.pause = true;

      StartCoroutine(LevelCompletes());
      // Finishing level n writes "UnlockLevel{n+1}" with the value n+1, and the menu checks that
      // exact value. For example, finishing level 4 writes UnlockLevel5 = 5, which also enables
      // gun 3. Level 20 writes nothing.
      if (PlayerPrefs.GetInt("SceneLevel1") == 1)
      {
        PlayerPrefs.SetInt("UnlockLevel2", 2);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 2)
      {
        PlayerPrefs.SetInt("UnlockLevel3", 3);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 3)
      {
        PlayerPrefs.SetInt("UnlockLevel4", 4);

      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 4)
      {
        PlayerPrefs.SetInt("UnlockLevel5", 5);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 5)
      {
        PlayerPrefs.SetInt("UnlockLevel6", 6);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 6)
      {
        PlayerPrefs.SetInt("UnlockLevel7", 7);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 7)
      {
        PlayerPrefs.SetInt("UnlockLevel8", 8);

      }
      
      else if (PlayerPrefs.GetInt("SceneLevel1") == 8)
      {
        PlayerPrefs.SetInt("UnlockLevel9", 9);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 9)
      {
        PlayerPrefs.SetInt("UnlockLevel10", 10);
      }

      else if (PlayerPrefs.GetInt("SceneLevel1") == 10)
      {
        PlayerPrefs.SetInt("UnlockLevel11", 11);

      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 11)
      {
        PlayerPrefs.SetInt("UnlockLevel12", 12);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 12)
      {
        PlayerPrefs.SetInt("UnlockLevel13", 13);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 13)
      {
        PlayerPrefs.SetInt("UnlockLevel14", 14);
      }

      else if (PlayerPrefs.GetInt("SceneLevel1") == 14)
      {
        PlayerPrefs.SetInt("UnlockLevel15", 15);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 15)
      {
        PlayerPrefs.SetInt("UnlockLevel16", 16);

      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 16)
      {
        PlayerPrefs.SetInt("UnlockLevel17", 17);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 17)
      {
        PlayerPrefs.SetInt("UnlockLevel18", 18);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 18)
      {
        PlayerPrefs.SetInt("UnlockLevel19", 19);
      }
      else if (PlayerPrefs.GetInt("SceneLevel1") == 19)
      {
        PlayerPrefs.SetInt("UnlockLevel20", 20);
      }



    }
  }
  /// <summary>
  /// WaitForSeconds counts scaled time, so the game keeps running for 2.1 seconds after the last
  /// enemy goes. After that it stops, because Time.timeScale becomes 0.
  /// </summary>
  IEnumerator LevelCompletes()
  {
    // if complete the level waiting  for 2 second after call  the panle
    yield return new WaitForSeconds(2.1f);

    MiniMap.SetActive(false);
    Sliders.SetActive(false);
    PlyerControlerJOy.SetActive(false);
    LevelNum.enabled = false;
    NumberEenemy.enabled = false;
    ShowTime.enabled = false;
    Time.timeScale = 0;
    LevelCompltePanel.SetActive(true);
			if(!adShown){
				admobinter.showInterstitialImmediately();
				adShown=true;
			}
  }


}
