/*
 * Runs an in-game menu panel: a toggle that slides a set of transition buttons out and back, a
 * home action, and two audio toggles. Audio choices are saved as "True"/"False" strings in the
 * game stats and read back in Start to pick sprites. After that, each button's current sprite is
 * its on/off state.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuButtons : MonoBehaviour
{
	public TransitionMove[] btns;
	public Image soundBtn;
	public Sprite soundOnSprite;
	public Sprite soundOffSprite;
	public Image sfxBtn;
	public Sprite sfxOnSprite;
	public Sprite sfxOffSprite;

	/// <summary>
	/// Holds which way the next MenuBtnCallback plays; false means it plays forward next.
	/// </summary>
	bool playForward = false;

	// Use this for initialization
	void Start ()
	{
		// Only the string "False" switches to an off sprite; any other stored value keeps the
		// sprite the Image already has.
		if (GameManager.Instance.gameStats.IsSoundOn == "False") {
			soundBtn.sprite = soundOffSprite;
		}
		if (GameManager.Instance.gameStats.IsMusicOn == "False") {
			sfxBtn.sprite = sfxOffSprite;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void MenuBtnCallback()
	{
		if (!playForward) {
			foreach (TransitionMove btn in btns) {
				btn.playForward ();
			}
			playForward = true;
		} else {
			foreach (TransitionMove btn in btns) {
				btn.playReverse ();
			}
			playForward = false;
		}
	}

	public void HomeBtnCallback()
	{
		MenuManager.Instance.PopMenuToState(GameManager.GameState.MainMenu);
	}

	public void SoundBtnCallback()
	{
		// Any sprite other than soundOnSprite counts as off, so a press then turns sound on.
		if (soundBtn.sprite == soundOnSprite) {
			soundBtn.sprite = soundOffSprite;
			SoundManager.Instance.BGM.mute = true;
			GameManager.Instance.gameStats.IsSoundOn = "False";
		} else {
			soundBtn.sprite = soundOnSprite;
			SoundManager.Instance.BGM.mute = false;
			GameManager.Instance.gameStats.IsSoundOn = "True";
		}
	}

	public void SfxBtnCallback()
	{
		// Mutes the oneshot source and stores this state under IsMusicOn, which Start reads back
		// for sfxBtn.
		if (sfxBtn.sprite == sfxOnSprite) {
			sfxBtn.sprite = sfxOffSprite;
			SoundManager.Instance.oneshot.mute = true;
			GameManager.Instance.gameStats.IsMusicOn = "False";
		} else {
			sfxBtn.sprite = sfxOnSprite;
			SoundManager.Instance.oneshot.mute = false;
			GameManager.Instance.gameStats.IsMusicOn = "True";
		}
	}
}
