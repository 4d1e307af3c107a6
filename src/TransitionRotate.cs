/*
 * Rotates this object about its Z axis from the "from" angle to the "to" angle, in degrees. Update
 * advances a time value t_ up when playing forward and down when playing in reverse. start takes
 * its timing either from the inspector fields or from a transitionParams entry, and
 * startTransition then begins at once or after a delay. When an end is reached, TweenType decides
 * whether to stop, jump back and repeat, or turn around, and each case invokes completeAction.
 * With oneTime set, the component destroys itself at the first end, whatever the type.
 */
using UnityEngine;
using UnityEngine.Events;

//-------------------------------------------------------------------------------
public class TransitionRotate : BaseTween
{
    /// <summary>
    /// Length of one pass in seconds, unless start() is given a transitionParams entry.
    /// </summary>
    public float duration = 1;
    public float from;
    public float to;
    public float delay;
    public bool useDelayInLoop;
    public bool runOnStart = true;
    public bool oneTime = true;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;


    private Transform transform_;
    /// <summary>
    /// 1 plays forward (t_ rising), -1 plays in reverse (t_ falling).
    /// </summary>
    private int dir_ = 1;
    private bool isRunning_;
    private float t_;
    /// <summary>
    /// Set only by Start when runOnStart is on, or by start; Update reads it only while isRunning_
    /// is true.
    /// </summary>
    private TransitionParams currentParam_;

    //-------------------------------------------------------------------------------
    private void Awake()
    {
        transform_ = transform;
    }

    //-------------------------------------------------------------------------------
    private void Start()
    {
        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
        }
    }

    //-------------------------------------------------------------------------------
    private void Update()
    {
        if (!isRunning_) return;

        t_ += Time.deltaTime * dir_;
        // The angle is multiplied by Vector3.forward, so the X and Y Euler angles are reset to 0
        // on every frame.
        transform_.eulerAngles = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing) * Vector3.forward;
        // && binds tighter than ||, so the test reads: forward past duration, or reverse at or
        // below 0.
        if (dir_ == 1 && t_ >= currentParam_.duration || dir_ == -1 && t_ <= 0)
        {
            // t_ overshoots by part of a frame, so the rotation is snapped to the exact end angle.
            transform_.eulerAngles = (dir_ == 1 ? Vector3.forward * to : Vector3.forward * from);
            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // RemoveAllListeners clears only listeners added from code; listeners set in
                    // the inspector stay and fire again on the next run.
                    completeAction.RemoveAllListeners();
                    break;

                case TweenType.Loop:
                    // A loop always restarts from the start end of its current direction, e.g.
                    // forward returns to 0 s and to the "from" angle.
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    transform_.eulerAngles = (dir_ == 1 ? Vector3.forward * from : Vector3.forward * to);
                    completeAction.Invoke();
                    // Stopping and calling startTransition again makes the delay apply before
                    // every pass, not just the first.
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;

                case TweenType.PingPong:
                    // t_ is held at the end just reached, and the direction flips, so the next
                    // pass plays back toward the other end.
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
            }

            // oneTime defaults to true, so Loop and PingPong also end after the first pass unless
            // it is turned off.
            if (oneTime)
                Destroy(this);
        }
    }

    //-------------------------------------------------------------------------------
    private void delayStart()
    {
        isRunning_ = true;
    }

    //-------------------------------------------------------------------------------
    private void startTransition()
    {
        // A zero or negative delay is clamped to 0, and the rotation starts on the next Update.
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
        }
        else
        {
            // Invoke finds delayStart by its name as a string, so renaming that method stops
            // delayed starts without a compile error.
            Invoke("delayStart", currentParam_.delay);
        }
    }

    //-------------------------------------------------------------------------------
    public void playForward()
    {
        start(true);
    }

    //-------------------------------------------------------------------------------
    public void playReverse()
    {
        start(false);
    }

    //-------------------------------------------------------------------------------
    public void start(bool forward = true, int trIndex = -1)
    {
        // -1 or an index past the end falls back to the inspector fields; for example, with 2
        // entries an index of 5 uses duration, delay and easing.
        if (trIndex == -1 || trIndex >= transitionParams.Length)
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
        // Reverse starts at the full duration so that t_ can count down to 0.
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }

    //-------------------------------------------------------------------------------
    public void resetAlphaToBegin()
    {
        // Snaps the rotation to the "from" angle without starting or stopping the transition.
        transform_.eulerAngles = Vector3.forward * from;
    }

    //-------------------------------------------------------------------------------
    public void resetAlphaToEnd()
    {
        transform_.eulerAngles = Vector3.forward * to;
    }
}
