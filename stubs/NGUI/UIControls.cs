// Stand-in for the UI toolkit (NGUI): the controls (UIProgressBar, UISlider, UIToggle, UIButtonColor, UIButton, UIPlaySound).
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    // The bar whose onChange list is running.
    public static UIProgressBar current;

    public UIWidget backgroundWidget;
    public UIWidget foregroundWidget;
    // Above 1 the value snaps to that many even steps.
    public int numberOfSteps = 0;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float v = Mathf.Clamp01(value);
            if (numberOfSteps > 1)
            {
                v = Mathf.Round(v * (numberOfSteps - 1)) / (numberOfSteps - 1);
            }
            if (mValue == v)
            {
                return;
            }
            mValue = v;
            ShowValue();
            if (current == null)
            {
                current = this;
                try
                {
                    EventDelegate.Execute(onChange);
                }
                finally
                {
                    current = null;
                }
            }
        }
    }

    protected virtual void Awake()
    {
        FindWidgets();
        ShowValue();
    }

    // A bar set up without widgets uses its own widget as the background and its first child widget as the foreground.
    private void FindWidgets()
    {
        if (backgroundWidget == null)
        {
            backgroundWidget = GetComponent<UIWidget>();
        }
        if (foregroundWidget == null)
        {
            foreach (UIWidget w in GetComponentsInChildren<UIWidget>(true))
            {
                if (w.gameObject != gameObject)
                {
                    foregroundWidget = w;
                    break;
                }
            }
        }
    }

    private void ShowValue()
    {
        UIBasicSprite sprite = foregroundWidget as UIBasicSprite;
        if (sprite != null)
        {
            sprite.fillAmount = mValue;
        }
    }
}

public class UISlider : UIProgressBar
{
}

public class UIToggle : MonoBehaviour
{
    // The toggle whose onChange list is running.
    public static UIToggle current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected bool mValue = false;

    public bool value
    {
        get { return mValue; }
        set
        {
            if (mValue == value)
            {
                return;
            }
            mValue = value;
            UIToggle previous = current;
            current = this;
            try
            {
                EventDelegate.Execute(onChange);
            }
            finally
            {
                current = previous;
            }
        }
    }

    // A click flips the toggle.
    private void OnClick()
    {
        if (enabled)
        {
            value = !value;
        }
    }
}

public class UIButtonColor : MonoBehaviour
{
    // The object whose widget the button tints; its own by default.
    public GameObject tweenTarget;
    public Color hover = new Color(0.88f, 0.88f, 0.88f, 1f);
    public Color pressed = new Color(0.72f, 0.72f, 0.72f, 1f);
    public Color disabledColor = Color.grey;

    [SerializeField] protected Color mDefaultColor = Color.white;
    [SerializeField] protected bool mDefaultSet;

    // The colour of the widget when the button is idle (read from the widget the first time).
    public Color defaultColor
    {
        get
        {
            if (!mDefaultSet)
            {
                GameObject target = tweenTarget != null ? tweenTarget : gameObject;
                UIWidget w = target.GetComponent<UIWidget>();
                if (w != null)
                {
                    mDefaultColor = w.color;
                }
                mDefaultSet = true;
            }
            return mDefaultColor;
        }
        set
        {
            mDefaultColor = value;
            mDefaultSet = true;
        }
    }
}

public class UIButton : UIButtonColor
{
    // The button whose onClick list is running.
    public static UIButton current;

    public List<EventDelegate> onClick = new List<EventDelegate>();

    // Enabled when the component is, and its collider (if any) is.
    public bool isEnabled
    {
        get
        {
            if (!enabled)
            {
                return false;
            }
            Collider c = GetComponent<Collider>();
            return c == null || c.enabled;
        }
        set
        {
            Collider c = GetComponent<Collider>();
            if (c != null)
            {
                c.enabled = value;
            }
            else
            {
                enabled = value;
            }
        }
    }

    // A click runs onClick when the button is enabled.
    private void OnClick()
    {
        if (current == null && isEnabled)
        {
            current = this;
            try
            {
                EventDelegate.Execute(onClick);
            }
            finally
            {
                current = null;
            }
        }
    }
}

// Plays a sound on click in a real toolkit; there is no sound here.
public class UIPlaySound : MonoBehaviour
{
    private void OnClick()
    {
    }
}
