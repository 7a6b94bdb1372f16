/*GameplayMananger this file is best manage the all option compone level scene
gun scene setting scene
scene level geeting scene
unlock the gun thing
do inspector sceneLevel1Btn array assing to 20

Gunsbutn in Inspector assing to G1,G2,G3,G4*/
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using RAIN.Core;
/// <summary>
/// Main menu logic. It switches between the main, settings, level and gun panels, stores the chosen
/// level and gun in PlayerPrefs, and loads the gameplay scene.
/// </summary>
public class GamePlayManager : MonoBehaviour
{
  public GameObject MainPlayPanel;
  public GameObject SettingPanel;
  public GameObject LevelGunPlayPanel;
  public GameObject GunsPanel;
  public GameObject LevelButtons1;
  public GameObject LevelButtons2;
  /// <summary>
  /// The two page tabs of the level list. Index 0 opens LevelButtons1 and index 1 opens
  /// LevelButtons2, and the open page's tab is disabled.
  /// </summary>
  public Button[] SceneLevelButn;
  public Button LevelsButn;
  public Button GunsButn;
  public Button SettingBtn;

  /// <summary>
  /// Level select buttons. Level n uses index n-1.
  /// </summary>
  public GameObject[] SceneLevel1Btn;
  public GameObject[] GunsButon;
  public GameObject[] SceneLevel2Btn;
  /// <summary>
  /// Lock overlays, one index behind the levels they cover: LockBtn[0] covers level 2 and
  /// LockBtn[18] covers level 20.
  /// </summary>
  public GameObject[] LockBtn;
  public Slider slider;
  public Text SliderValue;
  /// <summary>
  /// The chosen level, saved to "SceneLevel1" when the gameplay scene is loaded.
  /// </summary>
  private int Levels1;
  private int GunSlected;
  private int Levels2;
  /// <summary>
  /// The highest unlocked level. SceneLevel1 loops from 1 up to this number.
  /// </summary>
  int totalUnlockLevel;

  public GameObject SettingBackBtn;
  public GameObject LoadingPanel;
  public AudioSource volumeAudio;
  private AdmobMIRETRA_Interstitial admobinter;
  public void VolumeController()
  {

    volumeAudio.volume = slider.value;
  }
  // Use this for initialization
  void Start()
  {

    // Must be reset before UnlocklLevelScene, which only raises it when it finds unlock keys.
    // Level 1 is always available.
    totalUnlockLevel = 1;
    UnlocklLevelScene();
    LoadingPanel.SetActive(false);
    // Replaces any Inspector value with the AudioSource on this object, which the slider then
    // controls.
    volumeAudio = GetComponent<AudioSource>();
    SettingPanel.SetActive(false);
    LevelGunPlayPanel.SetActive(false);

	if (GameObject.Find("AdmobMIRETRAInterstitialObject") != null)
	{
		admobinter = GameObject.Find("AdmobMIRETRAInterstitialObject").GetComponent<AdmobMIRETRA_Interstitial>();
	}

  }

  // Update is called once per frame
  void Update()
  {
    // Every frame, the slider value is shown with one decimal and applied as the volume, so
    // VolumeController gives the same result.
    SliderValue.text = slider.value.ToString("0.0");
    volumeAudio.volume = slider.value;
    UnlocklLevelScene2();

    // The back button from settings is hidden while the level/gun panel is active.
    if (LevelGunPlayPanel.active)
    {
      SettingBackBtn.SetActive(false);
    }
    else
    {
      SettingBackBtn.SetActive(true);
    }

  }

