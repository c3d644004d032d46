/*
 * On Awake, stretches this object's local x scale by UIHelper.UIModify, leaving y and z unchanged.
 */
using UnityEngine;

/// <summary>
/// gameobject缩放
/// </summary>
public class SelfStretching : MonoBehaviour {
	void Awake () {
        transform.localScale = new Vector3(transform.localScale.x * UIHelper.UIModify, 
        transform.localScale.y, transform.localScale.z);
	}
}
