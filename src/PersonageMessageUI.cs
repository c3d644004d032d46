/*
 * Fills one ranking-list row: rank number, colour and medal, name, avatar, win count, ranking-type
 * icon and, for type 3, a grade icon. The row's labels also act as its data. The ID and Handle
 * labels are parsed back when the avatar or add button is clicked, so updateUI and SetPhoto must
 * fill them before those clicks. Clicking another player either requests their info from the
 * server or stores their ID, handle and name in User and opens SeePersonalWnd. Clicking one's own
 * row only shows a message.
 */
using UnityEngine;
using System;
using LitJson; 


public class PersonageMessageUI : MonoBehaviour {
    
    public bool istrue=false;

    public UISprite mTypeSprite;
    public GameObject mBtnPersonageMessage;
    public GameObject mMedal;
    public UITexture mHeadPortrait;
    public GameObject mNameLabel;
    public GameObject mBtnAdd;
    public GameObject mNumberLabel;
    public GameObject mRankingLable;
    public GameObject mPersonageMessageUI;
    /// <summary>
    /// 本地化图标信息  记录评分等级（英雄、猎人）
    /// </summary>
    public string mIntegralRank;
    /// <summary>
    /// 本地化图标信息
    /// </summary>
    public UISprite mIntegralShow;
    /// <summary>
    /// 查看用户的ID
    /// </summary>
    public UILabel PlayID;

    public int headerLentch;
    public Byte[] headerArrays;
    public string personageName;
    public UILabel mHandle;
    string url = string.Empty;

    void Awake() 
    {
        // Every child reference is resolved by name here, so the prefab must contain children
        // named ID, BtnAdd, TypeSprite, RankingLabel, Medal, HeadPortrait, NameLabel, NumberLabel
        // and Handle.
        url = Player.Ip;
        PlayID = transform.FindChild("ID").GetComponent<UILabel>();
        mBtnAdd = transform.FindChild("BtnAdd").gameObject;
        mTypeSprite = transform.FindChild("TypeSprite").GetComponent< UISprite>();
        mRankingLable = transform.FindChild("RankingLabel").gameObject;
        mMedal = transform.FindChild("Medal").gameObject;
        mHeadPortrait = transform.FindChild("HeadPortrait").GetComponent<UITexture>();
        mNameLabel = transform.FindChild("NameLabel").gameObject;
        mNumberLabel = transform.FindChild("NumberLabel").gameObject;
        mHandle = transform.FindChild("Handle").GetComponent<UILabel>();
        BtnInit();
    }

