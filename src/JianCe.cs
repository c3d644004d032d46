/*
 * Acts as a trigger script. While a collider stays in its trigger and UploadWnd.istype is set, it
 * hides itself and two UploadWnd input sprites, clears istype, and removes its UploadOnTrigger
 * component. It then has UploadWnd reset and update its point count.
 */
using UnityEngine;

public class JianCe : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }
    void OnTriggerEnter(Collider collider)//碰到物件
    {
    }
    void OnTriggerExit(Collider collider)
    {
    }
    void OnTriggerStay(Collider collider)
    {
        Log4NetUitl.unityLog("接触持续中eeeeeee" + Window<UploadWnd>.Instance.istype);
        if (Window<UploadWnd>.Instance.istype)
        {
            Log4NetUitl.unityLog("接触持续中");
            gameObject.SetActive(false);
            Window<UploadWnd>.Instance.SpriteInputdijia.SetActive(false);
            Window<UploadWnd>.Instance.SpriteInputdi.SetActive(false);
            // Clearing istype makes later stay callbacks skip this block until something sets the
            // flag again.
            Window<UploadWnd>.Instance.istype = false;
            Destroy(gameObject.GetComponent<UploadOnTrigger>());




            Window<UploadWnd>.Instance.OnInItPointNum();
            Window<UploadWnd>.Instance.UploadNumber();
        }
    }
}
