/*
 * Animates the colour of an Image, SpriteRenderer or Text on the same object. Awake caches
 * whichever of these components exist, and the target property reads and writes the first one
 * found. Start (when runOnStart is set) or the public start method builds or picks a
 * TransitionParams with duration, delay and easing. startTransition then sets isRunning_ either at
 * once or after the delay. From then on, Update advances t_ each frame and writes the colour; at
 * either end it handles the pass by TweenType, fires completeAction and, if oneTime is set,
 * removes this component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class TransitionColor : BaseTween
{
    public Color from = Color.white;
    public Color to = Color.white;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type = TweenType.Once;
    public EaseType easing = EaseType.Linear;
    public UnityEvent completeAction = null;
	
    /// <summary>
    /// Optional presets chosen by index in start. They are used by reference, so changes made while
    /// running, such as the delay clamp in startTransition, land in the array element itself.
    /// </summary>
    public TransitionParams[] transitionParams = null;

    private bool isRunning_;
    private Image image_;
    private SpriteRenderer spRend_;
    private Text text_;
    /// <summary>
    /// Seconds elapsed along the current pass. It counts up from 0 when dir_ is 1 and down from
    /// duration when dir_ is -1.
    /// </summary>
    private float t_ = 0.0f;
    private int dir_ = 1;
    private Color temp_;
	
	/// <summary>
	/// Null until Start with runOnStart or a call to start. Update cannot read it earlier, because
	/// isRunning_ is only set after one of those has run.
	/// </summary>
	private TransitionParams currentParam_ = null;

    void Awake()
    {
        image_ = GetComponent<Image>();
        spRend_ = GetComponent<SpriteRenderer>();
        text_ = GetComponent<Text>();
    }

    /// <summary>
    /// Uses the first cached component in the order Image, SpriteRenderer, Text. Unity's object
    /// truth test treats a missing component as false.
    /// </summary>
    Color target
    {
        get
        {
            if(image_)
            {
                return image_.color;
            }
            else if(spRend_)
            {
                return spRend_.color;
            }
            else
            {
                return text_.color;
            }
        }

        set
        {
            if(image_)
            {
                image_.color = value;
            }
            else if(spRend_)
            {
                spRend_.color = value;
            }
            else
            {
                text_.color = value;
            }
        }
    }

    void Start()
    {
        if(runOnStart)
        {
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;
            startTransition();
        }
    }

    void Update()
    {
        if(!isRunning_)
            return;

        // Scaled frame time moves t_ forward or backward. With duration 1 and 0.016 s frames, a
        // forward pass ends on frame 63 with t_ at 1.008.
        t_+= Time.deltaTime * dir_;

        temp_.r = Easing.changeValue(from.r, to.r, t_, currentParam_.duration, currentParam_.easing);
        temp_.g = Easing.changeValue(from.g, to.g, t_, currentParam_.duration, currentParam_.easing);
        temp_.b = Easing.changeValue(from.b, to.b, t_, currentParam_.duration, currentParam_.easing);
        temp_.a = Easing.changeValue(from.a, to.a, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        // t_ usually overshoots by part of a frame, so the exact endpoint colour is written before
        // the mode is handled.
        if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            target = dir_ == 1 ? to : from;

            switch(type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Only listeners added from script are dropped; those set in the Inspector
                    // stay for the next run.
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    // Loop jumps straight back to the start colour and time; with dir_ at -1 that
                    // start is the "to" colour at duration.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    target = dir_ == 1 ? from : to;
                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // PingPong clamps t_ to the end it reached and flips direction. With duration
                    // 1, a forward pass ending at 1.008 restarts backward from 1.0.
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    break;
            }

            // Destroy takes effect after this frame, so with oneTime a Loop or PingPong stops
            // after its first pass.
            if(oneTime)
            {
                Destroy(this);
            }
        }
    }

    private void delayStart()
    {
        isRunning_ = true;
    }

    private void startTransition()
    {
        if(currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
            // Invoke finds the method by its string name, so renaming delayStart stops delayed
            // starts without any compile error.
            Invoke("delayStart", currentParam_.delay);
        }
    }
	/// <summary>
	/// An index of -1, or one at or past the array's length, builds fresh parameters from the
	/// Inspector fields. Reverse play starts at duration with dir_ -1, so it runs from "to" back to
	/// "from".
	/// </summary>
	public void start(bool forward = true, int trIndex = -1)
    {
		if(trIndex == -1 || trIndex >= transitionParams.Length)
		{
			currentParam_ = new TransitionParams();
			currentParam_.duration = duration;
			currentParam_.delay = delay;
			currentParam_.easing = easing;
		}
		else
		{
			currentParam_ = transitionParams[trIndex];
		}
		
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;

        startTransition();
    }

    public void resetColorToBegining()
    {
        target = from;
    }

    public void resetColorToEnd()
    {
        target = to;
    }
}
