// Stand-in for the UI toolkit (NGUI): scrolling (UIScrollView, UIDragScrollView, SpringPanel) by moving the panel and its clip offset.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    // Drags move the content along this axis only.
    public Movement movement = Movement.Vertical;
    // True while the scroll view is held down (this project's toolkit has it).
    public bool MPressed;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    [SerializeField] protected bool mStartSaved;
    [SerializeField] protected Vector3 mStartPosition;
    [SerializeField] protected Vector2 mStartClipOffset;
    protected bool mDragged;
    protected UIPanel mPanel;

    public UIPanel panel
    {
        get
        {
            if (mPanel == null)
            {
                mPanel = GetComponent<UIPanel>();
            }
            return mPanel;
        }
    }

    protected virtual void Awake()
    {
        SaveStart();
    }

    // The place the content starts at, taken once.
    private void SaveStart()
    {
        if (mStartSaved)
        {
            return;
        }
        mStartSaved = true;
        mStartPosition = transform.localPosition;
        mStartClipOffset = panel != null ? panel.clipOffset : Vector2.zero;
    }

    // Moves the content back to where it started and stops a running spring.
    public void ResetPosition()
    {
        SaveStart();
        SpringPanel sp = GetComponent<SpringPanel>();
        if (sp != null)
        {
            sp.enabled = false;
        }
        transform.localPosition = mStartPosition;
        UIPanel p = panel;
        if (p != null)
        {
            p.clipOffset = mStartClipOffset;
        }
    }

    // Moves the content by relative, shifting the clip offset the other way so the panel's view stays put.
    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition = transform.localPosition + relative;
        UIPanel p = panel;
        if (p != null)
        {
            Vector2 co = p.clipOffset;
            p.clipOffset = new Vector2(co.x - relative.x, co.y - relative.y);
        }
    }

    // Called by UIDragScrollView when a child is pressed or released.
    public void Press(bool pressed)
    {
        MPressed = pressed;
        if (pressed)
        {
            mDragged = false;
            SpringPanel sp = GetComponent<SpringPanel>();
            if (sp != null)
            {
                sp.enabled = false;
            }
        }
        else if (mDragged)
        {
            mDragged = false;
            if (onDragFinished != null)
            {
                onDragFinished();
            }
        }
    }

    // Called by UIDragScrollView when a child is dragged by delta.
    public void Drag(Vector2 delta)
    {
        if (!mDragged)
        {
            mDragged = true;
            if (onDragStarted != null)
            {
                onDragStarted();
            }
        }
        Vector3 move;
        if (movement == Movement.Horizontal)
        {
            move = new Vector3(delta.x, 0f, 0f);
        }
        else if (movement == Movement.Vertical)
        {
            move = new Vector3(0f, delta.y, 0f);
        }
        else
        {
            move = new Vector3(delta.x, delta.y, 0f);
        }
        MoveRelative(move);
    }
}

// Lets a child of a scroll view drag it.
public class UIDragScrollView : MonoBehaviour
{
    public UIScrollView scrollView;

    private UIScrollView FindScrollView()
    {
        if (scrollView == null)
        {
            scrollView = GetComponentInParent<UIScrollView>();
        }
        return scrollView;
    }

    private void OnPress(bool pressed)
    {
        UIScrollView sv = FindScrollView();
        if (sv != null && enabled)
        {
            sv.Press(pressed);
        }
    }

    private void OnDrag(Vector2 delta)
    {
        UIScrollView sv = FindScrollView();
        if (sv != null && enabled)
        {
            sv.Drag(delta);
        }
    }
}

// Springs a panel's content towards target, moving the clip offset with it.
[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public static SpringPanel current;

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    // Starts springing go to pos with strength (per second).
    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    protected virtual void Update()
    {
        Vector3 before = transform.localPosition;
        float t = 1f - Mathf.Exp(-strength * Time.deltaTime);
        Vector3 after = Vector3.Lerp(before, target, t);
        bool done = (after - target).sqrMagnitude < 0.0001f;
        if (done)
        {
            after = target;
        }
        transform.localPosition = after;
        UIPanel panel = GetComponent<UIPanel>();
        if (panel != null)
        {
            Vector3 moved = after - before;
            Vector2 co = panel.clipOffset;
            panel.clipOffset = new Vector2(co.x - moved.x, co.y - moved.y);
        }
        if (done)
        {
            enabled = false;
            if (onFinished != null)
            {
                current = this;
                try
                {
                    onFinished();
                }
                finally
                {
                    current = null;
                }
            }
        }
    }
}
