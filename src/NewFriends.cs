/*
 * Drives one row of a friend list. Init finds the row's labels, sex sprite, photo and buttons by
 * child name and wires the view and cancel buttons. Callers then fill the row through the
 * LabelInit overloads, spriteMan and Handle, which also picks the photo. The view button copies
 * the row's shown values into the NewFriendsWnd detail panel, and the cancel button can send an
 * add-follow packet to Player.Ip.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Collections;
using System;

public class NewFriends : AbsBehaviour<NewFriends>
{
    public UILabel mIDLabel, mName, mautographName;

    public UISprite mSexBtn;

    public GameObject mCancelBtn, mAdditional, mSeeBtn;

    public UITexture mPhoto;

    public GameObject mPhotoGameobject;

    public UILabel mHandle;
    /// <summary>
    ///-1 还没发关注命令过来 1 单项关注  2互相关注 
    /// </summary>
    public sbyte type_follow = -1;
    /// <summary>
    /// Each child must exist under go with these exact names, or the GetComponent call on the
    /// missing child throws; SeeBtn sits under Additional, not directly under the row.
    /// </summary>
    public void Init(GameObject go)
    {
        mHandle = go.transform.FindChild("Handle").GetComponent<UILabel>();
        mIDLabel = go.transform.FindChild("IDLabel").GetComponent<UILabel>();
        mName = go.transform.FindChild("Name").GetComponent<UILabel>();
        mautographName = go.transform.FindChild("autographName").GetComponent<UILabel>();
        mSexBtn = go.transform.FindChild("SexBtn").GetComponent<UISprite>();
        mCancelBtn = go.transform.FindChild("CancelBtn").gameObject;
        mAdditional = go.transform.FindChild("Additional").gameObject;
        mSeeBtn = mAdditional.transform.FindChild("SeeBtn").gameObject;
        mPhoto = go.transform.FindChild("Photo").GetComponent<UITexture>();
        mPhotoGameobject = go.transform.FindChild("Photo").gameObject;
        BtnInit(go);
    }
    public void LabelInit(long x) { mIDLabel.text = x.ToString(); }
    public void Handle(sbyte s) { mHandle.text = s.ToString(); Setphoto(s); }
    public void LabelInit(long x, string name){ mName.text = name; }
    public void LabelInit(string name) { mautographName.text = name; }
    public void spriteMan(string name) { mSexBtn.spriteName = name; }

    private void BtnInit(GameObject go) {
        UIEventListener.Get(mCancelBtn).onClick = CancelBtn_Click;
        UIEventListener.Get(mSeeBtn).onClick = SeeBtn_Click;
    }
    /// <summary>
    /// go is SeeBtn, whose parent is Additional, so parent.transform.parent is the row root; the
    /// panel is filled from text the row currently shows.
    /// </summary>
    private void SeeBtn_Click(GameObject go)
    {
        Window<NewFriendsWnd>.Instance.mSeeUI.SetActive(true);
        GameObject parent = go.transform.parent.gameObject;
       
        Window<NewFriendsWnd>.Instance.mName.text = parent.transform.parent.FindChild("Name").GetComponent<UILabel>().text;
        Window<NewFriendsWnd>.Instance.mQianming.text = parent.transform.parent.FindChild("autographName").GetComponent<UILabel>().text;
        Window<NewFriendsWnd>.Instance.mSex.spriteName = parent.transform.parent.FindChild("SexBtn").GetComponent<UISprite>().spriteName;
        Window<NewFriendsWnd>.Instance.mSeeId.text = parent.transform.parent.FindChild("IDLabel").GetComponent<UILabel>().text;
        Window<NewFriendsWnd>.Instance.mHandle.text = parent.transform.parent.FindChild("Handle").GetComponent<UILabel>().text;
        Window<NewFriendsWnd>.Instance.mFollowBtn.GetComponent<UITexture>().mainTexture= parent.transform.parent.FindChild("Photo").GetComponent<UITexture>().mainTexture;//头像
    }
    /// <summary>
    /// go is CancelBtn, a direct child of the row, so its parent holds IDLabel; long.Parse throws
    /// if that text is not a plain number.
    /// </summary>
    private void CancelBtn_Click(GameObject go){
        string mid = "";
        mid = go.transform.parent.FindChild("IDLabel").GetComponent<UILabel>().text;

        Log4NetUitl.unityLog(go.name + "按钮名称" + mid + "添加关注人的ID", null);

        // Spaces, tabs and line breaks are stripped first, so a label split over lines still
        // matches 添加关注; any other text sends nothing.
        if (go.transform.FindChild("Cancellabel").GetComponent<UILabel>().text.Replace(" ", string.Empty).Replace("\n", string.Empty).Replace("\t", string.Empty).Replace("\r", string.Empty) == "添加关注")
        {
            Log4NetUitl.unityLog("添加关注",null);
            AddFollowCTOS addFollowCtos = new AddFollowCTOS(long.Parse(mid));

           
             LinkWriteOnlyPacket.writePacket(Player.Ip,addFollowCtos.getWriteData());
        }

        // Runs whether or not a packet was sent; after this change later clicks fail the check
        // above and send nothing.
        go.transform.FindChild("Cancellabel").GetComponent<UILabel>().text = "互相\n关注";
    }

    public void Setphoto(sbyte s)
    {
        // Only 1 picks window_xinzhu_32; every other value, -1 included, picks window_xinzhu_31.
        if (s == 1)
        {
            Texture2D textPhoto = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = textPhoto;
        }
        else {
            Texture2D textPhoto = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = textPhoto;
        }
    }
    //通用加载页面 加载头像的UI
    IEnumerator LoadImgID(long id)
    {
        // Coroutine: posts the head request for id and waits; on error it shows a message and
        // closes the loading window, otherwise it passes the reply bytes to HttpHandler before
        // closing.
        if (!Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Open();
        }
        GetOpenHeadCTOS openhead = new GetOpenHeadCTOS(4, id);
        WWW www = new WWW(Player.Ip, openhead.getWriteData());
        yield return www;

        if (www.error != null)
        {
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
            Window<LoadingWnd>.Instance.ThisClose();
            yield break;
        }

        if (www.isDone)
        {
            HttpHandler.messageReceived(www.bytes);
        }
        Window<LoadingWnd>.Instance.ThisClose() ;
      
    }
    /// <summary>
    /// Sends the signature request, then sets label from whatever User.Autographnew holds at that
    /// moment, or empty text when null; the reply is not awaited.
    /// </summary>
    public void Setautograph(long ID,UILabel label)
    {
        GetOpenAutographCTOS GetOpenAutographCTOS = new GetOpenAutographCTOS(1,ID);
             LinkWriteOnlyPacket.writePacket(Player.Ip, GetOpenAutographCTOS.getWriteData());
        if (User.Autographnew != null) { label.text = User.Autographnew; }
        else {
            label.text = string.Empty;
        }
    }

}
