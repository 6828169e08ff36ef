/*
 * Scales a RectTransform's localScale between two vectors over time. It uses the same parameter
 * selection, delayed start and per-frame handling as the other transitions. It can also restart on
 * every enable: OnEnable calls playForward, which resets t_ to 0 and runs forward with the
 * Inspector duration, delay and easing.
 */
using UnityEngine;
using UnityEngine.Events;
public class TransitionScale : BaseTween {
    public Vector3 from;
    public Vector3 to;
    public float duration = 1.0f;
    public float delay;
    public bool runOnStart = true;
    public bool runOnEnable = true;
    public bool oneTime = true;
    public TweenType type = TweenType.Once;
    public EaseType easing = EaseType.Linear;
    public UnityEvent completeAction = null;
    
	public TransitionParams[] transitionParams = null;
	
    private bool isRunning_;
    private RectTransform transform_;
    private float t_ = 0.0f;
    private int dir_ = 1;
	
	private TransitionParams currentParam_ = null;
	
    void Awake()
    {
        // Cached once; Update and the reset methods set localScale through this reference.
        transform_ = transform.GetComponent<RectTransform> ();
    }

    void OnEnable()
    {
        // On first enable this runs after Awake and before Start. If runOnStart is also set, Start
        // builds fresh parameters and calls startTransition a second time; with a positive delay,
        // that schedules two delayed starts.
        if(runOnEnable)
        {
            playForward();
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

        t_+= Time.deltaTime * dir_;

        // Like the other transitions, this write can pass the end by up to one frame until the
        // snap below.
        transform_.localScale  = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

        if((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            transform_.localScale  = dir_ == 1 ? to : from;

            switch(type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    completeAction.RemoveAllListeners();
                    break;
                case TweenType.Loop:
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    // Loop shows the start scale on the next frame. In reverse, that start is "to"
                    // at time duration.
                    transform_.localScale  = dir_ == 1 ? from : to;
                    completeAction.Invoke();
                    break;
                case TweenType.PingPong:
                    // For example, with duration 2 a forward pass ending at 2.01 sets t_ to 2 and
                    // dir_ to -1, heading back toward "from".
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    break;
            }

            if(oneTime)
            {
                // Destroy acts after this frame and ends any mode after its first pass. A later
                // OnEnable cannot restart a removed component.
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
            // When a preset was chosen, this clamp writes through to the shared transitionParams
            // entry.
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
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
		
        // Forward begins at 0 and heads toward "to"; reverse begins at duration and heads toward
        // "from".
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;

        startTransition();
    }

    public void resetPositionToBegin()
    {
        transform_.localScale = from;
    }

    public void resetPositionToEnd()
    {
        transform_.localScale = to;
    }
}
