using UnityEngine;

/// <summary>
/// This script is a basic wrapper for the transition tween usually interfaced
/// with through prefabs. All that really happens here is it uses a predefined
/// set of variables to generate a tween between two scale positions.
/// </summary>
using UnityEngine.Events;

/// <summary>
/// Tweens localScale of a RectTransform from "from" to "to", driven by elapsed time t_ advancing at
/// dir_ (+1 forward, -1 reverse).
/// </summary>
public class TransitionScale : BaseTween
{
    public Vector3 from;
    public Vector3 to;
    public float duration = 1f;
    public float delay = 0;
    public TweenType type = TweenType.Once;
    public EaseType easing = EaseType.linear;
    public bool runOnStart = true;
    public bool oneTime = true;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;

    private bool isRunning_;
    private int dir_ = +1;
    private RectTransform transform_;
    private float t_ = 0;
    private TransitionParams currentParam_;

    /// <summary>
    /// Get the attached gameobject transform script
    /// </summary>
    void Awake()
    {
        // Requires a RectTransform on the same object; Update dereferences it every frame while
        // running.
        transform_ = GetComponent<RectTransform>();
    }

    /// <summary>
    /// Generates a basic transition parameter to tween the image
    /// </summary>
    void Start()
    {
        if (runOnStart)
        {
            //Set up the transition
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            
            //start
            startTransition();
        }
    }


    /// <summary>
    /// Update the scale depending on what fraction it is along the transition time
    /// When the end is reached, act on the tween type and remove this script if it is set to one time
    /// </summary>
    void Update()
    {
        //If transition has not runned, return
        if (!isRunning_)
            return;
        //Calculate the fraction the tween is along the way
        t_ += Time.deltaTime * dir_;

        //Using the fraction and the from and to transition vectors determine the local scale
        transform_.localScale = Easing.changeVector3(from, to, t_, currentParam_.duration, currentParam_.easing);

        //Determine if the tween has been completed
        if (((dir_ == +1) && t_ >= currentParam_.duration) || ((dir_ == -1) && t_ <= 0))
        {
            //clamp to end
            transform_.localScale = dir_ == +1 ? to : from;
            // The end value is set before branching, so every tween type ends on an exact endpoint
            // whatever the frame timing.
            switch (type)
            {
                case TweenType.Once:
                    {
                        isRunning_ = false;
                        completeAction.Invoke();
                        // Listeners are removed after invoking, so a later play of a Once tween
                        // fires nothing unless listeners are added again.
                        completeAction.RemoveAllListeners();
                        break;
                    }
                case TweenType.Loop:
                    {
                        // Loop restarts from the start of its direction: 0 forward, the full
                        // duration in reverse.
                        t_ = dir_ == +1 ? 0 : currentParam_.duration;
                        transform_.localScale = dir_ == +1 ? from : to;
                        completeAction.Invoke();
                        break;
                    }
                case TweenType.PingPong:
                    {
                        // PingPong clamps t_ to the endpoint it reached and flips direction; with
                        // duration 2, forward ends at t_ = 2, then counts down to 0.
                        t_ = dir_ == +1 ? currentParam_.duration : 0;
                        dir_ *= -1;
                        completeAction.Invoke();
                        break;
                    }
            }
            // When oneTime is set the component is destroyed after the first completion, so Loop
            // and PingPong run only one pass.
            if (oneTime)
            {
                Destroy(this);
            }
        }
    }

    #region private functions

    /// <summary>
    /// Called once the delay is over in order to begin the TweenAnimation proper
    /// </summary>
    void delayStart()
    {
        isRunning_ = true;
    }

    /// <summary>
    /// Begin the transition.
    /// If the delay is 0 or less we begin the TweenAnimation as soon as possible
    /// Otherwise we have to use the invoke function to wait for the delay to end
    /// before we allow the TweenAnimation to begin
    /// </summary>
    void startTransition()
    {
        // A negative delay is treated as zero and written back into the current params.
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
            // The delay runs as an Invoke, so it is scaled by Time.timeScale and is cancelled if
            // the component is disabled or destroyed.
            Invoke("delayStart", currentParam_.delay);
        }
    }

    #endregion private functions

    #region public functions
    public void playForward()
    {
        start();
    }

    public void playReverse()
    {
        start(false);
    }

    /// <summary>
    /// Manual start with custom transition parameters that can be fed in from other scripts
    /// </summary>
    public void start(bool forward = true, int trIndex = -1)
    {
        // An index of -1 or one past the array end falls back to the inspector defaults instead of
        // indexing out of range.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            // The shared array element is used directly, so startTransition writing delay = 0
            // changes the stored entry too.
            currentParam_ = transitionParams[trIndex];
        }
        // Reverse starts at full duration, so elapsed time counts down toward 0.
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }

    /// <summary>
    /// Reset the position back to its original beginning
    /// </summary>
    public void resetPositionToBegin()
    {
        transform_.localScale = from;
    }

    /// <summary>
    /// Reset the position to where the tween was meant to end
    /// </summary>
    public void resetPositionToEnd()
    {
        transform_.localScale = to;
    }

    #endregion public functions
}