  public void ButtonAction(string action)
  {

    // Play selects level 1 and gun 1 as defaults and opens the first page of the level list.
    if (action == "Play")
    {
      SceneLevel1(1);
      MainPlayPanel.SetActive(false);

      SettingPanel.SetActive(false);
      GunsPanel.SetActive(false);
      LevelGunPlayPanel.SetActive(true);
      LevelButtons2.SetActive(false);
      LevelButtons1.SetActive(true);
      SceneLevelButn[0].interactable = false;
      SceneLevelButn[1].interactable = true;
      SettingBtn.interactable = true;
      GunsButn.interactable = true;
      LevelsButn.interactable = false;
      LevelGunPlayPanel.GetComponent<Image>().enabled = true;
      GunSlection(1);
      PlayerPrefs.SetString("LevelActive", "Active1");
			admobinter.showInterstitialImmediately();

    }
    if (action == "MoreGame")
    {
      Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.combatgame");
    }

    if (action == "Exit")
    {
      Application.Quit();
    }

    if (action == "Setting")
    {
      MainPlayPanel.SetActive(false);

      SettingPanel.SetActive(true);
      GunsPanel.SetActive(false);
      LevelButtons1.SetActive(false);
      LevelButtons2.SetActive(false);
      GunsButn.interactable = true;
      LevelsButn.interactable = true;
      SettingBtn.interactable = false;
      LevelGunPlayPanel.GetComponent<Image>().enabled = false;
    }
    // Back returns to the main panel and closes the settings and level/gun panels.
    if (action == "Back")
    {
      MainPlayPanel.SetActive(true);

      SettingPanel.SetActive(false);
      LevelGunPlayPanel.SetActive(false);
			admobinter.showInterstitial();
    }
    if (action == "GunPanel")
    {
      SettingPanel.SetActive(false);
      GunsButn.interactable = false;
      LevelsButn.interactable = true;
      SettingBtn.interactable = true;
      GunsPanel.SetActive(true);
      LevelButtons1.SetActive(false);
      LevelButtons2.SetActive(false);
      LevelGunPlayPanel.GetComponent<Image>().enabled = true;
    }
    if (action == "Levels")
    {
      GunsButn.interactable = true;
      LevelsButn.interactable = false;
      SettingBtn.interactable = true;
      MainPlayPanel.SetActive(false);
      SettingPanel.SetActive(false);
      GunsPanel.SetActive(false);
      LevelGunPlayPanel.SetActive(true);
      LevelButtons1.SetActive(true);
      LevelButtons2.SetActive(false);
      LevelGunPlayPanel.GetComponent<Image>().enabled = true;
    }
    // "LevelActive" records which page of the level list is open: "Active1" for the first,
    // "Active2" for the second.
    if (action == "Level1")
    {
      PlayerPrefs.SetString("LevelActive", "Active1");
      LevelButtons1.SetActive(true);
      LevelButtons2.SetActive(false);
      SceneLevelButn[0].interactable = false;
      SceneLevelButn[1].interactable = true;
    }
    if (action == "Level2")
    {
      PlayerPrefs.SetString("LevelActive", "Active2");
      LevelButtons1.SetActive(false);
      LevelButtons2.SetActive(true);
      SceneLevelButn[1].interactable = false;
      SceneLevelButn[0].interactable = true;
    }

    // Saves the chosen gun under "SlectedGun" and the chosen level under "SceneLevel1".
    // GameManager reads the level key in its Start.
    if (action == "GamePlayScene")
    {
      LoadingPanel.SetActive(true);

      PlayerPrefs.SetInt("SlectedGun", GunSlected);

      Application.LoadLevel("Demo Scene");
    PlayerPrefs.SetInt("SceneLevel1", Levels1);
      SettingPanel.SetActive(false);
      LevelGunPlayPanel.SetActive(false);


    }
  }

  /// <summary>
  /// GunSlected is set before the unlock checks, so picking a locked gun still changes it, while
  /// "Gun" and the buttons keep their last state. Gun 3 needs level 4 finished (UnlockLevel5 = 5),
  /// and gun 4 needs level 7 finished (UnlockLevel8 = 8).
  /// </summary>
  public void GunSlection(int Guns)
  {

    GunSlected = Guns;
    if (Guns == 1)
    {
      PlayerPrefs.SetInt("Gun", 1);
      GunsButon[0].GetComponent<Button>().interactable = false;
      GunsButon[1].GetComponent<Button>().interactable = true;
      GunsButon[2].GetComponent<Button>().interactable = true;
      GunsButon[3].GetComponent<Button>().interactable = true;
    }
    if (Guns == 2)
    {
      PlayerPrefs.SetInt("Gun", 2);
      GunsButon[0].GetComponent<Button>().interactable = true;
      GunsButon[1].GetComponent<Button>().interactable = false;
      GunsButon[2].GetComponent<Button>().interactable = true;
      GunsButon[3].GetComponent<Button>().interactable = true;
    }
    if (Guns == 3 && PlayerPrefs.GetInt("UnlockLevel5") == 5)
    {
      PlayerPrefs.SetInt("Gun", 3);
      GunsButon[0].GetComponent<Button>().interactable = true;
      GunsButon[1].GetComponent<Button>().interactable = true;
      GunsButon[2].GetComponent<Button>().interactable = false;
      GunsButon[3].GetComponent<Button>().interactable = true;
    }
    if (Guns == 4 && PlayerPrefs.GetInt("UnlockLevel8") == 8)
    {
      PlayerPrefs.SetInt("Gun", 4);
      GunsButon[0].GetComponent<Button>().interactable = true;
      GunsButon[1].GetComponent<Button>().interactable = true;
      GunsButon[2].GetComponent<Button>().interactable = true;
      GunsButon[3].GetComponent<Button>().interactable = false;
    }

  }

