// Stand-in for the UI toolkit (NGUI): UIInput, a text field whose value (set by code or typed) fires onChange and shows in its label.
using System.Collections.Generic;
using UnityEngine;

public class UIInput : MonoBehaviour
{
    public enum Validation
    {
        None,
        Integer,
        Float,
        Alphanumeric,
        Username,
        Name,
    }

    // The input whose onChange or onSubmit list is running.
    public static UIInput current;

    // The label showing the value (or defaultText while the value is empty); the object's own or first child label.
    public UILabel label;
    public Validation validation = Validation.None;
    // Above 0, the most characters the value holds.
    public int characterLimit = 0;
    public List<EventDelegate> onSubmit = new List<EventDelegate>();
    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected string mValue = "";
    [SerializeField] protected string mDefaultText = "";
    [SerializeField] protected bool mInitialized;

    public string defaultText
    {
        get
        {
            Init();
            return mDefaultText;
        }
        set
        {
            Init();
            mDefaultText = value ?? "";
            UpdateLabel();
        }
    }

    public string value
    {
        get { return mValue; }
        set { Set(value, true); }
    }

    // Sets the value; when it changes, the label shows it and, if notify, onChange runs with current set to this input.
    public void Set(string text, bool notify)
    {
        Init();
        if (text == null)
        {
            text = "";
        }
        if (characterLimit > 0 && text.Length > characterLimit)
        {
            text = text.Substring(0, characterLimit);
        }
        if (mValue == text)
        {
            return;
        }
        mValue = text;
        UpdateLabel();
        if (notify)
        {
            UIInput previous = current;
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

    // Types text at the end of the value as a user does: characters the validation refuses are dropped.
    public void Insert(string text)
    {
        string result = mValue;
        foreach (char c in text ?? "")
        {
            if (characterLimit > 0 && result.Length >= characterLimit)
            {
                break;
            }
            char v = Validate(result, c);
            if (v != (char)0)
            {
                result += v;
            }
        }
        value = result;
    }

    // Runs onSubmit, as pressing Enter does.
    public void Submit()
    {
        UIInput previous = current;
        current = this;
        try
        {
            EventDelegate.Execute(onSubmit);
        }
        finally
        {
            current = previous;
        }
    }

    // The character to add after text, or 0 when the validation refuses it.
    protected char Validate(string text, char ch)
    {
        switch (validation)
        {
            case Validation.Integer:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && text.Length == 0) return ch;
                return (char)0;
            case Validation.Float:
                if (ch >= '0' && ch <= '9') return ch;
                if (ch == '-' && text.Length == 0) return ch;
                if (ch == '.' && !text.Contains(".")) return ch;
                return (char)0;
            case Validation.Alphanumeric:
                if ((ch >= 'a' && ch <= 'z') || (ch >= 'A' && ch <= 'Z') || (ch >= '0' && ch <= '9')) return ch;
                return (char)0;
            case Validation.Username:
                if (ch >= 'A' && ch <= 'Z') return (char)(ch - 'A' + 'a');
                if ((ch >= 'a' && ch <= 'z') || (ch >= '0' && ch <= '9')) return ch;
                return (char)0;
            case Validation.Name:
                if (char.IsLetter(ch))
                {
                    char last = text.Length > 0 ? text[text.Length - 1] : ' ';
                    return last == ' ' ? char.ToUpper(ch) : char.ToLower(ch);
                }
                if (ch == ' ' && text.Length > 0 && text[text.Length - 1] != ' ') return ch;
                return (char)0;
            default:
                return ch;
        }
    }

    protected virtual void Awake()
    {
        Init();
    }

    // Finds the label and takes its text as the default text.
    private void Init()
    {
        if (mInitialized && label != null)
        {
            return;
        }
        if (label == null)
        {
            label = GetComponentInChildren<UILabel>(true);
        }
        if (label == null)
        {
            label = gameObject.AddComponent<UILabel>();
        }
        if (!mInitialized)
        {
            mInitialized = true;
            if (string.IsNullOrEmpty(mValue))
            {
                mDefaultText = label.text;
            }
            UpdateLabel();
        }
    }

    private void UpdateLabel()
    {
        if (label != null)
        {
            label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
        }
    }
}
