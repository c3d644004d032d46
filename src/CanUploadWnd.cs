/*
 * Drives one upload slot button. Init must run first: it finds the icon, count and remaining-count
 * labels under this transform and hooks the click. LabelBool then shows either the item icon with
 * ItemNum, when OnclickYesOrNo is set, or a localized remaining-count text built from Shengyu. A
 * click passes OnclickYesOrNo to the player's card manager.
 */
using UnityEngine;

public class CanUploadWnd : MonoBehaviour {
    private GameObject _canUploadBtn;
    public GameObject CanUploadLabel;
    public bool OnclickYesOrNo = false;
    public int Shengyu = 0;
    public int ItemId = 0;
    private GameObject _itemIcon;
    private GameObject _itemLabel;
    private GameObject _haveLabel;
    public int ItemNum = 0;

    public void Init() {
        _itemIcon = transform.FindChild("CanUploadLabel/CanUploadIcon").gameObject;
        _itemLabel = transform.FindChild("CanUploadLabel/CanUploadnumLabel").gameObject;
        _haveLabel = transform.FindChild("HaveLabel").gameObject;
        _canUploadBtn = transform.gameObject;

        CanUploadLabel = transform.FindChild("CanUploadLabel").gameObject;
        UIEventListener.Get(_canUploadBtn).onClick = UpOnclickBtn;

        LabelBool();

    }

    /// <summary>
    /// Set OnclickYesOrNo, ItemId, ItemNum and Shengyu before calling this. The two branches switch
    /// CanUploadLabel and HaveLabel in opposite ways, so exactly one of them is visible.
    /// </summary>
    public void LabelBool() {
        CanUploadLabel.SetActive(OnclickYesOrNo);
        if(OnclickYesOrNo) {
            _itemIcon.GetComponent<UISprite>().spriteName = ItemBaseManager.Instance.GetItem(ItemId).Icon;
            _itemLabel.GetComponent<UILabel>().text = ItemNum.ToString();
            _haveLabel.SetActive(false);
        } else {
            _haveLabel.SetActive(true);

            // The text is the localized prefix, then Shengyu, then the localized suffix; with
            // Shengyu 3 it reads prefix + "3" + suffix.
            string allStr = "还可上传";
            allStr = LocalizationUtil.getKey(allStr);

            string zhang = "张";
            zhang = LocalizationUtil.getKey(zhang);
            _haveLabel.GetComponent<UILabel>().text = allStr + Shengyu + zhang;
        }
    }

    void UpOnclickBtn(GameObject go) {
        Player.getPlayerSelfCardManager().IsUnlocked(OnclickYesOrNo);
    }
    
}
