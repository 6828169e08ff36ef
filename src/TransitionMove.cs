/*
 * Moves a RectTransform's anchored position between two points over time. Start or start puts
 * duration, delay and easing into currentParam_, and startTransition arms the run at once or after
 * the delay. Update then advances t_, writes the position and handles the end of each pass by
 * TweenType. playForward and playReverse call start with default parameters. The reset methods
 * snap to either point without stopping a running tween.
 */
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The required RectTransform is the one Awake caches and Update writes anchoredPosition to.
/// </summary>
[RequireComponent(typeof(RectTransform))]
public class TransitionMove : BaseTween
{
    public Vector2 from;
    public Vector2 to;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type = TweenType.Once;
    public EaseType easing = EaseType.Linear;
    public UnityEvent completeAction = null;
    
	public TransitionParams[] transitionParams = null;
	
    private bool isRunning_;
    private RectTransform rectTransform_;
    private float t_ = 0.0f;
    private int dir_ = 1;
	
	private TransitionParams currentParam_ = null;

    void Awake()
    {
        rectTransform_ = GetComponent<RectTransform>();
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

        // Easing.changeVector2 computes the position from the elapsed time, duration and easing.
        // It is written every frame, including the overshooting one that the check below corrects.
        rectTransform_.anchoredPosition = Easing.changeVector2(from, to, t_, currentParam_.duration, currentParam_.easing);

        if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            // Snaps to the exact endpoint for the current direction, since t_ usually lands past
            // it.
            rectTransform_.anchoredPosition  = dir_ == 1 ? to : from;

            switch(type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    // An exception from a listener propagates out of Update, as in Loop and PingPong,
                    // and the listeners are removed all the same.
                    try
                    {
                        completeAction.Invoke();
                    }
                    finally
                    {
                        completeAction.RemoveAllListeners();
                    }
                    break;
                case TweenType.Loop:
                    // Loop restarts from the start point and time; when running in reverse that point
                    // is "to" and the time is duration.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    // This replaces the endpoint write above in the same frame, so the jump back
                    // shows without an end-point frame.
                    rectTransform_.anchoredPosition  = dir_ == 1 ? from : to;
                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // For example, with duration 0.5 a backward pass ending at t_ -0.01 sets t_ to
                    // 0 and dir_ to 1, and the next pass runs forward from "from".
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    break;
            }

            if(oneTime)
            {
                // Destroy acts after this frame, so a Loop or PingPong with oneTime ends after one
                // pass.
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
            // When a preset was chosen, writing 0 here changes the transitionParams element
            // itself, since currentParam_ refers to it.
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
            // The delayed start is found by method name. A second start call before it fires
            // schedules another Invoke rather than replacing the first.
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
		
        // Reverse starts at duration with dir_ -1, so the pass runs from "to" back to "from".
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;

        startTransition();
    }

    public void resetPositionToBegin()
    {
        rectTransform_.anchoredPosition  = from;
    }

    public void resetPositionToEnd()
    {
        rectTransform_.anchoredPosition = to;
    }
}
