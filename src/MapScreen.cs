/*
 * Runs the level map. On start it resets the time scale, plays menu music, may show an
 * interstitial ad and swaps sprites on unlocked level buttons. A level button shows the loading
 * screen and, when that level's persisted lock string is "False", invokes the matching LevelN
 * method five seconds later; level 1 has no lock check. That method hides the loading screen and
 * pushes the level's game state through MenuManager. Other callbacks open store pages, slide the
 * side menu items in or out, and toggle music and sound separately, each writing its own persisted
 * flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapScreen : BaseMenu {

    private const string GAME_LAST_OPENED = "DBGLOpened";

    /// <summary>
    /// Indexed from 0 for level 1, so levels[n - 1] is the button for level n; CheckForLockedLevels
    /// needs at least seven entries.
    /// </summary>
    public Image[] levels;
    public Sprite enableSprite;
    public Sprite disableSprite;
    public Sprite unlockImage;
    public int levelClicked;
    public GameObject[] menuButtonItems;
    public Text level5TimerText, level6TimerText;
    /// <summary>
    /// Three and five hours in seconds: 10800 and 18000.
    /// </summary>
    float timeSecondsLevel5 = 3600 * 3;
    float timeSecondsLevel6 = 3600 * 5;
    /// <summary>
    /// Tracks whether the side menu is open; it flips on each press of the menu button.
    /// </summary>
    bool isMenuButtonPressed;

    public Sprite soundOnSprite, soundOffSprite;
    public Image soundBtn;
    public Sprite musicOnSprite, musicOffSprite;
    public Image musicBtn;

    public GameObject[] currentLevelImages;
    public GameObject loadingScreen;
	/// <summary>
	/// Sprite given to a level button whose level is unlocked, read at the same index as levels.
	/// </summary>
	public Sprite[] lockImage;

    // Use this for initialization
    void Start ()
    {
        // Sets normal speed so the map runs unscaled, whatever time scale was set before it
        // opened.
        Time.timeScale = 1;

        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);

        // Ads are considered only while AdsRemoved is the string "False"; the very first visit
        // shows none and just clears isFirstPlay.
        if (GameManager.Instance.gameStats.AdsRemoved == "False")
        {
            if (GameManager.Instance.isFirstPlay == false)
            {
                // A return from the first level uses placement 5, and any other return uses
                // placement 0. Arriving from the last scene shows nothing and only clears that
                // flag. Each placement that is shown is loaded again straight after showing.
                if (GameManager.Instance.comeFromFirstLevel == true)
                {
                    ConsoliAds.Instance.Show(5);
                    ConsoliAds.Instance.LoadInterstitial(5); 
                    GameManager.Instance.comeFromFirstLevel = false;
                }
                else if(GameManager.Instance.cameFromLastScene == false)
                {
                    ConsoliAds.Instance.Show(0);
                    ConsoliAds.Instance.LoadInterstitial(0);
                }
                else
                {
                    GameManager.Instance.cameFromLastScene = false;
                }
            }
            else
            {
                GameManager.Instance.isFirstPlay = false;
            }
        }
        CheckForLockedLevels();
    }


    /// <summary>
    /// Only unlocked levels get a new sprite, and locked buttons keep the sprite set in the scene.
    /// levels[0], the button for level 1, is not touched here.
    /// </summary>
    void CheckForLockedLevels()
    {
        if (GameManager.Instance.gameStats.IsLevel2locked == "False")
        {
            levels[1].sprite = lockImage[1];
        }

        if (GameManager.Instance.gameStats.IsLevel3locked == "False")
        {
            levels[2].sprite = lockImage[2];
        }

        if (GameManager.Instance.gameStats.IsLevel4locked == "False")
        {
            levels[3].sprite = lockImage[3];
        }

        if (GameManager.Instance.gameStats.IsLevel5locked == "False")
        {
            levels[4].sprite = lockImage[4];
        }

        if (GameManager.Instance.gameStats.IsLevel6locked == "False")
        {
            levels[5].sprite = lockImage[5];
        }
        if (GameManager.Instance.gameStats.IsLevel7locked == "False")
        {
            levels[6].sprite = lockImage[6];
        }
    }

    // Update is called once per frame
    void Update ()
    {
    }
    
    public void UICameInSound()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemApeear);
    }
    public void LevelBtnCallBack(int levelNumber)
    {
        levelClicked = levelNumber;
        // Example: levelNumber 3 with IsLevel3locked equal to "False" shows the loading screen and
        // calls Level3 five seconds later, which pushes LabCleaning. With any other value, nothing
        // happens beyond storing levelClicked.
        switch (levelNumber)
        {
            case 1:
            {
                loadingScreen.SetActive(true);
                // Invoke takes the method name as a string, so each LevelN name must match
                // exactly, including case.
                Invoke("Level1",5);
                break;
            }
            case 2:
                {
                    if (GameManager.Instance.gameStats.IsLevel2locked == "False")
                    {
						loadingScreen.SetActive(true);
                        Invoke("Level2",5);
                    }
                    break;
                }
            case 3:
                {
                    if (GameManager.Instance.gameStats.IsLevel3locked == "False")
                    {
                        loadingScreen.SetActive(true);
                        Invoke("Level3",5);
                    }
                    break;
                }
            case 4:
                {
                    if (GameManager.Instance.gameStats.IsLevel4locked == "False")
                    {
                        loadingScreen.SetActive(true);
                        Invoke("Level4",5);
                    }
                    break;
                }
            case 5:
                {
                    if (GameManager.Instance.gameStats.IsLevel5locked == "False")
                    {
                        loadingScreen.SetActive(true);
                        Invoke("Level5",5);
                    }
                    break;
                }
            case 6:
                {
                    if (GameManager.Instance.gameStats.IsLevel6locked == "False")
                    {
                        loadingScreen.SetActive(true);
                        Invoke("Level6",5);
                    }
                    break;
                }
            case 7:
                {
                    if (GameManager.Instance.gameStats.IsLevel7locked == "False")
                    {
                        loadingScreen.SetActive(true);
                        Invoke("Level7", 5);
                    }
                    break;
                }
            // Unknown numbers are ignored, although levelClicked has already been set.
            default:
                {
                    
                    break;
                }
        }
    }

    void OnDisable()
    {
    }


    public void LockClicked()
    {
    }
    public void RateUsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.schoolcrush");
    }
    public void StoreBtnCallBack()
    {
        GameManager.Instance.storeBtnClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);

    }
    public void OnMenuButtonClicked()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // Opening activates each item and plays its move forward; closing plays the same move in
        // reverse.
        if (isMenuButtonPressed == false)
        {
            isMenuButtonPressed = true;

            for (int i = 0; i < menuButtonItems.Length; i++)
            {
                menuButtonItems[i].SetActive(true);

                menuButtonItems[i].GetComponent<TransitionMove>().playForward();
            }
        }
        else
        {
            isMenuButtonPressed = false;

            for (int i = 0; i < menuButtonItems.Length; i++)
            {
                menuButtonItems[i].SetActive(true);

                menuButtonItems[i].GetComponent<TransitionMove>().playReverse();
            }
        }
    }
    public void MoerAppsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    /// <summary>
    /// Music and sound are independent here: music mutes only BGM and sound mutes only oneshot,
    /// whereas the main screen's toggle mutes both.
    /// </summary>
    public void InMenuMusicBtnCallBack()
    {
        if (musicBtn.sprite == musicOnSprite)
        {
            musicBtn.sprite = musicOffSprite;
            GameManager.Instance.gameStats.IsMusicOn = "False";
            SoundManager.Instance.BGM.mute = true;
        }
        else
        {
            musicBtn.sprite = musicOnSprite;
            GameManager.Instance.gameStats.IsMusicOn = "True";
            SoundManager.Instance.BGM.mute = false;
        }
    }
    public void InMenuSoundBtnCallBack()
    {
        if (soundBtn.sprite == soundOnSprite)
        {
            soundBtn.sprite = soundOffSprite;
            GameManager.Instance.gameStats.IsSoundOn = "False";
            SoundManager.Instance.oneshot.mute = true;
        }
        else
        {
            soundBtn.sprite = soundOnSprite;
            GameManager.Instance.gameStats.IsSoundOn = "True";
            SoundManager.Instance.oneshot.mute = false;
        }
    }
    public void InMenuHomeButtonCallBack()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.MainMenu);
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
    }

    /// <summary>
    /// Each LevelN runs when its delayed Invoke fires, hiding the loading screen before the new
    /// menu is pushed.
    /// </summary>
    void Level1()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.CarRepair);
    }
    void Level2()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.HiddenGirl);
    }
    void Level3()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.LabCleaning);
    }
    void Level4()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.Cafe);
    }
    void Level5()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.GirlDressUp);
    }
    void Level6()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.BoyDressUp);
    }
    void Level7()
    {
        loadingScreen.SetActive(false);
        MenuManager.Instance.PushMenu(GameManager.GameState.PromDecoration);
    }
}
