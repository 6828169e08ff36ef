/*
 * Rotates a Transform around its Z axis between two angles in degrees. It uses the same cycle as
 * the other transitions: Start or start picks the parameters, startTransition arms the run, and
 * Update advances it. The useDelayInLoop switch adds a pause between Loop and PingPong passes. It
 * does this by stopping the run and arming it again through startTransition, which waits for the
 * current delay.
 */
using UnityEngine;
using UnityEngine.Events;

public class TransitionRotate : BaseTween
{
    public float from;
    public float to;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool oneTime = true;
    /// <summary>
    /// Read only in the Loop and PingPong branches; Once ignores it.
    /// </summary>
    public bool useDelayInLoop = false;
    public TweenType type = TweenType.Once;
    public EaseType easing = EaseType.Linear;
    public UnityEvent completeAction = null;

	public TransitionParams[] transitionParams = null;
	
    private Transform transform_;
    private bool isRunning_;
    private float t_ = 0.0f;
    private int dir_ = 1;

    private TransitionParams currentParam_ = null;

    void Awake()
    {
        transform_ = transform;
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

        t_+=Time.deltaTime * dir_;

        // Multiplying by Vector3.forward puts the value on z and sets x and y to 0, so any other
        // tilt on the object is overwritten every frame.
        transform_.eulerAngles  = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing) * Vector3.forward;

        if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            transform_.eulerAngles = (dir_ == 1 ? Vector3.forward * to : Vector3.forward * from);

            switch(type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    transform_.eulerAngles = dir_ == 1 ? Vector3.forward * from : Vector3.forward * to;
                    completeAction.Invoke();
                    // startTransition reuses currentParam_.delay. With a positive delay the next
                    // pass waits that long; with 0 or less it resumes on the next frame, as if the
                    // switch were off.
                    if(useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    if(useDelayInLoop)
                    {
                        // t_ and dir_ are already set for the next pass, so the pause does not
                        // change where it starts.
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
            }

            if(oneTime)
            {
                // Destroy acts after this frame, so oneTime ends the rotation after the first pass
                // in every mode.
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
            // Invoke calls delayStart by name once the delay has passed in scaled time.
            Invoke("delayStart", currentParam_.delay);
        }
    }

    public void playForward()
    {
        start(true);
    }

    public void playReverse()
    {
        start(false);
    }
	/// <summary>
	/// An index of -1, or one at or past the length, uses the Inspector fields. Otherwise the
	/// chosen preset is shared, not copied.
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

    public void resetAlphaToBegin()
    {
        // This writes only z, as Update does, so the x and y angles are zeroed here too.
        transform_.eulerAngles = Vector3.forward * from;
    }

    public void resetAlphaToEnd()
    {
        transform_.eulerAngles = Vector3.forward * to;
    }
}
