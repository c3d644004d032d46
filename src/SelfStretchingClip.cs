/*
 * On Awake, widens a clipped UIPanel's clip width (z) by the UI scale factor, damped to 85% when
 * that factor differs from 1 by more than 0.01; unclipped panels are untouched.
 */
using UnityEngine;

/// <summary>
/// panel缩放
/// </summary>
public class SelfStretchingClip : MonoBehaviour
{
    void Awake()
    {
        UIPanel mPanel = GetComponent<UIPanel>();
        if (mPanel.clipping != UIDrawCall.Clipping.None)
        {
            Vector4 range = mPanel.clipRange;
            float modify = Mathf.Abs(UIHelper.UIModify - 1) > 0.01f ? UIHelper.UIModify * 0.85f : UIHelper.UIModify;
            range.z *= modify;
            mPanel.clipRange = range;
        }
    }
}
