/*
 * Stretches each direct child's local x position on Awake by UIHelper.UIModify, damped to 90%
 * whenever that factor differs from 1 by more than 0.01.
 */
using UnityEngine;

/// <summary>
/// 游戏缩放比例，是根据 UIScreen 进行适配
/// </summary>
public class AdaptiveScreen3DByChild : MonoBehaviour {
    void Awake()
    {
        for (int i = 0; i < transform.GetChildCount(); i++)
        {
            Transform child = transform.GetChild(i);
            float modify = Mathf.Abs(UIHelper.UIModify - 1) > 0.01f ? UIHelper.UIModify * 0.9f : UIHelper.UIModify;
            child.localPosition = new Vector3(child.localPosition.x * modify,
                 child.localPosition.y, child.localPosition.z);
        }
    }
}
