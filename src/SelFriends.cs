/*
 * Binds one friend row. SetData shows a followed player and makes the row's button hand that
 * player's id and name to EmailWnd's selection. SetData1 shows a recommended player and makes the
 * button request that player's profile through OpenSeePanel. SetAut and SetPhoto can later replace
 * the signature line and the default portrait.
 */
using UnityEngine;
public class SelFriends : MonoBehaviour
{
    public UILabel mName;
    public UILabel mautographName;
    public UISprite mSexBtn;
    public GameObject mSeeBtn;
    public UITexture mPhoto;
    public UILabel ID;
    private UILabel mHandle;
    private long id;
    /// <summary>
    /// Looks the controls up by child name; the button field comes from the child named SelBtn.
    /// SetData calls this first.
    /// </summary>
    public void Init()
    {
        mName = transform.FindChild("Name").GetComponent<UILabel>();
        mautographName = transform.FindChild("autographName").GetComponent<UILabel>();

        mSexBtn = transform.FindChild("SexBtn").GetComponent<UISprite>();

        mPhoto = transform.FindChild("Photo").GetComponent<UITexture>();

        mSeeBtn = transform.FindChild("SelBtn").gameObject;
    }


    public void SetData(Follow_Struct friend)
    {
    Init();
    // The id is kept in the object name so mSeeBtnClick can read it back with long.Parse.
    gameObject.name = friend.FollowId.ToString();

    mName.text = friend.FollowName;

		// Sex 1 picks one sprite and portrait pair; any other value picks the other.
		if (friend.Sex == 1)
		{
			mSexBtn.spriteName = "haoyou_10";
            Texture2D header1 = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = header1;
		}
		else
		{
			mSexBtn.spriteName = "haoyou_09";
            Texture2D header1 = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = header1;
        }
        UIEventListener.Get(mSeeBtn).onClick = mSeeBtnClick;
    }

    /// <summary>
    /// Does not call Init, so the name, sprite, photo and button fields must already be set. Header
    /// chooses the pair the way Sex does in SetData.
    /// </summary>
    public void SetData1(RecommendFriend_Struct friend)
    {


        ID = transform.FindChild("IDLabel").GetComponent<UILabel>();
        mHandle = transform.FindChild("Handle").GetComponent<UILabel>();

        mName.text = friend.FriendName;
        ID.text = friend.FriendId.ToString();
        id = friend.FriendId;
        mHandle.text = friend.Header.ToString();


        if (friend.Header == 1)
        {
            mSexBtn.spriteName = "haoyou_10";
            Texture2D header1 = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = header1;
        }
        else
        {
            mSexBtn.spriteName = "haoyou_09";
            Texture2D header1 = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
            mPhoto.mainTexture = header1;
        }

        // Assignment replaces the SetData handler rather than adding to it.
        UIEventListener.Get(mSeeBtn).onClick = mSeeBtnClick2;


    }


    void mSeeBtnClick2(GameObject go)
    {

        OpenSeePanel(id, 14);




    }

    

    public void OpenSeePanel(long roleId, sbyte types)
    {
        // Id 0 sends nothing, and the local player's own id gets a message instead of a request,
        // but SeeOpenType is already written by then.
        if (roleId != 0)
        {
            Global.SeeOpenType = types;
            long SeeId = roleId;
            if (SeeId != Player.RoleID)
            {
                GetPlayerInfoByIdCTOS mGetPlayerInfoByIdCTOS = new GetPlayerInfoByIdCTOS(SeeId);
                LinkWriteOnlyPacket.writePacket(Player.Ip, mGetPlayerInfoByIdCTOS.getWriteData());
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
            }
        }
    }


    void mSeeBtnClick(GameObject go)
    {
        Window<EmailWnd>.Instance.mSelUI.SetActive(false);
        Window<EmailWnd>.Instance.SelPlayerID = long.Parse(gameObject.name);
        string mString = mName.text;
#region 名字显示不能超过四个字符 超出加... 居左 
        // Names longer than four characters keep three and show the second label: a 6-character
        // name shows its first 3, while a 4-character name stays whole and centred.
        if(mString.Length>4)
        {
            Window<EmailWnd>.Instance.mSeleBtnLabel.alignment = NGUIText.Alignment.Left;
            string tempStr = mString.Substring(0, 3);
            Window<EmailWnd>.Instance.mSeleBtnLabel.text = tempStr;
            Window<EmailWnd>.Instance.mSeleBtnLabel2.gameObject.SetActive(true);						   
        }
        else
        {
            Window<EmailWnd>.Instance.mSeleBtnLabel.text = mString ;
            Window<EmailWnd>.Instance.mSeleBtnLabel2.gameObject.SetActive(false);
            Window<EmailWnd>.Instance.mSeleBtnLabel.alignment = NGUIText.Alignment.Center;
        }
#endregion
    }

    public void SetAut(string a)
    {
        // An empty signature falls back to fixed placeholder text.
        if (a != string.Empty)
        {
            mautographName.text = a;
        }
        else
        {
            mautographName.text = "这个人很懒，什么签名也没留下！";
        }

    }
    public void SetPhoto(byte[] Photofriend)
    {
        // An empty array keeps the default portrait from SetData; LoadImage replaces the 200x200
        // size with the decoded image's own.
        if (Photofriend.Length != 0)
        {
           Texture2D texture = new Texture2D(200,200, TextureFormat.RGB24,false);

           texture.LoadImage(Photofriend);

           mPhoto.mainTexture = texture;
          
        }
        

    }
	
}
