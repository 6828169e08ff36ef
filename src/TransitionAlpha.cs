/*
 * Fades the alpha of an Image, SpriteRenderer, Text or CanvasGroup on the same object and keeps
 * the other color channels. Start or start takes its timing from the inspector fields or from a
 * preset. It sets time and direction, and startTransition begins play at once or after the delay.
 * Each frame, Update advances time and writes the eased alpha. At either end it snaps to the exact
 * value and applies the Once, Loop or PingPong rule, then invokes completeAction.
 */
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionAlpha : BaseTween {
	public float from = 1.0f;
	public float to;

	public float duration = 1.0f;
	public TransitionParams[] transitionParams;

	public float delay;
	public bool runOnStart = true;
	public bool oneTime = true;
	public bool useDelayInLoop = false;

	public TweenType type;
	public EaseType easing;
	public UnityEvent completeAction;

	private int dir_ = 1; //1 - forward, -1 - reverse
	private bool isRunning_;

	private Image image_;
	private SpriteRenderer spRend_;
	private Text text_;
	private CanvasGroup canvasGroup_;

	private float t_;

	private Color temp_;

	private TransitionParams currentParam_;

	/// <summary>
	/// Reads and writes go to the first cached component, in the order Image, SpriteRenderer, Text.
	/// A CanvasGroup only has an alpha, so the getter returns black with that alpha.
	/// </summary>
	private Color target {
		get {
			if (image_) {
				return image_.color;
			} else if (spRend_) {
				return spRend_.color;
			} else if (text_) {
				return text_.color;
			} else {
				return new Color (0, 0, 0, canvasGroup_.alpha);
			}
		}
		set {
			if (image_) {
				image_.color = value;
			} else if (spRend_) {
				spRend_.color = value;
			} else if (text_) {
				text_.color = value;
			} else {
				canvasGroup_.alpha = value.a;
			}
		}
	}

	void Awake(){
		image_ = GetComponent<Image> ();
		text_ = GetComponent<Text> ();
		spRend_ = GetComponent<SpriteRenderer> ();
		canvasGroup_ = GetComponent<CanvasGroup> ();
	}
	
	void Start () {
		if (runOnStart) {
			currentParam_ = new TransitionParams (); 
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;

			startTransition ();
		}
	}
	
	void Update () {
		if (!isRunning_) {
			return;
		}

		// When dir_ is -1, time runs down, so the same curve is walked backward from duration to
		// 0.
		t_ += Time.deltaTime * dir_;

		temp_ = target;
		temp_.a = Easing.changeValue (from, to, t_, currentParam_.duration, currentParam_.easing);
		target = temp_;

		// Time can overshoot the end by one frame, for example 1.02 s for a 1 s duration. The
		// alpha is therefore snapped to the exact end value.
		if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0)) {

			temp_ = target;
			temp_.a = dir_ == 1 ? to : from;
			target = temp_;

			switch (type) {
				case TweenType.Once:
				isRunning_ = false;

				completeAction.Invoke ();
				completeAction.RemoveAllListeners ();
				break;
				
			case TweenType.Loop:
				// Loop jumps back to the start value and time, reading dir_ so a reversed loop restarts
				// at to and duration.
				t_ = dir_ == 1 ? 0.0f : currentParam_.duration;

				temp_ = target;
				temp_.a = dir_ == 1 ? from : to;
				target = temp_;

				completeAction.Invoke ();

				if (useDelayInLoop) {
					isRunning_ = false;
					startTransition ();
				}
				break;
				
			case TweenType.PingPong:
				// PingPong keeps t_ at the end just reached and flips direction, so the next
				// frames ease back from there.
				t_ = dir_ == 1 ? currentParam_.duration : 0.0f;
				dir_ *= -1;

				completeAction.Invoke ();

				if (useDelayInLoop) {
					isRunning_ = false;
					startTransition ();
				}
				break;
			default:
				break;
			}

			if (oneTime) {
				Destroy (this);
			}
		}
	}
	
	private void delayStart()
	{
		isRunning_ = true;
	}

	private void startTransition(){
		// A negative delay is clamped to zero and play starts at once. A positive delay defers
		// delayStart, and Update stays idle until it runs.
		if (currentParam_.delay <= 0.0f) {
			currentParam_.delay = 0.0f;
			isRunning_ = true;
		} else {
			Invoke ("delayStart", currentParam_.delay);
		}
	}

	public void playForward () {
		start (true);
	}
	
	public void playReverse () {
		start (false);
	}

	public void start (bool forward = true, int trIndex = -1) {
		// An index of -1, or one past the end, falls back to the component's own duration, delay
		// and easing.
		if (trIndex == -1 || trIndex >= transitionParams.Length) {
			currentParam_ = new TransitionParams(); 
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;
		} else {
			// The preset is held by reference, so clamping its delay in startTransition changes
			// the stored preset.
			currentParam_ = transitionParams [trIndex];
		}

		t_ = forward ? 0.0f : currentParam_.duration;
		dir_ = forward ? 1 : -1;

		startTransition ();
	}

	public void resetAlphaToBegin () {
		temp_ = target;
		temp_.a = from;
		target = temp_;
	}

	public void resetAlphaToEnd () {
		temp_ = target;
		temp_.a = to;
		target = temp_;
	}
}
