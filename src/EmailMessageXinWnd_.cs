/*
 * Two NGUI row components for a mail screen. EmailMessageXinWnd shows one sender row: Init looks
 * up its child widgets and wires the button, and IconDate draws the portrait from bytes or a
 * fallback texture. Its click either sends challenge packets (type 4) or saves the chosen friend
 * in User and swaps windows. EmailMessagesWnd.SetData stores an Email_Struct, re-runs Init, and
 * sets the row up by Type and State. Its click handlers route to EmailWnd or send a
 * follow-verification packet, and ShowNull1/ShowNull2 switch the button to its done state.
 */
using System;
using System.Drawing;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using LitJson;
using log4net;

/// <summary>
/// mEmailtype must be set before Init, because Init ends in BtnClickInit, which reads it to relabel
/// and wire the button.
/// </summary>
public class EmailMessageXinWnd: MonoBehaviour
{
    public UISprite mHeadPortrait;
    public UITexture mHeadPortraitByte;
    public int IconID = new int();
    public byte[] IconByte;
    public UILabel mNameLabel;
    private GameObject mBtnDont;
    public Int64 mEmailId = new Int64();
    public int mEmailtype = new int();
    public GameObject mPEmailMessageUI;
    public UILabel TimeLabel;
    /// <summary>
    /// Copied into User.Handle on click; IconDate also uses it, where value 1 picks one fallback
    /// texture and any other value the other.
    /// </summary>
    public SByte handle = new SByte();
    public UILabel mHandle;
    public UILabel mck;
    public string ck;
    string url = string.Empty;
    /// <summary>
    /// Every widget is found by a fixed path under this transform, so each path must exist in the
    /// prefab or GetComponent fails on the null result.
    /// </summary>
    public void Init()
    {
        url = Player.Ip;
        mHeadPortrait = transform.Find("BtnEmailMessage/HeadPortrait").GetComponent<UISprite>();
        mHeadPortraitByte = transform.Find("BtnEmailMessage/HeadPortraitByte").GetComponent<UITexture>();
        mNameLabel = transform.Find("BtnEmailMessage/JieShaoLabel").GetComponent<UILabel>();
        TimeLabel = transform.Find("BtnEmailMessage/TimeLabel").GetComponent<UILabel>();
        mBtnDont = transform.Find("BtnEmailMessage/BtnDontMessage").gameObject;
        mPEmailMessageUI = transform.Find("BtnEmailMessage").gameObject;
        mHandle = transform.Find("BtnEmailMessage/Handle").GetComponent<UILabel>();
        mck = transform.Find("BtnEmailMessage/ck").GetComponent<UILabel>();
        // Runs last because it needs mBtnDont, which is found just above.
        BtnClickInit();
    }
    /// <summary>
    /// IconByte must be assigned before this call; an empty array takes the fallback branch instead
    /// of decoding.
    /// </summary>
    public void IconDate()
    {
        if (IconByte.Length>0)
        {

            mHeadPortrait.gameObject.SetActive(false);
            mHeadPortraitByte.gameObject.SetActive(true);
            // The 120x128 RGB24 size is only a starting point, since LoadImage resizes the texture
            // to match the decoded image data.
            Texture2D tex = new Texture2D(120, 128, TextureFormat.RGB24, false);          
            tex.LoadImage(IconByte);
            mHeadPortraitByte.mainTexture = tex;
           
        }
        else
        {
            // In both branches the byte-texture widget is shown and the sprite hidden; here it
            // gets a texture loaded from Resources instead of decoded bytes.
            mHeadPortrait.gameObject.SetActive(false);
            mHeadPortraitByte.gameObject.SetActive(true);
            Log4NetUitl.unityLog("头像为空");
            // Only handle 1 selects the first asset; 0, negatives and every other value fall to
            // the second.
            if (handle == 1)
            {
                Log4NetUitl.unityLog("男");
                Texture2D tex = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                mHeadPortraitByte.mainTexture = tex;
            }
            else
            {
                Log4NetUitl.unityLog("女");
                Texture2D tex =Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                mHeadPortraitByte.mainTexture = tex;
            }




        }
    }
    /// <summary>
    /// Only type 4 rewrites the label, read from a UILabel on the button object itself; other types
    /// keep the prefab text.
    /// </summary>
    void BtnClickInit()
    {
        if (mEmailtype==4)
        {
            mBtnDont.GetComponent<UILabel>().text = "挑战";
        }
        
        // Assigning with = replaces any earlier handler, so calling Init again does not stack
        // click handlers.
        UIEventListener.Get(mBtnDont).onClick = BtnmBtnDontClick;
    }
    /// <summary>
    /// 查看个人信息
    /// </summary>
    /// <param name="go"></param>
    void BtnmBtnDontClick(GameObject go)
    {
        if (mEmailtype ==4)
        {
            ///可挑战

            Player.Currentss = 1;
            // The checkpoint state is reset first, then a bag-goods request is sent, then EnemyId,
            // Attackname and Handle are recorded before the upload request for mEmailId goes out.
            Player.PlayerCheckpointIDArr.Clear();
            GetBagGoodsCTOS getBagGoodsCTOS = new GetBagGoodsCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, getBagGoodsCTOS.getWriteData());

            Player.EnemyId = mEmailId;
            User.Attackname = ck;
            User.Handle = handle;
            GetUploadByRoleIdCTOS helpListCTOS = new GetUploadByRoleIdCTOS(mEmailId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, helpListCTOS.getWriteData());
        }
        else
        {

            // The chosen id, handle and name go into User for the profile window to read.
            User.Select_reiend_id = mEmailId;
            User.Handle = handle;
            User.Friend_name = ck;
            Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID");
            PublicMethod.Instance.type_active = 3;
            // The window swap happens only when SeePersonalWnd is not already present; otherwise
            // the click just updates the User fields.
            if (!Window<SeePersonalWnd>.Exist)
            {
                Window<EmailTwoWnd>.Instance.Hide();
                Window<SeePersonalWnd>.Instance.Open();
            }
        }
       
    }
}
///////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
//////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////////
/// <summary>
/// 邮件消息面板
/// </summary>
public class EmailMessagesWnd : MonoBehaviour {
    public UILabel mTitleLabel;
    public UILabel mTimeLabel;
    public UILabel mSeeLabel;//邮件内容
    public UILabel mSeeLabel2;