    void BtnInit()
    {
        UIEventListener.Get(mBtnAdd).onClick = BtnAddClick;
        UIEventListener.Get(mHeadPortrait.gameObject).onClick =OpenSeeUIClick;
    }
    void OpenSeeUIClick(GameObject go)
    {
        // Reads the role ID from the sibling "ID" label that SetPhoto filled; the text must be a
        // number or long.Parse throws. Clicking one's own ID only shows a message. Any other ID
        // sends a GetPlayerInfoByIdCTOS packet to Player.Ip through LinkWriteOnlyPacket.
        long selectRoleId = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);
        if (selectRoleId == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
        }
        else
        {
            GetPlayerInfoByIdCTOS seeRolesInfoCTOS = new GetPlayerInfoByIdCTOS(selectRoleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip,seeRolesInfoCTOS.getWriteData());
        }
    }

    void BtnAddClick(GameObject  go)
    {
        // The selection is written to the static User fields before the ranking window is hidden
        // and SeePersonalWnd opens. The Handle text holds HeaderId from updateUI, so it must fit
        // in an sbyte or sbyte.Parse throws.
        AbsBehaviour<PublicMethod>.Instance.type_active = 2;
        User.Select_reiend_id = long.Parse(PlayID.text);
        User.Handle = sbyte.Parse(mHandle.text);
        User.Friend_name = mNameLabel.GetComponent<UILabel>().text;
        Log4NetUitl.unityLog(User.Select_reiend_id + "选择ID");
        if (User.Select_reiend_id != Player.RoleID)
        {
            Window<RankingListWnd>.Instance.Hide();

            // SeePersonalWnd is opened only if it doesn't exist yet; an existing instance is left
            // as it is.
            if (!Window<SeePersonalWnd>.Exist)
            {
                Window<SeePersonalWnd>.Instance.Open();
            }
        }
        else 
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.Style.OK);
        }
    }
        public void updateUI(int rank, RankingData_Struct rankingData, Byte clickType)
        {
            // Ranks 1 to 3 share an orange label colour and each gets its own medal sprite. Every
            // other rank, including 0 or a negative one, gets blue and the common sprite. For
            // example, rank 2 shows "2" in orange with medal "xianhua_04".
            if (rank == 1)
            {
                mRankingLable.GetComponent<UILabel>().text = rank.ToString();
                mRankingLable.GetComponent<UILabel>().color = new Color(1 * 0.7215686f, 1 * 0.3294118f, 1 *  0.03921569f, 1);
                mMedal.GetComponent<UISprite>().spriteName = "xianhua_03";
            }
            else if (rank == 2)
            {
                mRankingLable.GetComponent<UILabel>().text = rank.ToString();
                mRankingLable.GetComponent<UILabel>().color = new Color(1 * 0.7215686f, 1 * 0.3294118f, 1 * 0.03921569f, 1);
                mMedal.GetComponent<UISprite>().spriteName = "xianhua_04";
            }
            else if (rank == 3)
            {
                mRankingLable.GetComponent<UILabel>().text = rank.ToString();
                mRankingLable.GetComponent<UILabel>().color = new Color(1 * 0.7215686f, 1 * 0.3294118f, 1 * 0.03921569f, 1);
                mMedal.GetComponent<UISprite>().spriteName = "xianhua_05";
            }
            else
            {
                mRankingLable.GetComponent<UILabel>().text = rank.ToString();
                mRankingLable.GetComponent<UILabel>().color = new Color(1 * 0.0627451f, 1 * 0.3254902f, 1 * 0.6627451f, 1);
                mMedal.GetComponent<UISprite>().spriteName = "paihangbang_01";
            }
            mNameLabel.GetComponent<UILabel>().text = rankingData.Name;
            // HeaderId is stored as text in the Handle label, and RankPhoto and BtnAddClick parse
            // it back as an sbyte.
            mHandle.text = rankingData.HeaderId.ToString();
            // clickType picks the type icon: 1, 3, 4 and 5 are mapped, for example 4 gives
            // "lianSheng". Any other value leaves the sprite the row already had.
            switch (clickType)
            {
                case 1:
                    mTypeSprite.spriteName = "Icon_01";
                    break;
                case 3:
                    mTypeSprite.spriteName = "paihangbang_02";
                    break;
                case 4:
                    mTypeSprite.spriteName = "lianSheng";
                    break;
                case 5:
                    mTypeSprite.spriteName = "lianJi";
                    break;
            }
            
        }
    public void SetPhoto(RankingData_Struct rankingData)
    {
        // HeaderId 1 selects one built-in avatar and any other value selects the other. The method
        // also fills the win count and the ID label that the click handlers parse.
        if (rankingData.HeaderId == 1)
        {
            Texture2D texture = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mHeadPortrait.mainTexture = texture;
        }
        else 
        {
            Texture2D texture = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mHeadPortrait.mainTexture = texture;
        }
        mNumberLabel.GetComponent<UILabel>().text = rankingData.Role_victoryCount.ToString();
        PlayID.text = rankingData.RoleId.ToString();
    }

    /// <summary>
    /// 排行榜界面显示等级
    /// </summary>
    /// <param name="ClickType"></param>
    /// <param name="rankingData"></param>
    /// <returns></returns>
    public string SetIntegral(int ClickType, RankingData_Struct rankingData)
    {
        // Only type 3 shows the grade icon and returns whatever mIntegralRank currently holds;
        // nothing here assigns it. Any other type returns null and leaves the icon as it is.
        if (ClickType == 3)
        {
            
            //积分（评分等级）
            mIntegralShow = transform.Find("IntegralShow").gameObject.GetComponent<UISprite>();
            mIntegralShow.gameObject.SetActive(true);
                getIntegral(mIntegralShow, rankingData);
        }
        else
        {
            return null;
        }
        return mIntegralRank;
    }
    /// <summary>
    /// 更新排行榜人员称谓图标
    /// </summary>
    /// <param name="mintegralShow"></param>
    /// <param name="rankingData"></param>
    private void getIntegral(UISprite mintegralShow, RankingData_Struct rankingData)
    {
        // The grade is looked up from the victory count. IDs 10 to 13 map in reverse order to
        // localized image indices 12 down to 9, applied to the current sprite name; for example,
        // ID 13 calls GetLocalizationIMG(9, ...). Any other grade uses that grade's Material as
        // the sprite name.
        switch (GradeManager.Instance.getRank(rankingData.Role_victoryCount).ID)
        {
            case 10:
                mintegralShow.spriteName = LocalizationUtil.GetLocalizationIMG(12, mintegralShow.spriteName);
                break;
            case 11:
                 mintegralShow.spriteName = LocalizationUtil.GetLocalizationIMG(11, mintegralShow.spriteName);
                break;
            case 12:
                mintegralShow.spriteName = LocalizationUtil.GetLocalizationIMG(10, mintegralShow.spriteName);
                break;
            case 13:
                mintegralShow.spriteName = LocalizationUtil.GetLocalizationIMG(9, mintegralShow.spriteName);
                break;
            default:
                mIntegralShow.spriteName = GradeManager.Instance.getRank(rankingData.Role_victoryCount).Material;
                break;
        }
    }

    //显示
    public void RankPhoto()
    {
        // headerArrays must be set before this call. A non-empty array is decoded by LoadImage,
        // which resizes the 120x128 texture to the image's own size. An empty array falls back to
        // the built-in avatar, chosen from the Handle label the same way SetPhoto chooses it.
        if (headerArrays.Length != 0)
        {
            Texture2D temp = new Texture2D(120, 128, TextureFormat.ARGB32, false);
            temp.LoadImage(headerArrays);
            mHeadPortrait.mainTexture = temp;
        }
        else
        {
            if (sbyte.Parse(mHandle.text) == 1)
            {
                Texture2D texture = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                mHeadPortrait.mainTexture = texture;
            }
            else 
            {
                Texture2D texture = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                mHeadPortrait.mainTexture = texture;
            }
        }
    }    
}
