using System.Collections;
using UnityEngine;

/// <summary>
/// The message box: a text with an OK and a cancel button. OnClickedOk / OnClickedCancle run when
/// OK / cancel is clicked, then the box closes; they belong to one showing only, so every new
/// showing (and closing) clears them. Showing while the box is open replaces the text.
/// An Alpha box with no button is a passing notice that closes itself after a moment.
/// </summary>
public class MessageBoxWnd : Window<MessageBoxWnd>
{
    /// <summary>
    /// NONE shows no button, OK shows the OK button.
    /// </summary>
    public enum Style
    {
        NONE,
        OK
    }

    /// <summary>
    /// Alpha: a passing notice that fades out; Solid: the box stays until a button is clicked.
    /// </summary>
    public enum StyleExt
    {
        Alpha,
        Solid
    }

    public delegate void OnClickOK(GameObject go);

    public OnClickOK OnClickedOk;

    public OnClickOK OnClickedCancle;

    /// <summary>
    /// How long a passing notice stays, in seconds.
    /// </summary>
    private const float ALPHA_TIME = 2f;

    private UILabel mMessageLabel;
    private GameObject mOkButton;
    private GameObject mCancelButton;

    private int mDefaultFontSize;
    private Color mDefaultColor;
    private Vector3 mDefaultPosition;

    /// <summary>
    /// Counts the showings, so a fade only closes the showing that started it.
    /// </summary>
    private int mShowCount;

    /// <summary>
    /// Packet code whose event OK dispatches (Showtype); 0 for none.
    /// </summary>
    private int mEventId;

    public override string PrefabName
    {
        get { return "MessageBoxWnd"; }
    }

    protected override bool OnOpen()
    {
        mMessageLabel = Control("MessageLabel").GetComponent<UILabel>();
        mOkButton = Control("OKButton");
        mCancelButton = Control("CancelButton");
        mDefaultFontSize = mMessageLabel.fontSize;
        mDefaultColor = mMessageLabel.color;
        mDefaultPosition = mMessageLabel.transform.localPosition;
        UIEventListener.Get(mOkButton).onClick = OkClick;
        UIEventListener.Get(mCancelButton).onClick = CancelClick;
        return base.OnOpen();
    }

    protected override bool OnClose()
    {
        ClearHandlers();
        mShowCount++;
        return base.OnClose();
    }

    /// <summary>
    /// A question: OK and cancel.
    /// </summary>
    public void Show(string text)
    {
        Display(text, true, true, StyleExt.Solid);
    }

    /// <summary>
    /// A message with the buttons of style (OK: the OK button; NONE: none).
    /// </summary>
    public void Show(string text, Style style)
    {
        Display(text, style == Style.OK, false, StyleExt.Solid);
    }

    /// <summary>
    /// Alpha: a passing notice without buttons; Solid: a message with the OK button.
    /// </summary>
    public void Show(string text, StyleExt styleExt)
    {
        Display(text, styleExt == StyleExt.Solid, false, styleExt);
    }

    /// <summary>
    /// As Show(text, styleExt), the text in the given size and colour at (x, y) in the box.
    /// </summary>
    public void Show(string text, int fontSize, Color color, StyleExt styleExt, float x, float y)
    {
        Display(text, styleExt == StyleExt.Solid, false, styleExt);
        if (mMessageLabel != null)
        {
            mMessageLabel.fontSize = fontSize;
            mMessageLabel.color = color;
            mMessageLabel.transform.localPosition = new Vector3(x, y, mDefaultPosition.z);
        }
    }

    /// <summary>
    /// The buttons of style, plus cancel when cancel is true.
    /// </summary>
    public void ShowType(string text, Style style, StyleExt styleExt, bool cancel)
    {
        Display(text, style == Style.OK, cancel, styleExt);
    }

    public void ShowType(string text, Style style)
    {
        ShowType(text, style, StyleExt.Solid, false);
    }

    /// <summary>
    /// A question whose OK dispatches the event of packet code id (SendPacketFactory).
    /// </summary>
    public void Showtype(string text, int id)
    {
        Display(text, true, true, StyleExt.Solid);
        mEventId = id;
    }

    /// <summary>
    /// A passing notice.
    /// </summary>
    public void ShowUp(string text)
    {
        Display(text, false, false, StyleExt.Alpha);
    }

    private void Display(string text, bool okButton, bool cancelButton, StyleExt styleExt)
    {
        Debug.Log("MessageBox: " + text);
        ClearHandlers();
        mShowCount++;
        Open();
        if (!Exist || mMessageLabel == null)
        {
            return;
        }
        mMessageLabel.fontSize = mDefaultFontSize;
        mMessageLabel.color = mDefaultColor;
        mMessageLabel.transform.localPosition = mDefaultPosition;
        mMessageLabel.text = text;
        mOkButton.SetActive(okButton);
        mCancelButton.SetActive(cancelButton);
        if (styleExt == StyleExt.Alpha && !okButton && !cancelButton && CoroutinesManager.Instance != null)
        {
            CoroutinesManager.Instance.StartCoroutine(FadeOut(mShowCount));
        }
    }

    private IEnumerator FadeOut(int showCount)
    {
        yield return new WaitForSeconds(ALPHA_TIME);
        if (showCount == mShowCount && Exist)
        {
            Close(false);
        }
    }

    private void ClearHandlers()
    {
        OnClickedOk = null;
        OnClickedCancle = null;
        mEventId = 0;
    }

    private void OkClick(GameObject go)
    {
        OnClickOK handler = OnClickedOk;
        int eventId = mEventId;
        Close(true);
        if (eventId != 0)
        {
            Assets.Script.IO.Event.SendPacketFactory.sendPacketFactory(eventId);
        }
        if (handler != null)
        {
            handler(go);
        }
    }

    private void CancelClick(GameObject go)
    {
        OnClickOK handler = OnClickedCancle;
        Close(true);
        if (handler != null)
        {
            handler(go);
        }
    }
}
