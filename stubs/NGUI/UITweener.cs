// Stand-in for the UI toolkit (NGUI): tweens (UITweener, TweenPosition, TweenRotation, TweenColor) advanced each frame.
using System.Collections.Generic;
using UnityEngine;

public class UITweener : MonoBehaviour
{
    public enum Style
    {
        Once,
        Loop,
        PingPong,
    }

    // The tween whose onFinished list is running.
    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    // When set, callWhenFinished is sent to this object at the end.
    public GameObject eventReceiver;
    public string callWhenFinished;

    [SerializeField] protected bool mValuesTaken;
    protected bool mStarted;
    protected float mDelayLeft;
    protected float mFactor;
    protected float mDirection = 1f;

    // Where the tween is, 0 (from) to 1 (to).
    public float tweenFactor
    {
        get { return mFactor; }
        set { mFactor = Mathf.Clamp01(value); }
    }

    // A tween added by hand starts with from and to at the object's present value, as the editor sets them.
    protected virtual void Awake()
    {
        if (!mValuesTaken)
        {
            mValuesTaken = true;
            SetStartToCurrentValue();
            SetEndToCurrentValue();
        }
    }

    protected virtual void Update()
    {
        // Elapsed time here is always Time.deltaTime. NGUI tweens ignore the time scale by default
        // (ignoreTimeScale is true), so they run on real time. In this stub a tween stops while
        // Time.timeScale is 0 and speeds up or slows down with it.
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mDelayLeft = delay;
        }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= delta;
            if (mDelayLeft > 0f)
            {
                return;
            }
            delta = -mDelayLeft;
            mDelayLeft = 0f;
        }
        float step = duration > 0f ? delta / duration : 1000f;
        mFactor += step * mDirection;

        if (style == Style.Loop)
        {
            if (mFactor > 1f)
            {
                mFactor -= Mathf.Floor(mFactor);
            }
            else if (mFactor < 0f)
            {
                mFactor += Mathf.Ceil(-mFactor);
            }
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f)
            {
                mFactor = 1f - (mFactor - Mathf.Floor(mFactor));
                mDirection = -mDirection;
            }
            else if (mFactor < 0f)
            {
                mFactor = -mFactor;
                mFactor -= Mathf.Floor(mFactor);
                mDirection = -mDirection;
            }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finish();
        }
        else
        {
            Sample(mFactor, false);
        }
    }

    // Runs onFinished with current set to this tween, then sends callWhenFinished to eventReceiver.
    private void Finish()
    {
        UITweener previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            {
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
            }
        }
        finally
        {
            current = previous;
        }
    }

    // Applies the value at factor (0..1) through the curve.
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null && animationCurve.length > 0)
        {
            val = animationCurve.Evaluate(val);
        }
        OnUpdate(val, isFinished);
    }

    public void PlayForward()
    {
        Play(true);
    }

    public void PlayReverse()
    {
        Play(false);
    }

    // Plays towards to (forward) or from; from the start again if the tween had finished.
    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        if (!enabled)
        {
            mStarted = false;
        }
        enabled = true;
    }

    // Puts the tween back at its beginning for its present direction.
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        EventDelegate.Set(onFinished, del);
    }

    public void SetOnFinished(EventDelegate del)
    {
        EventDelegate.Set(onFinished, del);
    }

    protected virtual void OnUpdate(float factor, bool isFinished)
    {
    }

    public virtual void SetStartToCurrentValue()
    {
    }

    public virtual void SetEndToCurrentValue()
    {
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value
    {
        get { return transform.localPosition; }
        set { transform.localPosition = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = from * (1f - factor) + to * factor;
    }

    public override void SetStartToCurrentValue()
    {
        from = value;
    }

    public override void SetEndToCurrentValue()
    {
        to = value;
    }
}

// Turns between two sets of Euler angles.
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Quaternion value
    {
        get { return transform.localRotation; }
        set { transform.localRotation = value; }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Quaternion.Euler(from * (1f - factor) + to * factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value.eulerAngles;
    }

    public override void SetEndToCurrentValue()
    {
        to = value.eulerAngles;
    }
}

// Tints the widget of the object.
public class TweenColor : UITweener
{
    public Color from = Color.white;
    public Color to = Color.white;

    /// <summary>
    /// Only a UIWidget is read or tinted here. Without one, the getter gives white and the setter
    /// does nothing. NGUI's TweenColor also tints a Light, a SpriteRenderer or a renderer's
    /// material when the object has no widget.
    /// </summary>
    public Color value
    {
        get
        {
            UIWidget w = GetComponent<UIWidget>();
            return w != null ? w.color : Color.white;
        }
        set
        {
            UIWidget w = GetComponent<UIWidget>();
            if (w != null)
            {
                w.color = value;
            }
        }
    }

    protected override void OnUpdate(float factor, bool isFinished)
    {
        value = Color.Lerp(from, to, factor);
    }

    public override void SetStartToCurrentValue()
    {
        from = value;
    }

    public override void SetEndToCurrentValue()
    {
        to = value;
    }
}
