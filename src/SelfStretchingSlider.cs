/*
 * On Awake, when a slider is assigned, widens the background's x scale by half the UI scale
 * change, e.g. factor 1.2 turns 1.0 into 1.1; the foreground field is never changed.
 */
using UnityEngine;

/// <summary>
/// 编辑器form修改不了，只能当在Awake图像适配
/// </summary>
public class SelfStretchingSlider : MonoBehaviour {
    public UISlider mSlider;
    public Transform mBackground;
    public Transform mForeground;
    void Awake()
    {
        if (mSlider != null)
        {
            mBackground.localScale = new Vector3(mBackground.localScale.x + mBackground.localScale.x * (UIHelper.UIModify - 1) / 2,
                mBackground.localScale.y, mBackground.localScale.z);
        }
    }
}