  /// <summary>
  /// Only unlocked levels are visited. For example, with totalUnlockLevel 3 and level 2, Levels1
  /// becomes 2, button index 1 is disabled and indexes 0 and 2 are enabled. A level above
  /// totalUnlockLevel leaves Levels1 unchanged and enables every visited button.
  /// </summary>
  public void SceneLevel1(int level)
  {
    for (int i = 1; i <= totalUnlockLevel; i++)
    {
      if (i == level)
      {
        Levels1 = level;
        SceneLevel1Btn[i - 1].GetComponent<Button>().interactable = false;
      }
      else if (i != level)
      {
        SceneLevel1Btn[i - 1].GetComponent<Button>().interactable = true;
      }
    }


  }
  /// <summary>
  /// Each check is separate, so totalUnlockLevel ends at the highest key found, even with gaps. For
  /// example, if only UnlockLevel2 and UnlockLevel5 are set, the total becomes 5 and only
  /// LockBtn[0] and LockBtn[3] are hidden.
  /// </summary>
  private void UnlocklLevelScene()
  {
    if (PlayerPrefs.GetInt("UnlockLevel2") == 2)
    {
      totalUnlockLevel = 2;
      LockBtn[0].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel3") == 3)
    {
      totalUnlockLevel = 3;
      LockBtn[1].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel4") == 4)
    {
      totalUnlockLevel = 4;
      LockBtn[2].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel5") == 5)
    {
      totalUnlockLevel = 5;
      LockBtn[3].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel6") == 6)
    {
      totalUnlockLevel = 6;
      LockBtn[4].SetActive(false);
    }

    if (PlayerPrefs.GetInt("UnlockLevel7") == 7)
    {
      totalUnlockLevel = 7;
      LockBtn[5].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel8") == 8)
    {
      totalUnlockLevel = 8;
      LockBtn[6].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel9") == 9)
    {
      totalUnlockLevel = 9;
      LockBtn[7].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel10") == 10)
    {
      totalUnlockLevel = 10;
      LockBtn[8].SetActive(false);
    }

    if (PlayerPrefs.GetInt("UnlockLevel11") == 11)
    {
      totalUnlockLevel = 11;
      LockBtn[9].SetActive(false);
    }

    if (PlayerPrefs.GetInt("UnlockLevel12") == 12)
    {
      totalUnlockLevel = 12;
      LockBtn[10].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel13") == 13)
    {
      totalUnlockLevel = 13;
      LockBtn[11].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel14") == 14)
    {
      totalUnlockLevel = 14;
      LockBtn[12].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel15") == 15)
    {
      totalUnlockLevel = 15;
      LockBtn[13].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel16") == 16)
    {
      totalUnlockLevel = 16;
      LockBtn[14].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel17") == 17)
    {
      totalUnlockLevel = 17;
      LockBtn[15].SetActive(false);
    }

    if (PlayerPrefs.GetInt("UnlockLevel18") == 18)
    {
      totalUnlockLevel = 18;
      LockBtn[16].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel19") == 19)
    {
      totalUnlockLevel = 19;
      LockBtn[17].SetActive(false);
    }
    if (PlayerPrefs.GetInt("UnlockLevel20") == 20)
    {
      totalUnlockLevel = 20;
      LockBtn[18].SetActive(false);
    }
  }
  void UnlocklLevelScene2()
  {
  }
}
