// Stand-in for the UI toolkit (NGUI): UIPanel (alpha, depth, clipping region and offset), UIDrawCall.Clipping and UIRoot.
using UnityEngine;

public class UIDrawCall
{
    public enum Clipping
    {
        None,
        TextureMask,
        SoftClip,
        ConstrainButDontClip,
    }
}

public class UIPanel : UIRect
{
    public delegate void OnClippingMoved(UIPanel panel);

    // Called when the clipped area moves (a scroll view dragged, reset or sprung).
    public OnClippingMoved onClipMove;

    [SerializeField] protected float mAlpha = 1f;
    [SerializeField] protected int mDepth = 0;
    [SerializeField] protected UIDrawCall.Clipping mClipping = UIDrawCall.Clipping.None;
    [SerializeField] protected Vector4 mClipRange = new Vector4(0f, 0f, 300f, 200f);
    [SerializeField] protected Vector2 mClipOffset = Vector2.zero;

    public override float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    public UIDrawCall.Clipping clipping
    {
        get { return mClipping; }
        set { mClipping = value; }
    }

    // The clip region: x, y its centre and z, w its size, in the panel's space before the offset.
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    // The older name of the clip region, which this project's code uses.
    public Vector4 clipRange
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set
        {
            if (mClipOffset.x != value.x || mClipOffset.y != value.y)
            {
                mClipOffset = value;
                ClipMoved();
            }
        }
    }

    // Redraws the widgets in a real toolkit; nothing is drawn here.
    public void Refresh()
    {
    }

    internal void ClipMoved()
    {
        if (onClipMove != null)
        {
            onClipMove(this);
        }
    }
}

public class UIRoot : MonoBehaviour
{
    public int manualWidth = 1280;
    public int manualHeight = 720;
}