    public UILabel mSeeBntLabel;
    public GameObject mSeeBnt;//阅读
    UIGrid mAwardList;//奖品列表
    /// <summary>
    /// Award slots in grid order; SetData indexes them by goods position, so the prefab needs at
    /// least as many slots as a mail has goods.
    /// </summary>
    List<Transform> mAward = new List<Transform>();
    Email_Struct email = new Email_Struct();
    /// <summary>
    /// Sent as the second argument of FollowVerificationCTOS in sendFollow, not the mail's own id.
    /// </summary>
    public long ID =new long();//玩家Id
    public UILabel mStata;
    UISprite mSeeBtnType;//阅读按键的精灵
    UILabel mSelPlayerID;//选择者ID
    GameObject mNoBtn;
    GameObject mYesBtn;
    GameObject mBtnEmailMessage;
    /// <summary>
    /// SetData calls this on every fill, so references are fetched again and both text labels and
    /// the award grid start hidden; each branch then shows only what it needs.
    /// </summary>
    public void Init()
    {
        mBtnEmailMessage = transform.Find("BtnEmailMessage").gameObject;
        mTitleLabel = mBtnEmailMessage.transform.FindChild("TitleLabel").GetComponent<UILabel>();
        mSeeLabel = mBtnEmailMessage.transform.FindChild("SeeLabel").GetComponent<UILabel>();
        mSeeLabel2 = mBtnEmailMessage.transform.FindChild("SeeLabel2").GetComponent<UILabel>();
        mSeeLabel.gameObject.SetActive(false);
        mSeeLabel2.gameObject.SetActive(false);
        mSeeBnt = mBtnEmailMessage.transform.FindChild("SeeBnt").gameObject;
        mSeeBntLabel = mSeeBnt.transform.FindChild("SeeBntLabel").GetComponent<UILabel>();
        mTimeLabel = mBtnEmailMessage.transform.FindChild("TimeLabel").GetComponent<UILabel>();
        mAwardList = mBtnEmailMessage.transform.FindChild("AwardList").GetComponent<UIGrid>();
        mAwardList.gameObject.SetActive(false);
        mAward = mAwardList.GetChildList();
        // A click anywhere on the row opens the message; the type 3 branch clears this again.
        UIEventListener.Get(mBtnEmailMessage).onClick = mSeeBntClick1;

        mStata = mBtnEmailMessage.transform.FindChild("Stata").GetComponent<UILabel>();
        mSeeBtnType = mSeeBnt.transform.FindChild("SeeBtnType").GetComponent<UISprite>();
        mSelPlayerID = mBtnEmailMessage.transform.FindChild("SelPlayerID").GetComponent<UILabel>();
        mNoBtn = mSelPlayerID.transform.FindChild("NoBtn").gameObject;
        mYesBtn = mSelPlayerID.transform.FindChild("YesBtn").gameObject;
    }
    /// <summary>
    /// 数据设置
    /// </summary>
    /// <param name="Email"></param>
    public void SetData(Email_Struct Email,long id)
    {
        email = Email;
        // Init runs after email is stored but before any widget is touched, because the widgets
        // are only resolved inside it.
        Init();
        ID = id;
    
        mTitleLabel.text = Email.EmailTitle;
        // Data is scaled by 1000 before conversion, e.g. 1,500,000,000 becomes 1,500,000,000,000.
        DateTime dateTime = U.ConvertIntDateTime(Convert.ToInt64(Email.Data) * 1000);
        // The pattern puts a space before each hyphen, leaves a trailing space and gives month and
        // day without leading zeros.
        mTimeLabel.text = dateTime.ToString("yyyy -M -d ");

        mStata.text = Email.State.ToString();//调查用的检测邮件状态变化
        // Types 1 and 3 are tested before the goods list, so a mail of either type never shows its
        // goods.
        if (Email.Type == 1)
        {
            mSeeLabel.gameObject.SetActive(true);
            mSeeLabel.text = Email.EmailText;
            // The second label appears once the text reaches 10 characters; a 9-character text
            // shows only the first.
            if (Email.EmailText.Length >= 10)
            {
                mSeeLabel2.gameObject.SetActive(true);
            }
            mSeeBntLabel.text = "阅读";
            // State 0 wires the button; any other state sets no new handler and shows the done
            // sprite.
            if (email .State ==0)
            {
                UIEventListener.Get(mSeeBnt).onClick = mSeeBntClick1;  
            }
            else
            {
                mSeeBtnType.spriteName = "Mail_1";
                // The base sprite name is set first because GetLocalizationIMG derives the
                // language-specific name from it.
                mSeeBtnType.spriteName = LocalizationUtil.GetLocalizationIMG((int)LangType.Type6, mSeeBtnType.spriteName);
                mSeeBtnType.gameObject.SetActive(true);
            }


        }
        else if (Email.Type == 3)
        {
            // A friend request hides the read button, shows the yes/no group and removes the
            // row-wide click set in Init.
            mSeeBnt.SetActive(false);
            mSelPlayerID.gameObject.SetActive(true);

            mSeeLabel.gameObject.SetActive(true);
            mSeeLabel.text = Email.EmailText;            
            UIEventListener.Get(mBtnEmailMessage).onClick = null;
            UIEventListener.Get(mNoBtn).onClick = mNoBtnClick;
            UIEventListener.Get(mYesBtn).onClick = mYesBtnClick;
            
        }
        else if (Email.goodslist_struct_List.Count > 0)
        {
            mAwardList.gameObject.SetActive(true);        
            for (int i = 0; i < Email.goodslist_struct_List.Count; i++)
            {               
                // GetItem must return an item for every Itemid, since Icon and Name are read
                // without a check.
                ItemBase Item = ItemBaseManager.Instance.GetItem(Email.goodslist_struct_List[i].Itemid);
                mAward[i].gameObject.SetActive(true);
                mAward[i].GetComponent<UISprite>().spriteName = Item.Icon;
                mAward[i].FindChild("AwardNameLabel").GetComponent<UILabel>().text = Item.Name;
                // An ItemNum of 5 shows " X 5".
                mAward[i].FindChild("AwardNumLabel").GetComponent<UILabel>().text = " X " + Email.goodslist_struct_List[i].ItemNum;
            }
            mSeeBntLabel.text = "领取";
            if (email.State==0)
            {
                UIEventListener.Get(mSeeBnt).onClick = mSeeBntClick2;  
            }
            else
            {
                mSeeBtnType.spriteName = "Mail_2";
                mSeeBtnType.spriteName = LocalizationUtil.GetLocalizationIMG((int)LangType.Type7, mSeeBtnType.spriteName);
                mSeeBtnType.gameObject.SetActive(true);
            }

        }
        else
        {
            // Mails that match no earlier branch, including type 2 with no goods, get the same
            // text-and-read layout as type 1.
            mSeeLabel.gameObject.SetActive(true);
            mSeeLabel.text = Email.EmailText;
            if (Email.EmailText.Length >= 10)
            {
                mSeeLabel2.gameObject.SetActive(true);
            }
            mSeeBntLabel.text = "阅读";
            if (email.State==0)
            {
                UIEventListener.Get(mSeeBnt).onClick = mSeeBntClick1;  
            }
            else
            {
                mSeeBtnType.spriteName = "Mail_1";
                mSeeBtnType.spriteName = LocalizationUtil.GetLocalizationIMG((int)LangType.Type6, mSeeBtnType.spriteName);
                mSeeBtnType.gameObject.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Claimed state: clears the click and shows the Mail_2/Type7 sprite that SetData uses for
    /// claimed reward mail.
    /// </summary>
    public void ShowNull1()
    {
        UIEventListener.Get(mSeeBnt).onClick = null;
        mSeeBtnType.spriteName = "Mail_2";
        mSeeBtnType.spriteName = LocalizationUtil.GetLocalizationIMG((int)LangType.Type7, mSeeBtnType.spriteName);
        mSeeBtnType.gameObject.SetActive(true);
    }
    /// <summary>
    /// Read state: same steps as above, with the Mail_1/Type6 sprite that SetData uses for read
    /// text mail.
    /// </summary>
    public void ShowNull2()
    {
        UIEventListener.Get(mSeeBnt).onClick = null;
        mSeeBtnType.spriteName = "Mail_1";
        mSeeBtnType.spriteName = LocalizationUtil.GetLocalizationIMG((int)LangType.Type6, mSeeBtnType.spriteName);
        mSeeBtnType.gameObject.SetActive(true);
    }

    void mSeeBntClick1(GameObject go)
    {
        Window<EmailWnd>.Instance.OpenSeeMessage(email);
    }
    /// <summary>
    /// Only the mail id is passed for claiming, while the read handler above passes the whole
    /// struct.
    /// </summary>
    void mSeeBntClick2(GameObject go)
    {
        Window<EmailWnd>.Instance.Email(email.EmailId);
    }
    //好友请求
    void mYesBtnClick(GameObject go)
    {
        // Selid is stored before sendFollow so EmailWnd knows which mail the answer belongs to; 1
        // means accept, and the no button sends 2.
        Window<EmailWnd>.Instance.Selid = email.EmailId;
        sendFollow(1);
    }

    void mNoBtnClick(GameObject go)
    {
      

        Window<EmailWnd>.Instance.Selid = email.EmailId;
        sendFollow(2);
    }
    /// <summary>
    /// The choice is stored in EmailWnd.selBtnType and then sent with ID over Player.Ip.
    /// </summary>
    void sendFollow(sbyte type)
    {
        Window<EmailWnd>.Instance.selBtnType = type;   
        Log4NetUitl.unityLogError("ID"+ID);
        FollowVerificationCTOS followVerificationCTOS = new FollowVerificationCTOS(type, ID);
        LinkWriteOnlyPacket.writePacket(Player.Ip, followVerificationCTOS.getWriteData());
    }




}
