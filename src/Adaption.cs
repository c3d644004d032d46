/*
 * Stretches or squeezes the "Camera/Anchor" group horizontally once at Start, so that the design
 * aspect ratio set on the UIRoot fits the device screen.
 */
using UnityEngine;

public class Adaption : MonoBehaviour
{
    public UIRoot root;//传入设备根节点
    //变换组节点
    private Transform Anchor;
	// Use this for initialization
	void Start ()
	{
	    if (root == null)
	    {
	        root =FindObjectOfType<UIRoot>();
	    }
        if (root == null)
        {
            return;
        }
        float baseHight = root.manualHeight;//设计高
        float baseWidth = root.manualWidth;//设计宽
        float deviceHight = Screen.height;//设备高
        float deviceWidth = Screen.width;//设备宽
        Anchor =root.transform.FindChild("Camera/Anchor");//获得固定相机组物体
        //缩放比=设计分辨率高宽比/设备分辨率高宽比
        float baseRatio = baseHight / baseWidth;
        float deviceRatio = deviceHight / deviceWidth;
        // Example: a 1280x720 design on a 2340x1080 screen gives 0.5625 / 0.4615 ≈ 1.22, which
        // widens the anchor's x scale.
        float ratio=baseRatio/deviceRatio;
        Anchor.localScale = new Vector3(ratio, 1f, 1f);
	}
}
