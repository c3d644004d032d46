// Stand-in for the UI toolkit (NGUI): the widgets (UIRect, UIWidget, UISprite, UITexture, UILabel) holding their state; nothing is drawn.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
    public abstract float alpha { get; set; }
}

public class UIWidget : UIRect
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;
    [SerializeField] protected Texture mTexture;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public override float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(value, 2); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(value, 2); }
    }

    public Vector2 localSize
    {
        get { return new Vector2(mWidth, mHeight); }
    }

    public virtual Texture mainTexture
    {
        get { return mTexture; }
        set { mTexture = value; }
    }

    public void SetDimensions(int w, int h)
    {
        width = w;
        height = h;
    }

    // Resets the scale to one and rounds the position to whole pixels; subclasses also take their native size.
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), pos.z);
        transform.localScale = Vector3.one;
    }
}

public class UIBasicSprite : UIWidget
{
    [SerializeField] protected float mFillAmount = 1f;

    // 0..1; values outside are clamped.
    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }
}

public class UISprite : UIBasicSprite
{
    [SerializeField] protected string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}

public class UITexture : UIBasicSprite
{
    public override void MakePixelPerfect()
    {
        base.MakePixelPerfect();
        Texture tex = mainTexture;
        if (tex != null && tex.width > 0 && tex.height > 0)
        {
            SetDimensions(tex.width, tex.height);
        }
    }
}

public static class NGUIText
{
    public enum Alignment
    {
        Automatic,
        Left,
        Center,
        Right,
        Justified,
    }
}

public class UILabel : UIWidget
{
    public enum Effect
    {
        None,
        Shadow,
        Outline,
        Outline8,
    }

    public enum Overflow
    {
        ShrinkContent,
        ClampContent,
        ResizeFreely,
        ResizeHeight,
    }

    [SerializeField] protected string mText = "";
    [SerializeField] protected int mFontSize = 16;
    [SerializeField] protected Effect mEffectStyle = Effect.None;
    [SerializeField] protected Color mEffectColor = Color.black;
    [SerializeField] protected int mSpacingX = 0;
    [SerializeField] protected int mSpacingY = 0;
    [SerializeField] protected NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
    [SerializeField] protected Overflow mOverflow = Overflow.ShrinkContent;

    public string text
    {
        get { return mText; }
        set
        {
            mText = value ?? "";
            FitSize();
        }
    }

    public int fontSize
    {
        get { return mFontSize; }
        set
        {
            mFontSize = Mathf.Max(value, 0);
            FitSize();
        }
    }

    public Effect effectStyle
    {
        get { return mEffectStyle; }
        set { mEffectStyle = value; }
    }

    public Color effectColor
    {
        get { return mEffectColor; }
        set { mEffectColor = value; }
    }

    public int spacingX
    {
        get { return mSpacingX; }
        set { mSpacingX = value; }
    }

    public int spacingY
    {
        get { return mSpacingY; }
        set
        {
            mSpacingY = value;
            FitSize();
        }
    }

    public NGUIText.Alignment alignment
    {
        get { return mAlignment; }
        set { mAlignment = value; }
    }

    public Overflow overflowMethod
    {
        get { return mOverflow; }
        set
        {
            mOverflow = value;
            FitSize();
        }
    }

    // With ResizeHeight the height follows the number of lines (a trailing line break adds no line).
    private void FitSize()
    {
        if (mOverflow != Overflow.ResizeHeight)
        {
            return;
        }
        string t = mText.TrimEnd('\n');
        int lines = t.Length == 0 ? 1 : t.Split('\n').Length;
        // NGUI sizes the label by printing the text with its font, wrapped to the label's width.
        // This stub counts line breaks only, so a long line that NGUI would wrap adds no height.
        // Also unlike NGUI, ShrinkContent, ClampContent and ResizeFreely change no size here.
        height = lines * (mFontSize + mSpacingY);
    }
}
