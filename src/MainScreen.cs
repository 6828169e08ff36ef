/*
 * Drives the main menu. On start it plays the menu music and then, one second later, the title
 * sound. Its button callbacks play a sound and then open store pages, push other menus through
 * MenuManager, or toggle audio. The sound button and CheckForSound keep the button sprite, the
 * persisted IsSoundOn string and the mute flags of both audio sources in step.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainScreen : BaseMenu
{
    
    public Sprite soundOnSprite, soundOffSprite;
    public Image soundBtn;
    public GameObject tittle;
    public GameObject playButton;

	// Use this for initialization
	void Start ()
    {
        SoundManager.Instance.Play_BGM(SoundManager.Instance.mainMenuBGM);
        // Invoke finds the method by its name string, so renaming PlayTitleSong would quietly stop
        // this delayed call.
        Invoke("PlayTitleSong", 1);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void PlayBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.letsStart);
        // The 1.2 second delay lets the start sound play before the menu switches; NextScene is
        // called by name, just as PlayTitleSong is.
        Invoke("NextScene", 1.2F);
    }
    private void NextScene()
    {
        MenuManager.Instance.PushMenu(GameManager.GameState.StoryLineScreen);
    }

    public void RateUsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.games.schoolcrush");
    }

    public void MoerAppsBtnCallBack()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    public void UICameInSound()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.uiItemApeear);
    }
    void PlayTitleSong()
    {
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.title);
    }

    void UnlockAllLevels()
    {
        // Lock and sound settings are stored as the strings "True" and "False", so every
        // comparison must use that exact spelling.
        GameManager.Instance.gameStats.IsLevel2locked = "False";
        GameManager.Instance.gameStats.IsLevel3locked = "False";
        GameManager.Instance.gameStats.IsLevel4locked = "False";
        GameManager.Instance.gameStats.IsLevel5locked = "False";
        GameManager.Instance.gameStats.IsLevel6locked = "False";    

    }

    public void SoundBtnCallBack()
    {
        // The current sprite is the toggle's state: the on sprite means switch everything off, and
        // any other sprite switches everything on.
        if (soundBtn.sprite == soundOnSprite)
        {
            soundBtn.sprite = soundOffSprite;
            GameManager.Instance.gameStats.IsSoundOn = "False";
            SoundManager.Instance.BGM.mute = true;
            SoundManager.Instance.oneshot.mute = true;
        }
        else
        {
            soundBtn.sprite = soundOnSprite;
            GameManager.Instance.gameStats.IsSoundOn = "True";
            SoundManager.Instance.BGM.mute = false;
            SoundManager.Instance.oneshot.mute = false;
        }
    }
    public void CheckForSound()
    {
        // Only the exact string "True" counts as on; any other value mutes both sources.
        if (GameManager.Instance.gameStats.IsSoundOn == "True")
        {
            soundBtn.sprite = soundOnSprite;
            SoundManager.Instance.BGM.mute = false;
            SoundManager.Instance.oneshot.mute = false;
        }
        else
        {
            soundBtn.sprite = soundOffSprite;
            SoundManager.Instance.BGM.mute = true;
            SoundManager.Instance.oneshot.mute = true;
        }

    }
    public void StoreBtnCallBack()
    {
        GameManager.Instance.storeBtnClicked = true;
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        MenuManager.Instance.PushMenu(GameManager.GameState.Store);
    }
    public void TittleMoveCompleteNowScale()
    {
        tittle.GetComponent<TransitionScale>().playForward();
    }
    public void PlayButtonZoomInZoomOut()
    {
        // Plays the second TransitionScale on the button, so the button needs at least two of
        // them.
        playButton.GetComponents<TransitionScale>()[1].playForward();
    }
}
