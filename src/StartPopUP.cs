/*
 * Shows the intro popup before a minigame. Start picks the background and the typed voice-over
 * text from the game state the player came from. Closing the popup stops the sound, slides the
 * background out and starts the matching minigame right away. Half a second later it asks the menu
 * manager to remove the popup.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartPopUP : BaseMenu
{
    public Image bg;
    public Sprite[] bgSprite;
    public string[] voiceOverText;
    public UITextTypeWriter textToType;
    // Start is called before the first frame update
    void Start()
    {
        // States map to indexes 0 to 6, so both arrays need at least seven entries. Any state not
        // listed leaves the background and the text as they were.
        switch (GameManager.Instance.previousState)
        {
            case GameManager.GameState.CarRepair:
                bg.sprite = bgSprite[0];
                textToType.StartTyping(voiceOverText[0]);
                break;
            case GameManager.GameState.HiddenGirl:
                bg.sprite = bgSprite[1];
                textToType.StartTyping(voiceOverText[1]);
                break;
            case GameManager.GameState.LabCleaning:
                bg.sprite = bgSprite[2];
                textToType.StartTyping(voiceOverText[2]);
                break;
            case GameManager.GameState.Cafe:
                bg.sprite = bgSprite[3];
                textToType.StartTyping(voiceOverText[3]);
                break;
            case GameManager.GameState.GirlDressUp:
                bg.sprite = bgSprite[4];
                textToType.StartTyping(voiceOverText[4]);
                break;
            case GameManager.GameState.BoyDressUp:
                bg.sprite = bgSprite[5];
                textToType.StartTyping(voiceOverText[5]);
                break;
            case GameManager.GameState.PromDecoration:
                bg.sprite = bgSprite[6];
                textToType.StartTyping(voiceOverText[6]);
                break;
        }
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void CloseBtnCallBack()
    {
        // This cuts off the clip still playing on the one-shot source before the click plays.
        SoundManager.Instance.oneshot.Stop();
        bg.GetComponent<TransitionMove>().playReverse();
        SoundManager.Instance.Play_OneShot(SoundManager.Instance.click);
        // The half-second delay lets the reverse transition finish before the menu is removed.
        Invoke("DestroyGO", 0.5f);

        // This dispatch runs at once, not after the delay. The Cafe and PromDecoration branches
        // start nothing here.
        if (GameManager.Instance.previousState == GameManager.GameState.CarRepair)
        {
            CarRepair.Instance.GameStart();
        }

        else if (GameManager.Instance.previousState == GameManager.GameState.HiddenGirl)
        {
            HiddenGirlScene.Instance.GameStart();
        }
        else if (GameManager.Instance.previousState == GameManager.GameState.LabCleaning)
        {
            LabCleaning.Instance.StartGame();
        }
        else if (GameManager.Instance.previousState == GameManager.GameState.GirlDressUp)
        {
            DressUp.Instance.GameStart();
        }
        else if (GameManager.Instance.previousState == GameManager.GameState.BoyDressUp)
        {
            DressUpScript.Instance.GameStart();
        }
        else if (GameManager.Instance.previousState == GameManager.GameState.Cafe)
        {

        }
        else if (GameManager.Instance.previousState == GameManager.GameState.PromDecoration)
        {

        }
    }
    void DestroyGO()
    {
        MenuManager.Instance.PopMenu();
    }
}
