/*
 * Drives one uploaded-map tile, whose GameObject name is the upload id that its handlers parse
 * with int.Parse. Init loads image bytes as the tile texture, and clicking the tile toggles the
 * UploadMapyes mark. Btn opens MapPrefab for that id, and SetBtn passes the id to
 * UploadRecordWnd.SetMoney. RefreshData and DongJie update the flower and DJBg states from data
 * given by the caller.
 */
using System.Collections.Generic;
using UnityEngine;

public class UploadMapUIWnd : MonoBehaviour
{
    GameObject SetBtn;//设置鲜花按钮
    UILabel SetLabel;//设置鲜花按钮
    UILabel FlowerCountLabel;//设置鲜花

    GameObject FlowerSprite;
    GameObject UploadMapyes;

    UploadFlower_Struct FlowerBean;

    GameObject Btn;//详细按钮
    GameObject DJBg;//冻结背景
    public bool YesOrNo;//如果是true，表示点击，false表示不点击  

    private void Awake()
    {
        SetBtn = transform.FindChild("SetBtn").gameObject;
        SetLabel = transform.FindChild("SetBtn/SetLabel").GetComponent<UILabel>();

        FlowerCountLabel = transform.FindChild("FlowerSprite/FlowerCountLabel").GetComponent<UILabel>();
        FlowerSprite = transform.FindChild("FlowerSprite").gameObject;
        UploadMapyes = transform.FindChild("UploadMapyes").gameObject;

        Btn = transform.FindChild("Btn").gameObject;

        DJBg = transform.FindChild("DJBg").gameObject;

        UIEventListener.Get(this.gameObject).onClick = OnClickYesOrNo;
        UIEventListener.Get(Btn).onClick = BtnClick;
        UIEventListener.Get(SetBtn).onClick = SetEvent;
    }
    /// <summary>
    /// A thrown exception gives false; LoadImage resizes the texture to the image, so 400x340 is
    /// only its starting size.
    /// </summary>
    public bool Init(byte[] bt)
    {
        try
        {
            Texture2D texture = new Texture2D(400, 340, TextureFormat.ARGB32, false);
            texture.LoadImage(bt);

            this.gameObject.GetComponent<UITexture>().mainTexture = texture;
            return true;
        }
        catch (System.Exception)
        {
            return false;
        }

    }
    /// <summary>
    /// Brings the mark in line with YesOrNo after it is set from outside.
    /// </summary>
    public void RInit()
    {
        UploadMapyes.SetActive(YesOrNo);
    }

    void BtnClick(GameObject go)
    {
        // Btn is a direct child of the tile, so its parent's name is the upload id.
        int id = int.Parse(go.transform.parent.name.ToString());
        Player.Mapid = id;
        Window<MapPrefab>.Instance.Open();

        Log4NetUitl.unityLog("当前地图的ID" + id);
    }
    private void OnClickYesOrNo(GameObject go)
    {
        YesOrNo = !YesOrNo;
        this.transform.FindChild("UploadMapyes").gameObject.SetActive(YesOrNo);
    }
    //设置鲜花事件
    void SetEvent(GameObject go)
    {
        if (Window<UploadRecordWnd>.Exist)
        {
            Window<UploadRecordWnd>.Instance.SetMoney(int.Parse(gameObject.name));
        }
    }

    /// <summary>
    /// Returns false and changes nothing when the struct's UploadId is not this tile's. SetBtn
    /// shows when flowers are set or isMeet is false; for example, FlowerNum 0 with isMeet true
    /// hides it.
    /// </summary>
    public bool RefreshData(UploadFlower_Struct flowerBean, bool isMeet)
    {
        if (int.Parse(this.gameObject.name) != flowerBean.UploadId)
        {
            return false;
        }
        FlowerBean = flowerBean;
        SetBtn.SetActive(flowerBean.FlowerNum > 0 || !isMeet);
        FlowerSprite.SetActive(flowerBean.FlowerNum > 0);

        SetLabel.text = FlowerBean.FlowerNum > 0 ? "取消" : "设置";
        FlowerCountLabel.text = FlowerBean.FlowerNum > 0 ? FlowerBean.FlowerNum.ToString() : string.Empty;
        return true;
    }

    //冻结
    public bool DongJie(List<UploadFlower_Struct> list)
    {
        int num = int.Parse(this.gameObject.name);
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].UploadId == num)
            {
                UISprite uis = DJBg.GetComponent<UISprite>();
                uis.spriteName = LocalizationUtil.GetLocalizationIMG(30, uis.spriteName);
                DJBg.SetActive(true);
                SetBtn.SetActive(false);
                FlowerSprite.SetActive(false);
                return true;
            }
        }
        return false;
    }
}
