using UnityEngine;

/// <summary>
/// Plays the menu music on BGM and every other clip once on oneshot.
/// </summary>
public class SoundManager : MonoBehaviour {
	public static SoundManager Instance;
	public AudioSource BGM;
	public AudioSource oneshot;
	public AudioClip mainMenuBGM, title, letsStart, click, uiItemApeear, sparkles, carWashRub, milkDrop, butter, choclate, eggCrack, suger, screw;

	void Awake () {
		Instance = this;
	}

	public void Play_BGM (AudioClip clip) {
		BGM.clip = clip;
		BGM.loop = true;
		BGM.Play ();
	}

	public void Play_OneShot (AudioClip clip) {
		oneshot.PlayOneShot (clip);
	}
}
