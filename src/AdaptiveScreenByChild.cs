/*
 * On Awake, multiplies each direct child's local x position by UIHelper.UIModify, undamped,
 * leaving y and z unchanged.
 */
using UnityEngine;

/// <summary>
/// 游戏缩放比例，是根据 UIScreen 进行适配
/// </summary>
public class AdaptiveScreenByChild : MonoBehaviour {
    void Awake()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            child.localPosition = new Vector3(child.localPosition.x * UIHelper.UIModify,
                child.localPosition.y, child.localPosition.z);
        }
    }
}
