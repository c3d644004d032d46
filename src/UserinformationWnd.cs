/*
 * Drives the player's own profile window. On open it sends requests for the profile, signature,
 * message board and life photos to Player.Ip, fills labels from the Player state and wires every
 * control to a handler. After each packet is written, its result is read back from Player fields,
 * and the public methods Get_Forum, GetLifeImage, GetAuto, GetMessTexture, http_Head and ReturnSet
 * copy those fields into the UI. The message and photo grids are built page by page from start
 * indices and the iSFPhoto flag, and each item's name holds its list index so click handlers can
 * find its data. Voice recording uses the camera's AudioSource and a one-second timer, which hands
 * the end-of-recording label change back to the main thread through execute.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using Assets.Script.IO.Event;
using System.Timers;
using System.Collections.Generic;

/// <summary>
/// Implements IThreadQueue so the recording timer can pass this instance to ThreadQueueManager and
/// have execute run later on the main thread.
/// </summary>
public class UserinformationWnd : Window<UserinformationWnd>, IThreadQueue
{
    private GameObject mMessageBtn;//留言按钮
    private GameObject mAudioSources;//语言界面
    private GameObject mAchievements;//战绩界面
    private GameObject mMessage;
    private GameObject mWriteTextBtns;
    private GameObject mStopAudioBtn;
    private GameObject mCloseWndBtn;
    private GameObject mVoiceBtns;
    private GameObject mAudioBtn;
    private GameObject mPlayAudioBtn;
    private GameObject mAudioServerBtn;
    private GameObject mCamera;
    private GameObject mBG_01_Mask_audio;
    private GameObject mBG_01_Mask_btn;
    private GameObject mReiendsBtnss;
    private GameObject mBG_01_Mask_Achievements;
    private GameObject mLableList;
    private UILabel mLabel;
    private UIInput mWriteText;
    private GameObject mAvatarBtns;
    private GameObject mUploadBtn;
    private GameObject mMainScript;
    private UIInput mWriteText_Mess;
    private GameObject mMNumberBtn;
    private GameObject mPNumberBtn;
    private GameObject mMessageParent;
    private GameObject mPhotosParent;
    private GameObject messageItem;
    private GameObject PhotoItem;
    private UITexture usertexture;
    private UILabel rolelable;
    private UILabel userlable;
    private UILabel playerlabel;
    private UILabel ID;
    private UILabel Sex;
    private GameObject del;
    /// <summary>
    /// Filename-to-bytes map rebuilt for every upload: Sendlife clears it and adds only the chosen
    /// file, so each upload packet carries one photo.
    /// </summary>
    private Dictionary<string, byte[]> life_picture = new Dictionary<string, byte[]>();
    /// <summary>
    /// Copy of Player.ContentList in the same order; view_current_mess slices pages from it, and
    /// keeping that order is what lets item names match ContentList indices.
    /// </summary>
    private List<Forum_Struct> view_mess = new List<Forum_Struct>();
    /// <summary>
    /// Photo bytes in Player.LifesMap enumeration order, refilled by GetLifeImage and paged by
    /// view_current_picture; it runs parallel to picture_list and picture_name.
    /// </summary>
    private List<byte[]> view_life = new List<byte[]>();
    public override string PrefabName
    {
        get { return "UserinformationWnd"; }
    }
    /// <summary>
    /// url must be set before GetPlayerInfo sends to it, and Init must run before BtnClickInit and
    /// showmClubLabel because both use controls that Init looks up.
    /// </summary>
    protected override bool OnOpen()//网络信息
    {
        url = Player.Ip;
        GetPlayerInfo();//获取个人信息
        Init();
        BtnClickInit();
        showmClubLabel();
        return base.OnOpen();
    }
    private void showmClubLabel()
    {
        Debug.Log("Player.ClubId: " + Player.ClubId);
        Debug.Log("社团名称: " + Player.ClubName);
        // A ClubId of 0 means no club, so the label is cleared instead of showing the prefix with
        // an empty name.
        if (Player.ClubId != 0)
        {
            String key = "社团：";
            // The prefix goes through LocalizationUtil so the club caption follows the current
            // language.
            key = LocalizationUtil.getKey(key);
            mClubLabel.text = key + Player.ClubName;
        }
        else
        {
            mClubLabel.text = string.Empty;
        }
    }
    private void Init()
    {
        _kong = Control("_kong");
        mLikeBtns = Control("LikeBtns").GetComponentInChildren<UILabel>();
        mLikeBtns_Click = Control("LikeBtns");
        // A pending flower notice makes the like button pulse through its TweenColor; openFlowers
        // turns it off again.
        if (Player.IsXianHua)
        {
            mLikeBtns_Click.GetComponent<TweenColor>().enabled = true;
        }
        mFriendsBtns = Control("ReiendsBtns").GetComponentInChildren<UILabel>();//好友个数显示
        mName = Control("NameLabel").GetComponent<UILabel>();
        mName.text = Player.Name;
        mSex = Control("SexSprite").GetComponent<UISprite>();
        // Sex 1 selects the haoyou_10 sprite; every other value gets haoyou_09.
        if (Player.Sex == 1)
        {
            mSex.spriteName = "haoyou_10";
        }
        else
        {
            mSex.spriteName = "haoyou_09"; ;
        }
        mMNumberBtn = Control("mMNumberBtn");
        mPNumberBtn = Control("mPNumberBtn");
        mMessageParent = Control("MesssageGrid");
        mPhotosParent = Control("PhotoGrid");
        mMessageUI = Control("MessageUI");
        mMessageUIItem = Control("MessageUIItem");
        mPhotoUI = Control("PhotoUI");
        Game_NumLabel = Control("Game_NumLabel").GetComponent<UILabel>();
        Prop_NumLabel = Control("Prop_NumLabel").GetComponent<UILabel>();
        mRank_Num = Control("Rank_Num").GetComponent<UILabel>();
        mCheckpoint_Num = Control("Checkpoint_Num").GetComponent<UILabel>();
        #region  个人主页的时候修改间距
        // localizationType 2 tightens letter spacing on the checkpoint number here and on the
        // no-item category label below.
        if (Global.localizationType == 2)//印尼
        {
            mCheckpoint_Num.spacingX = 1;
        }
        #endregion

        mVictories = Control("VictoriesLabel").GetComponent<UILabel>();
        mIntegration = Control("integrationLabel").GetComponent<UILabel>();
        mLadderCategory = Control("LadderCount").GetComponent<UILabel>();
        mLadderPercentage = Control("LadderPercentage").GetComponent<UILabel>();
        mRedCategory = Control("RedCount").GetComponent<UILabel>();
        mRedPercentage = Control("RedPercentage").GetComponent<UILabel>();
        mAmuseCategory = Control("AmuseCount").GetComponent<UILabel>();
        mAmusePercentage = Control("AmusePercentage").GetComponent<UILabel>();
        mHeartCategory = Control("HeartCount").GetComponent<UILabel>();
        mHeartPercentage = Control("HeartPercentage").GetComponent<UILabel>();
        mFourCategory = Control("FourCount").GetComponent<UILabel>();
        mFourPercentage = Control("FourPercentage").GetComponent<UILabel>();
        mNoItemCategory = Control("NoItemCount").GetComponent<UILabel>();
        mNoItemCategorys = Control("NoItemCategory").GetComponent<UILabel>();
        if (Global.localizationType == 2)//印尼
        {
            mNoItemCategorys.spacingX = 0;
        }
        mNoItemPercentage = Control("NoItemPercentage").GetComponent<UILabel>();
        mPoint = Control("PointLabel").GetComponent<UILabel>();
        mChallenges = Control("ChallengesLabel").GetComponent<UILabel>();
        mOpenAttention = Control("OpenAttention");
        mAttentionSetUI = Control("AttentionSetUI");
        mAttentionSetBtn = Control("AttentionSetBtn");
        mCloseAttentionBtn = Control("CloseAttentionBtn");
        mAttentionSetList = Control("AttentionSetList").GetComponent<UIGrid>();
        // The grid's child order fixes the index each follow-type button receives in setNull.
        mAttentionBtns = mAttentionSetList.GetChildList();
        // setNull needs mAttentionBtns and the three attention controls above, so it must follow
        // their lookups.
        setNull();
        mMainScript = GameObject.Find("MainScript");
        mMessageBtn = Control("MessageBtn");
        mMessage = Control("Message");
        mAchievements = Control("Achievements");
        mAudioSources = Control("AudioSources");
        mWriteTextBtns = Control("WriteTextBtns");
        mCloseWndBtn = Control("CloseWndBtn");
        mVoiceBtns = Control("VoiceBtns");
        mBG_01_Mask_audio = Control("BG_01_Mask_audio");
        mAudioBtn = Control("AudioBtn");
        mPlayAudioBtn = Control("PlayAudioBtn");
        mStopAudioBtn = Control("StopAudioBtn");
        mCamera = GameObject.Find("Camera");
        maudioLabel = Control("audioLabel").GetComponent<UILabel>();
        mReiendsBtnss = Control("ReiendsBtnss");
        mLableList = Control("LableList");
        // The signature label under LableList starts from the cached Player.Autograph; GetAuto
        // refreshes it after the Http_Auto request.
        mLabel = mLableList.transform.FindChild("Label").gameObject.GetComponent<UILabel>();
        mWriteText = Control("WriteText").GetComponent<UIInput>();
        mWriteText_Mess = Control("WriteText_Mess").GetComponent<UIInput>();
        mLabel.text = Player.Autograph;
        mUploadBtn = Control("UploadBtn");
        mAudioServerBtn = Control("AudioServerBtn");
        mBG_01_Mask_Achievements = Control("BG_01_Mask_Achievements");

        mMessagePanel = Control("MessagePanel");
        mMesssageGrid = Control("MesssageGrid");
        mWrite_Mess = Control("Write_Mess");
        mBG_01_Mask_Write_Mess = Control("BG_01_Mask_Write_Mess");
        mUploadBtn_Mess = Control("UploadBtn_Mess");
        mClose_this_Btnss = Control("Close_this_Btnss");
        // Hidden at first; BtnClickInit passes it to PublicMethod.Delay with a one-second
        // argument.
        mClose_this_Btnss.SetActive(false);
        mPictureBtn = Control("PictureBtn");
        mPcture_Mess = Control("Pcture_Mess");
        mBG_01_Mask_Picture = Control("BG_01_Mask_Picture");
        mPicturePanel = Control("PicturePanel");
        mDel_picture = Control("Del_picture");
        mUp_picture = Control("Up_picture");
        mDown_picture = Control("Down_picture");
        mServer_picture = Control("Server_picture");
        mClubLabel = Control("ClubLabel").GetComponent<UILabel>();
        mAvatarBtns = Control("AvatarBtns");
        // All recording and playback go through this AudioSource on the Camera object, so mCamera
        // must be found before this line.
        userAudio = mCamera.GetComponent<AudioSource>();
        UIEventListener.Get(mLikeBtns_Click).onClick = openFlowers;
        // A count of zero is only logged; the voice buttons stay wired either way.
        deviceCount = Microphone.devices.Length;
        if (deviceCount == 0)
        {
            Log4NetUitl.unityLog("no microphone found");
        }
        mLikeBtns.text = Player.FabulousCount.ToString();
        mFriendsBtns.text = Player.Dek.ToString();
        // Hides the write, signature, voice, stats and big-photo panels so the window opens on its
        // main view.
        Refish();
        // The signature and board requests are delayed half a second through DelayDo, each under
        // its own key name.
        DelayDo.DelayDoWithTime("Http_Auto", Http_Auto, 0.5f);//获取签名
        // The avatar coroutine runs on the PublicMethod instance, not on this window.
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadImgID());
        DelayDo.DelayDoWithTime("http_getForum", http_getForum, 0.5f);//留言板帖子
        // iSFPhoto must be true before GetImage so that the photo reply can build the first page
        // through GetPhoto(1).
        iSFPhoto = true;
        GetImage();//获取生活照
    }
    private void openFlowers(GameObject go)
    {
        // The highlight is cleared only while the flag is set; later clicks just open the flower
        // window.
        if (Player.IsXianHua)
        {
            mLikeBtns_Click.GetComponent<TweenColor>().enabled = false;
            mLikeBtns_Click.GetComponent<UISprite>().color = Color.white;
            Player.IsXianHua = false;
        }
        // SeeOpenType 1 is set before FlowerWnd opens; OpenSeeUIClick sets 3 for its own path.
        Global.SeeOpenType = 1;
        // The Exist check keeps a second flower window from being opened.
        if (!Window<FlowerWnd>.Exist)
        {
            Window<FlowerWnd>.Instance.Open();
        }
    }
    #region 查看地方的信息
    private void GetPlayerInfo()
    {
        GetPlayerInfoCTOS play = new GetPlayerInfoCTOS();
        LinkWriteOnlyPacket.writePacket(url, play.getWriteData());
    }
    private void Refish()
    {
        // Each overlay panel is deactivated; none of them is destroyed, so reopening them keeps
        // their contents.
        mWrite_Mess.SetActive(false);
        mMessage.SetActive(false);
        mAudioSources.SetActive(false);
        mAchievements.SetActive(false);
        mPcture_Mess.SetActive(false);
    }
    void setUp(string name, GameObject label1, GameObject label2)
    {
        // Shows label1 for names longer than four characters and label2 otherwise, leaving exactly
        // one active. Example: a five-letter name shows label1, a three-letter name shows label2.
        if (name.Length > 4)
        {
            label1.SetActive(true);
            label2.SetActive(false);

        }
        else
        {
            label2.SetActive(true);
            label1.SetActive(false);

        }
    }
    #endregion
    #region 留言功能
    private void http_getForum()
    {
        // The local copy is emptied before the request; Get_Forum fills it again from
        // Player.ContentList.
        view_mess.Clear();
        GetForumDataCTOS x = new GetForumDataCTOS(Player.RoleID);
        LinkWriteOnlyPacket.writePacket(Player.Ip, x.getWriteData());
    }
    public void Get_Forum()
    {
        // Runs once board data is in Player: copies ContentList into view_mess, stores the total
        // in MaxMessages and builds the first page of five. When FunumSize is zero or below, it
        // stops after clearing and leaves the grid and MaxMessages as they were.
        view_mess.Clear();
        if (Player.FunumSize <= 0)
        {
            Log4NetUitl.unityLog("没有留言信息");
            return;
        }
        else
        {
            foreach (Forum_Struct forum in Player.ContentList)
            {
                view_mess.Add(forum);
            }
            // MaxMessages bounds every page loop in GetMessage, so it must be set before
            // GetMessage(1).
            MaxMessages = Player.ContentList.Count;

            GetMessage(1);
        }

    }
    private int messageStart = 0, messageEnd = 0, photoStart = 0, photoEnd = 0;
    public int MaxMessages = 0;
    public int MAxPhotos = 0;
    private List<Forum_Struct> view_current_mess(int x, int y)
    {
        Log4NetUitl.unityLog("viewLife" + view_mess.Count);
        List<Forum_Struct> array = new List<Forum_Struct>();
        // Returns the entries from x up to but not including y, stopping early at the end of
        // view_mess, or null when view_mess is empty. Example: with 7 messages, (5, 10) gives
        // indices 5 and 6.
        if (view_mess.Count <= 0)
        {
            return null;
        }
        for (int i = x; i < y; i++)
        {
            if (i < view_mess.Count)
            {
                array.Add(view_mess[i]);
            }
            else
            {
                break;
            }
        }
        Log4NetUitl.unityLog("test" + array.Count + array);
        return array;
    }
    private void http_Audio()
    {
        // Sends the voice request; the check that follows only logs when Player.Voice_audio is
        // still null at that point.
        GetVoiceDataCTOS x = new GetVoiceDataCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, x.getWriteData());
        if (Player.Voice_audio == null)
        {
            Log4NetUitl.unityLog("没有语音");
            return;
        }
    }
    void PlayRecords(byte[] audio_byte)
    {
        float[] floats = ToFloatArray(audio_byte);
        AudioClip ccc = AudioClip.Create("testSound", floats.Length, 1, 10000, false, false);
        //设置数据
        ccc.SetData(floats, 0);
        //播放
        userAudio.clip = ccc;
        if (userAudio.clip == null)
        {
            return;
        }
        userAudio.mute = false;
        userAudio.loop = false;
        userAudio.Play();
    }
    float[] ToFloatArray(byte[] array)
    {
        // Reads each pair of bytes as a signed 16-bit sample in the platform's byte order and
        // divides by 32768 to get a value from −1 up to just under 1. An odd trailing byte is
        // dropped because Length / 2 truncates. Example on a little-endian device: bytes 0x00,
        // 0x40 give 16384, which becomes 0.5.
        float[] floats = new float[array.Length / 2];
        for (int i = 0; i < floats.Length; i++)
        {
            floats[i] = (float)BitConverter.ToInt16(array, i * 2) / 32768.0f;
        }
        return floats;
    }
    public byte[] ToByteArray(float[] floatArray)
    {
        // Each float becomes its four BitConverter bytes, in order, so n floats give 4n bytes;
        // three floats give 12.
        int len = floatArray.Length * 4;
        byte[] byteArray = new byte[len];
        int pos = 0;
        foreach (float f in floatArray)
        {
            byte[] data = BitConverter.GetBytes(f);
            Array.Copy(data, 0, byteArray, pos, 4);
            pos += 4;
        }
        return byteArray;
    }
    public void http_Head()
    {
        // Player.VoiceArrays holds the avatar bytes (SendTexture stores them there). Null leaves
        // the avatar unchanged, an empty array picks the built-in default from Player.Header (1
        // gives window_xinzhu_32, any other value window_xinzhu_31), and any other array is
        // decoded as an image.
        if (Player.VoiceArrays != null)
        {
            if (Player.VoiceArrays.Length==0)
            {
                if (Player.Header==1)//男性
                {
                    Texture2D tex = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                    mAvatarBtns.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = tex;
                }
                else
                {
                    Texture2D tex = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                    mAvatarBtns.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = tex;
                }
            }
            else
            {
                // LoadImage replaces the 400x400 size with the decoded image's own size, so these
                // dimensions only shape the placeholder.
                Texture2D tex = new Texture2D(400, 400, TextureFormat.RGB24, false);//创建纹理
                tex.LoadImage(Player.VoiceArrays);//二进制数据
                mAvatarBtns.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = tex;
            }
            
        }
        else
        {
            return;
        }

    }
    #region  头像
    private UILabel keyid;
    IEnumerator LoadImgID()
    {
        // Sets the avatar from U.getPlayerIcon at once, then waits for the end of the frame before
        // the coroutine finishes.
        mAvatarBtns.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = U.getPlayerIcon();
        yield return new WaitForEndOfFrame();
    }
    #endregion
    /// <summary>
    /// Holds the number parsed from the clicked message item's name, which GetMessage sets to that
    /// message's index in ContentList; UploadBtn_Mess_Click indexes ContentList with it.
    /// </summary>
    private int select_roleID = 0;
    void WriteMessage_Click(GameObject go)
    {
        select_roleID = 0;
        // int.Parse expects the item name to be a plain number, as GetMessage writes it.
        this.select_roleID = int.Parse(go.name);
        texture_test = go.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();
        label_test = go.transform.FindChild("UserLabel").GetComponent<UILabel>();
        // An empty UserLabel means the message has no reply yet (GetMessage leaves it empty when
        // contentSize is 1), so the reply box opens; otherwise a notice is shown.
        if (label_test.text == string.Empty)
        {//回帖
            MessagePanel(true);
            mWrite_Mess.SetActive(true);
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("已经回复...", MessageBoxWnd.StyleExt.Alpha);
        }
        // The reply input is emptied on every click, whether or not the box opened.
        mWriteText_Mess.value = string.Empty;
        Log4NetUitl.unityLog("打开输入框");
    }
    /// <summary>
    /// The clicked item's reply label, kept so a successful reply can write its text straight into
    /// that item.
    /// </summary>
    private UILabel label_test;
    private UITexture texture_test;
    private void InitDate()
    {
        AddForumCTOS forum = new AddForumCTOS(0, 11111111, "1", "1", 2);
        LinkWriteOnlyPacket.writePacket(Player.Ip, forum.getWriteData());
        if (Player.Isforme)
        {
            Log4NetUitl.unityLog("回复成功");
        }
    }
    #endregion
    #region 语音功能
    public void StartRecord()
    {
        // Stops any playback, then starts a non-looping 5-second clip at the sFrequency rate. At
        // 10000 Hz that is 50000 samples. The clip plays muted once the microphone position has
        // moved past zero.
        Log4NetUitl.unityLog("d");
        userAudio.Stop();
        userAudio.loop = false;
        userAudio.mute = true;
        // sFrequency is parsed on every call, so it must stay a valid integer string.
        userAudio.clip = Microphone.Start("Microphone", false, 5, int.Parse(sFrequency));
        // Without a device there is no clip and no position to wait for.
        while (userAudio.clip != null && Microphone.GetPosition(null) <= 0)
        {
        }
        userAudio.Play();
    }
    #endregion
    private System.Timers.Timer recordTimer;
    private void BtnClickInit()
    {
        // Assigns one handler per control. UIEventListener.Get returns the listener on each
        // object, so each assignment replaces an earlier handler instead of adding one.
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mClose_this_Btnss, 1f));
        UIEventListener.Get(mMessageBtn).onClick = MessageBtn_Click;//留言按钮
        UIEventListener.Get(mWriteTextBtns).onClick = WriteTextBtns_Click;
        UIEventListener.Get(mCloseWndBtn).onClick = CloseWndBtn_Click;
        UIEventListener.Get(mVoiceBtns).onClick = VoiceBtns_Click;
        UIEventListener.Get(mBG_01_Mask_audio).onClick = BG_01_Mask_audio_Click;
        // The record button uses onPress, so one handler receives both the press, which starts
        // recording, and the release, which stops it.
        UIEventListener.Get(mAudioBtn).onPress = AudioBtn_Click;
        UIEventListener.Get(mPlayAudioBtn).onClick = PlayAudioBtn_Click;
        UIEventListener.Get(mStopAudioBtn).onClick = StopAudioBtn_Click;
        UIEventListener.Get(mReiendsBtnss).onClick = ReiendsBtnss_Click;
        UIEventListener.Get(mBG_01_Mask_Achievements).onClick = BG_01_Mask_Achievements_Click;
        UIEventListener.Get(mUploadBtn).onClick = UploadBtn_Click;
        UIEventListener.Get(mAudioServerBtn).onClick = AudioServerBtn_Click;
        UIEventListener.Get(mAvatarBtns).onClick = AvatarBtns_Click;
        UIEventListener.Get(mBG_01_Mask_Write_Mess).onClick = BG_01_Mask_Write_Mess_Click;
        UIEventListener.Get(mUploadBtn_Mess).onClick = UploadBtn_Mess_Click;
        UIEventListener.Get(mClose_this_Btnss).onClick = Close_this_Btnss_Click;
        UIEventListener.Get(mPictureBtn).onClick = PictureBtn_Click;
        UIEventListener.Get(mBG_01_Mask_Picture).onClick = BG_01_Mask_Picture_Click;
        UIEventListener.Get(mDel_picture).onClick = Del_picture_Click;
        UIEventListener.Get(mUp_picture).onClick = Up_picture_Click;
        UIEventListener.Get(mDown_picture).onClick = Down_picture_Click;
        UIEventListener.Get(mServer_picture).onClick = Server_picture_Click;
        UIEventListener.Get(mMNumberBtn).onClick = MNumberBtn_Click;
        UIEventListener.Get(mPNumberBtn).onClick = mPNumberBtn_Click;
    }
    private void mPNumberBtn_Click(GameObject go)//照片墙继续
    {
        // Continuation page of the photo wall; GetPhoto ignores it until the first page has been
        // built.
        GetPhoto(2);
    }
    private void MNumberBtn_Click(GameObject go)//留言界面继续
    {
        // Continuation page of the message board; builds the next five from messageStart.
        GetMessage(2);
    }
    private void Server_picture_Click(GameObject go)//上传
    {
        // Static counter raised on every upload click and shared by all instances.
        userName++;
        // androidCode 4 marks a life-photo pick; the avatar path uses 3. On Android and iOS the
        // upload waits for the MyUploadTexture event after the native picker; on other platforms
        // Sendlife runs at once with the current Player.FilePath.
        Player.androidCode = 4;
        if (Application.platform == RuntimePlatform.Android)
        {
            EventManager.Ins.addEventListener(EventManager.MyUploadTexture, Sendlife);
            API.CallMethod("TakePhoto", "takeSave 1");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            EventManager.Ins.addEventListener(EventManager.MyUploadTexture, Sendlife);
            Log4NetUitl.unityLog("调用IOS相册 消息号： " + Player.androidCode);
            IOSAlbumCamera.iosOpenPhotoAlbums(true);
        }
        else
        {
            Sendlife(null);
        }

    }
    #region 发送个人生活照消息
    private void Sendlife(EventW ev)
    {
        try
        {
            // Only the file chosen now goes into the packet, under the key Player.Filename.
            life_picture.Clear();
            // The flag is reset before sending, so success is reported only if
            // Player.Ispicturelife is true once writePacket returns.
            Player.Ispicturelife = false;
            byte[] bytes = U.ReadPNG(Player.FilePath);
            Texture2D old_tex = new Texture2D(930, 614, TextureFormat.RGB24, false);//创建纹理
            old_tex.LoadImage(bytes);//二进制数据
            life_picture.Add(Player.Filename, bytes);
            addLifeAccordingCTOS lifeCTOS = new addLifeAccordingCTOS(1, life_picture);
            LinkWriteOnlyPacket.writePacket(Player.Ip, lifeCTOS.getWriteData());
            if (Player.Ispicturelife)
            {
                // Every grid child except the Server_picture upload tile is removed.
                // Object.Destroy takes effect at the end of the frame, so childCount and the
                // indices stay stable during the loop.
                for (int i = 0; i < mPhotosParent.transform.childCount; i++)
                {
                    if (mPhotosParent.transform.GetChild(i).gameObject.name == "Server_picture")
                    {
                        Log4NetUitl.unityLog("上传");
                        continue;
                    }
                    UnityEngine.Object.Destroy(mPhotosParent.transform.GetChild(i).gameObject);
                }
                // Resetting iSFPhoto lets the type 0 reload rebuild the first page.
                iSFPhoto = true;
                http_lifePicture(0);
                mPNumberBtn.SetActive(true);
                Window<MessageBoxWnd>.Instance.Show("成功", MessageBoxWnd.StyleExt.Alpha);
                return;

            }
            Window<MessageBoxWnd>.Instance.Show("失败", MessageBoxWnd.StyleExt.Alpha);
        }
        catch (Exception e)
        {
            Window<MessageBoxWnd>.Instance.Show(e.Message);
            // The error text is shown and the exception is then rethrown to the caller.
            throw;
        }

    }
    #endregion
    private void Down_picture_Click(GameObject go)//向下翻一页
    {
        current++;
        del_picture.Clear();
        // Clamps to the last index. Example: with 3 photos, current 2 becomes 3 and is pulled back
        // to 2. With no photos current becomes −1, nothing is shown and no name is queued.
        if (current >= picture_list.Count - 1)
        {
            current = picture_list.Count - 1;
            getCurrent_picture(current);
        }
        else
        {
            getCurrent_picture(current);
        }
        // Queues only the current photo's name for deletion, replacing the earlier selection.
        for (int i = 0; i < picture_name.Count; i++)
        {
            if (current == i)
            {
                del_picture.Add(picture_name[i]);
                break;
            }
        }
        Log4NetUitl.unityLog(current);

    }

    void getCurrent_picture(int current)
    {
        // Decodes only the entry at the given index into the big Texture_Life view; an index
        // outside the list leaves the view unchanged.
        for (int i = 0; i < picture_list.Count; i++)
        {
            if (i == current)
            {
                Texture2D tex = new Texture2D(400, 400, TextureFormat.RGB24, false);//创建纹理
                tex.LoadImage(picture_list[i]);//二进制数据
                mPicturePanel.transform.FindChild("Texture_Life").GetComponent<UITexture>().mainTexture = tex;
                break;
            }
        }
    }
    private void Up_picture_Click(GameObject go)//向上翻一页
    {
        current--;
        del_picture.Clear();
        // Clamps at the first photo; with an empty list nothing is shown and del_picture stays
        // empty.
        if (current <= 0)
        {
            current = 0;
            getCurrent_picture(current);
        }
        else
        {
            getCurrent_picture(current);
        }
        for (int i = 0; i < picture_name.Count; i++)
        {
            if (current == i)
            {
                del_picture.Add(picture_name[i]);
                break;
            }
        }
        Log4NetUitl.unityLog(current);
    }
    private void Del_picture_Click(GameObject go)//删除
    {
        // Sends the queued names; on success it reloads with type 1, which returns the viewer to
        // the first remaining photo. An empty queue sends nothing and shows a notice.
        if (del_picture.Count != 0)
        {
            Log4NetUitl.unityLog(del_picture.Count);
            delLifeAccordingCTOS del = new delLifeAccordingCTOS(0, 1, del_picture);
            LinkWriteOnlyPacket.writePacket(Player.Ip, del.getWriteData());
            if (Player.Isdel_picture)
            {
                Window<MessageBoxWnd>.Instance.Show("删除成功", MessageBoxWnd.StyleExt.Alpha);
                http_lifePicture(1);
            }
            else
            {
                Window<MessageBoxWnd>.Instance.Show("删除失败", MessageBoxWnd.StyleExt.Alpha);
            }
            Log4NetUitl.unityLog("删除照片");
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("没有可以删除的照片", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    private void del_ref()//刷新
    {
        current = 0;
        GetLifeAccordingCTOS life = new GetLifeAccordingCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, life.getWriteData());
        if (Player.ImageNum < 1)
        {
            Log4NetUitl.unityLog("没有生活照");
            return;
        }
        else
        {
            Log4NetUitl.unityLog("存在生活照");
            Log4NetUitl.unityLog("存在" + Player.ImageNum + "数量图片" + Player.LifesMap.Count);
            MAxPhotos = Player.LifesMap.Count;
            del_picture.Clear();
            picture_list.Clear();
            picture_name.Clear();
            view_life.Clear();
            foreach (KeyValuePair<string, byte[]> pair in Player.LifesMap)
            {
                view_life.Add(pair.Value);
                picture_list.Add(pair.Value);
                picture_name.Add(pair.Key);
            }
            Log4NetUitl.unityLog(picture_name.Count + "hh" + picture_list.Count);
            del_picture.Add(picture_name[0]);
            getCurrent_picture(0);
        }

    }
    private void BG_01_Mask_Picture_Click(GameObject go)//关闭照片墙
    {
        // Restores the panel and grid, clears the old photo items except the upload tile and
        // reloads the first page, so the wall reflects deletions made in the big view.
        MessagePanel(false);
        mPcture_Mess.SetActive(false);//大照片
        for (int i = 0; i < mPhotosParent.transform.childCount; i++)
        {
            if (mPhotosParent.transform.GetChild(i).gameObject.name == "Server_picture")
            {
                Log4NetUitl.unityLog("上传");
                continue;
            }
            UnityEngine.Object.Destroy(mPhotosParent.transform.GetChild(i).gameObject);
        }
        iSFPhoto = true;
        http_lifePicture(0);
        mPNumberBtn.SetActive(true);
        Log4NetUitl.unityLog("关闭照片窗口");
    }
    public void PictureBtn_Click(GameObject go)//开启照片墙
    {
        GetImage();
        Log4NetUitl.unityLog("打开照片窗口！");
    }
    private void GetImage()
    {
        // Switches from the message view to the photo view and requests photos; MessageBtn_Click
        // reverses these four settings.
        mMessageUI.SetActive(false);
        mMessageUIItem.SetActive(true);//话题
        mPhotoUI.SetActive(true);
        mPictureBtn.SetActive(false);
        MessagePanel(true);
        // MessagePanel(true) hides the grid, so it is turned back on straight after.
        mPhotosParent.SetActive(true);
        http_lifePicture(0);//获取生活照
    }
    private void http_lifePicture(int type)
    {
        // The type is stored in Player.Lifeid before the request; these are the same values
        // GetLifeImage switches on (0 builds a grid page, 1 resets the big view).
        Player.Lifeid = type;
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(LoadLife());
    }
    IEnumerator LoadLife()
    {
        // The loading window is opened only if it is not already present and is closed on both the
        // error path and the success path.
        if (!Window<LoadingWnd>.Exist)
        {
            Window<LoadingWnd>.Instance.Open();
        }
        GetLifeAccordingCTOS getlife = new GetLifeAccordingCTOS();
        // Giving WWW a body makes it a POST of the packet bytes; the coroutine waits for the
        // response instead of using writePacket.
        WWW www = new WWW(Player.Ip, getlife.getWriteData());
        yield return www;
        // On a transport error a failure message is shown and nothing is parsed.
        if (www.error != null)
        {
            Window<MessageBoxWnd>.Instance.Show("资源加载失败");
            Window<LoadingWnd>.Instance.ThisClose();
        }
        else
        {
            if (www.isDone)
            {
                // The raw response goes to HttpHandler.messageReceived, and the loading window
                // closes after that call returns.
                HttpHandler.messageReceived(www.bytes);
            }
            Window<LoadingWnd>.Instance.ThisClose();
        }
    }
    public void GetLifeImage(int type)
    {
        // With no photos everything is reset: lists cleared, big view closed, more button shown,
        // and the grid emptied apart from the upload tile.
        if (Player.ImageNum < 1)
        {
            MessagePanel(false);
            mPcture_Mess.SetActive(false);//大照片
            mPNumberBtn.SetActive(true);
            del_picture.Clear();
            picture_list.Clear();
            picture_name.Clear();
            view_life.Clear();
            for (int i = 0; i < mPhotosParent.transform.childCount; i++)
            {
                if (mPhotosParent.transform.GetChild(i).gameObject.name == "Server_picture")
                {
                    Log4NetUitl.unityLog("上传");
                    continue;
                }
                UnityEngine.Object.Destroy(mPhotosParent.transform.GetChild(i).gameObject);
            }
            Log4NetUitl.unityLog("没有生活照");
            return;
        }
        else
        {
            Log4NetUitl.unityLog("存在生活照");
            Log4NetUitl.unityLog("存在" + Player.ImageNum + "数量图片" + Player.LifesMap.Count);
            // MAxPhotos bounds the page loops in GetPhoto, so it is set before any page is built.
            MAxPhotos = Player.LifesMap.Count;
            del_picture.Clear();
            picture_list.Clear();
            picture_name.Clear();
            view_life.Clear();
            // Dictionary enumeration sets the order; picture_list, picture_name and view_life are
            // filled together, so index i names the same photo in all three.
            foreach (KeyValuePair<string, byte[]> pair in Player.LifesMap)
            {
                view_life.Add(pair.Value);
                picture_list.Add(pair.Value);
                picture_name.Add(pair.Key);
            }
            Log4NetUitl.unityLog(picture_name.Count + "hh" + picture_list.Count);
            switch (type)
            {
                // Type 0 builds the first grid page; it draws only if iSFPhoto is still true.
                case 0:
                    GetPhoto(1);
                    break;
                // Type 1 resets the viewer to index 0 and queues that photo's name for deletion;
                // picture_name is non-empty here because ImageNum passed the check above.
                case 1:
                    current = 0;
                    del_picture.Add(picture_name[0]);
                    getCurrent_picture(0);
                    break;
                default:
                    break;
            }
        }

    }
    private List<byte[]> view_current_picture(int x, int y)
    {
        Log4NetUitl.unityLog("viewLife" + view_life.Count);
        List<byte[]> array = new List<byte[]>();
        // Returns the photos from x up to but not including y, stopping early at the end, or null
        // when view_life is empty. Example: with 7 photos, (5, 11) gives indices 5 and 6.
        if (view_life.Count <= 0)
        {
            return null;
        }
        for (int i = x; i < y; i++)
        {
            if (i < view_life.Count)
            {
                array.Add(view_life[i]);
            }
            else
            {
                break;
            }
        }
        Log4NetUitl.unityLog("test" + array.Count + array);
        return array;
    }
    bool PasswordEquals(byte[] b1, byte[] b2)
    {
        if (b1 == null || b2 == null)
        {
            return false;
        }
        if (b1.Length != b2.Length)
        {
            return false;
        }
        for (int i = 0; i < b1.Length; i++)
        {
            if (b1[i] != b2[i])
            {
                return false;
            }
        }
        return true;
    }
    #region 用户的签名
    private void Http_Auto()
    {
        GetAutographDataCTOS auto = new GetAutographDataCTOS();
        // Sends the signature request; GetAuto shows the result once Player.Autograph is updated.
        LinkWriteOnlyPacket.writePacket(Player.Ip, auto.getWriteData());
    }
    public void GetAuto()
    {
        // Copies the cached signature into the label; this does not check for an empty value.
        mLabel.text = Player.Autograph;
    }
    #endregion
    private void Close_this_Btnss_Click(GameObject go)
    {
        // Closes this window and shows the game start window.
        Close(true);
        Window<GameStartWnd>.Instance.Show();
    }
    /// <summary>
    /// 回复留言
    /// </summary>
    private void UploadBtn_Mess_Click(GameObject go)
    {
        // The id is a ContentList index taken from the item name, not a role id.
        int id = select_roleID;//获得的ID号
        Log4NetUitl.unityLog(id + "得到");
        long name = Player.ContentList[id].forumRoleId;
        sbyte typeid = 1;
        string name_s = Player.ContentList[id].forumRoleName;
        int key_s = Player.ContentList[id].keyId;
        string content = mWriteText_Mess.value;
        // An empty reply is rejected before any packet is built.
        if (content == string.Empty)
        {
            Window<MessageBoxWnd>.Instance.Show("请输入", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        // Type 1 packet carrying the poster's id and name, the reply text and the message key.
        AddForumCTOS add_forum = new AddForumCTOS(typeid, name, name_s, content, key_s);
        LinkWriteOnlyPacket.writePacket(Player.Ip, add_forum.getWriteData());
        if (Player.Isforme)
        {
            // Writing into the clicked item's reply label marks it as replied, so a later click on
            // it shows the already-replied notice.
            label_test.text = mWriteText_Mess.value;
            Window<MessageBoxWnd>.Instance.Show("回复成功", MessageBoxWnd.StyleExt.Alpha);
            // Closes the reply box by calling its mask handler directly.
            BG_01_Mask_Write_Mess_Click(mBG_01_Mask_Write_Mess);
            return;
        }
        Window<MessageBoxWnd>.Instance.Show("回复失败", MessageBoxWnd.StyleExt.Alpha);
    }
    private void BG_01_Mask_Write_Mess_Click(GameObject go)
    {
        MessagePanel(false);
        mWrite_Mess.SetActive(false);
    }
    public void AvatarBtns_Click(GameObject go)//修改头像
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // androidCode 3 marks an avatar pick. On Android and iOS, SendTexture waits for the
            // MyUploadTexture event from the native picker; on other platforms it runs at once
            // with the current Player.FilePath.
            Player.androidCode = 3;
            EventManager.Ins.addEventListener(EventManager.MyUploadTexture, SendTexture);
            API.CallMethod("TakePhoto", "takeSave 1");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Log4NetUitl.unityLog("调用IOS相册 消息号： " + Player.androidCode);
            Player.androidCode = 3;
            EventManager.Ins.addEventListener(EventManager.MyUploadTexture, SendTexture);
            IOSAlbumCamera.iosOpenPhotoAlbums(true);
        }
        else
        {
            SendTexture(null);
        }
    }
    #region 修改头像并发送头像
    private void SendTexture(EventW ev)
    {
        try
        {
            // The new image is shown before the server answers, and a failure does not restore the
            // previous avatar.
            byte[] bytes = U.ReadPNG(Player.FilePath);
            Texture2D old_tex = new Texture2D(400, 400, TextureFormat.RGB24, false);//创建纹理
            old_tex.LoadImage(bytes);//二进制数据
            mAvatarBtns.transform.FindChild("Texture").GetComponent<UITexture>().mainTexture = old_tex;
            UpdateHeadCTOS update_head = new UpdateHeadCTOS(bytes);//修改头像
            LinkWriteOnlyPacket.writePacket(Player.Ip, update_head.getWriteData());
            if (Player.Isback_head)
            {
                // On success the bytes go into Player.VoiceArrays, the field http_Head reads the
                // avatar from.
                Player.VoiceArrays = bytes;
                Window<MessageBoxWnd>.Instance.Show("设置 成功", MessageBoxWnd.StyleExt.Alpha);
                return;
            }
            Window<MessageBoxWnd>.Instance.Show("设置 失败", MessageBoxWnd.StyleExt.Alpha);
        }
        catch (Exception e)
        {
            // The error text is shown and the exception is rethrown.
            Window<MessageBoxWnd>.Instance.Show(e.Message, MessageBoxWnd.StyleExt.Alpha);
            throw;
        }

    }
    #endregion
    public void AudioServerBtn_Click(GameObject go)
    {
        MessagePanel(true);
        // Nothing is sent when no clip exists.
        if (null == userAudio.clip)
        {
            return;
        }
        Log4NetUitl.unityLog("上传语音");
        // The bytes are the WAV file written by GetClipData; PrintRecord hands them over only once
        // recording has stopped.
        byte[] print_data = PrintRecord();//录制语音文件
        Log4NetUitl.unityLog(print_data.Length + "上传的字节长度");
        UpdateVoiceCTOS voice_update = new UpdateVoiceCTOS(print_data);
        LinkWriteOnlyPacket.writePacket(Player.Ip, voice_update.getWriteData());
        if (Player.Is_back_audoio)
        {
            Window<MessageBoxWnd>.Instance.Show("设置成功", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        Window<MessageBoxWnd>.Instance.Show("设置失败", MessageBoxWnd.StyleExt.Alpha);
    }
    private void MessagePanel(bool isActive)//遮罩
    {
        // true hides both the message panel and the photo grid to make room for an overlay, and
        // false shows them again. Each overlay handler pairs its open with true and its close with
        // false.
        if (isActive)
        {
            mMessagePanel.SetActive(false);
            mPhotosParent.SetActive(false);
        }
        else
        {
            mMessagePanel.SetActive(true);
            mPhotosParent.SetActive(true);
        }
    }
    public void UploadBtn_Click(GameObject go)
    {
        MessagePanel(true);
        Log4NetUitl.unityLog("上传签名");
        mMessage.SetActive(false);
        mPhotosParent.SetActive(true);
        // The packet carries the input text as typed, including an empty string.
        UpdateAutographCTOS autograph = new UpdateAutographCTOS(mWriteText.value);
        LinkWriteOnlyPacket.writePacket(Player.Ip, autograph.getWriteData());
        if (Player.Isback)
        {
            Window<MessageBoxWnd>.Instance.Show("设置成功", MessageBoxWnd.StyleExt.Alpha);
            Player.Autograph = mWriteText.value;
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("设置失败", MessageBoxWnd.StyleExt.Alpha);
        }
        // The label is always reset from Player.Autograph, so after a failure it keeps the
        // previous signature.
        mLabel.text = Player.Autograph;
    }
    public void BG_01_Mask_Achievements_Click(GameObject go)
    {
        MessagePanel(false);
        mAchievements.SetActive(false);
    }
    public void ReiendsBtnss_Click(GameObject go)
    {
        // Fills the item, rank and checkpoint numbers, then one label pair per match entry, before
        // the panel is shown.
        Prop_NumLabel.text = Player.ItemCount.ToString();
        mRank_Num.transform.FindChild("Label").GetComponent<UILabel>().text = Player.MaxRank.ToString();
        mCheckpoint_Num.transform.FindChild("Label").GetComponent<UILabel>().text = Player.Mcheckpoint.ToString();
        for (int j = 0; j < Player.MatchListSize; j++)
        {
            // MatchId picks which pair of labels receives the count and ratio; ids without a case
            // are skipped.
            switch (Player.MatchList[j].MatchId)
            {
                case 0:
                    Game_NumLabel.text = Player.MatchList[j].MatchCount.ToString();
                    // The ratio becomes a percentage; 0.625 shows as 62.5%.
                    mVictories.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 2:
                    mRedCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mRedPercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 3:
                    mLadderCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mLadderPercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 4:
                    mAmuseCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mAmusePercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 5:
                    mFourCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mFourPercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 6:
                    mNoItemCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mNoItemPercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 7:
                    mHeartCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mHeartPercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;
                case 8:
                    mAmuseCategory.text = Player.MatchList[j].MatchCount.ToString();
                    mAmusePercentage.text = Player.MatchList[j].VictoryRatio * 100d + "%";
                    break;

            }
        }
        mIntegration.text = Player.TotalIntegral.ToString();
        mPoint.text = Player.FabulousCount.ToString();
        mChallenges.text = Player.Dek.ToString();
        // The panel opens 0.1 s later through showdatas, after all labels are filled.
        DelayDo.DelayDoWithTime("展示战绩", showdatas, 0.1f);

    }
    private void showdatas()
    {
        // Hides the grid and message panel, then shows the stats panel that
        // BG_01_Mask_Achievements_Click closes again.
        MessagePanel(true);
        Log4NetUitl.unityLog("打开战绩");
        mAchievements.SetActive(true);
    }
    public void StopAudioBtn_Click(GameObject go)
    {
        Log4NetUitl.unityLog("停止录音");
    }
    public void PlayAudioBtn_Click(GameObject go)
    {
        Log4NetUitl.unityLog("试听语音！");
        PlayRecord();
    }
    public void Play_Click(GameObject go)
    {
        if (Player.Voice_audio.Length != 0)
        {
            float[] floats = ToFloatArray(Player.Voice_audio);
            //创建AudioClip
            userAudio.clip = AudioClip.Create("Microphone", floats.Length, 1, 10000, false, false);
            //设置数据
            userAudio.clip.SetData(floats, 0);
            Log4NetUitl.unityLog(userAudio.clip.length + "音乐长度");
            userAudio.mute = false;
            userAudio.loop = false;
            userAudio.Play();
            Log4NetUitl.unityLog("播放历史");
        }
        else
        {
            Log4NetUitl.unityLog("没有语音");
        }

    }
    public void AudioBtn_Click(GameObject go, bool istag)
    {
        if (istag)
        {
            // The tick count restarts on every press, so each recording gets its own six-tick
            // limit.
            recordTick = 0;
            Log4NetUitl.unityLog("语音录制！");
            maudioLabel.text = "正在录制......";
            StartRecord();
            // A new timer is created on each press; it ticks once a second and keeps repeating
            // until xx or the release stops it.
            recordTimer = new System.Timers.Timer(1000);
            recordTimer.Elapsed += new System.Timers.ElapsedEventHandler(xx);
            recordTimer.AutoReset = true;
            recordTimer.Enabled = true;
        }
        else
        {
            // The release stops the timer before ending the microphone.
            recordTimer.Stop();
            Log4NetUitl.unityLog("停止录音！");
            maudioLabel.text = "录制结束";
            StopRecord();
        }
    }
    int recordTick = 0;
    void xx(object sender, ElapsedEventArgs e)
    {
        // Runs on a thread-pool thread for each tick. On the sixth tick, about six seconds after
        // the press and one second past the 5-second clip, it queues this window and stops its
        // timer.
        recordTick++;
        Log4NetUitl.unityLog("录制结束" + recordTick);
        if (recordTick>5)
        {
            // The label is set by execute, which the main thread runs from the queue.
            ThreadQueueManager.addHandleQueue(this);
            recordTimer.Stop();
            return;
        }
    }
    public void execute()
    {
        // Runs from the queue on the main thread, where the label may be changed.
        maudioLabel.text = "录制结束";
    }
    #region 上传语音相关

    //终止麦克风
    private void StopRecord()
    {
        // Ending the microphone only while it records makes a second release harmless.
        if (!Microphone.IsRecording(null))
        {
            return;
        }
        Microphone.End(null);
        userAudio.Stop();
    }
    //录制语音
    private byte[] PrintRecord()
    {
        // While recording is still running it returns null; data comes only from a finished clip.
        if (Microphone.IsRecording(null))
        {
            Log4NetUitl.unityLog("sss");
            return null;
        }
        byte[] audioByte = GetClipData();
        Log4NetUitl.unityLog(audioByte.Length + " cccccccc" + userAudio.time);
        return audioByte;
    }
    //  播放语音
    private void PlayRecord()
    {
        //没有录音，就播放历史记录
        if (userAudio.clip == null)
        {
            // Without a recording, the stored voice bytes are decoded as 16-bit mono at 10000 Hz
            // and played; an empty array only logs.
            if (Player.Voice_audio.Length != 0)
            {
                float[] floats = ToFloatArray(Player.Voice_audio);
                //创建AudioClip
                userAudio.clip = AudioClip.Create("Microphone", floats.Length, 1, 10000, false, false);
                userAudio.clip.SetData(floats, 0);
                Log4NetUitl.unityLog(userAudio.clip.length + "音乐长度");
                userAudio.mute = false;
                userAudio.loop = false;
                userAudio.Play();
                Log4NetUitl.unityLog("播放历史");
            }
            else
            {
                Log4NetUitl.unityLog("没有语音");
            }
            return;
        }
        Log4NetUitl.unityLog(userAudio.clip.channels + "sss");
        // StartRecord muted the source, so playback unmutes it before playing the recording.
        userAudio.mute = false;
        userAudio.loop = false;
        userAudio.Play();
    }
    private void OnAudioRead(float[] data)
    {
        for (int i = 0; i < data.Length; i++)
        {
            data[i] = Mathf.Sign(Mathf.Sin(2 * Mathf.PI * frequency * position / samplerate));
            position++;
        }
    }
    private void OnAudioSetPosition(int newPosition)
    {
        position = newPosition;
    }
    public int samplerate = 10000;
    public float frequency = 440;
    public int position;

    private short[] get16(float[] s)
    {
        int Max = Int16.MaxValue;
        short[] samples16 = new short[s.Length];
        for (var i = 0; i < s.Length; ++i)
        {
            short v = (short)(s[i] * Max);
            samples16[i] = v;
        }
        return samples16;
    }
    //获取平台的目录
    public static string GetPathGap()
    {
        // Returns "/StreamingAssets/" on every platform except the Windows editor, which gets "/";
        // GetClipData appends it to ApplicationPersistentAssets.
        string pathGap = StreamingAssetPath;

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            pathGap = "/";
        }
        return pathGap;
    }
    public byte[] getCilp_data()
    {
        if (userAudio.clip == null)
        {
            Log4NetUitl.unityLog("GetClipData audio.clip is null");
            return null;
        }

        float[] samples = new float[userAudio.clip.samples * userAudio.clip.channels];

        return ToByteArray(samples);
    }

    //获取音频数据
    public byte[] GetClipData()
    {
        // Saves the clip under the platform folder, reads the file back whole and deletes it, so
        // the returned bytes are the file contents. The read path adds .wav to the name given to
        // Save. Example on Android: persistentDataPath + "/StreamingAssets/" + clip name + ".wav".
        string filePath = ApplicationPersistentAssets + GetPathGap();
        SavWav.Save(filePath + userAudio.clip.name, userAudio.clip);
        byte[] mydata = ReadPNG(filePath + userAudio.clip.name + ".wav");
        File.Delete(filePath + userAudio.clip.name + ".wav");
        Log4NetUitl.unityLog(mydata.Length);
        return mydata;
    }
    public static byte[] ReadPNG(string path)
    {
        // Reads the whole file in one Read call into a buffer sized from its length; a missing
        // file throws from the FileStream constructor.
        FileStream fileStream = new FileStream(path, FileMode.Open, FileAccess.Read);
        fileStream.Seek(0, SeekOrigin.Begin);
        byte[] byteData = new byte[fileStream.Length];
        fileStream.Read(byteData, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;
        return byteData;
    }
    #endregion
    public void BG_01_Mask_audio_Click(GameObject go)
    {
        // Restores BackMusic2 at volume 0.8 when the voice panel closes; VoiceBtns_Click passes an
        // empty track name while it is open.
        AudioSourceManager.Instance.UpdateMusicSetting("BackMusic2", true, 0.8f);
        MessagePanel(false);
        mAudioSources.SetActive(false);
    }
    public void VoiceBtns_Click(GameObject go)
    {
        AudioSourceManager.Instance.UpdateMusicSetting(string.Empty, true, 0.8f);
        // The voice request goes out before the panel opens, so PlayRecord can fall back on
        // Player.Voice_audio.
        http_Audio();//获取语音
        MessagePanel(true);
        mAudioSources.SetActive(true);
    }
    #region 照片
    /// <summary>
    /// The photo wall shows five photos on the first page and six on each later page. iSFPhoto
    /// gates the order: type 1 runs only while it is true and clears it; type 2 runs only after
    /// that. Init and anything that rebuilds the grid from scratch set iSFPhoto back to true first.
    /// </summary>
    private void GetPhoto(int type)
    {
        // First page: five items, built only once per reset of iSFPhoto. Example with 8 photos:
        // items 0–4 are built and photoStart becomes 5.
        if (type == 1 && iSFPhoto)
        {//第一次获得
            iSFPhoto = false;
            List<byte[]> picture_array = view_current_picture(0, 5);
            for (int i = 0; i < 5; i++)
            {
                // MAxPhotos ends the page early and hides the more button once every photo has
                // been placed.
                if (i >= MAxPhotos)
                {
                    mPNumberBtn.SetActive(false);
                    break;
                }
                PhotoItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PhotoTextures"));
                Texture2D old_tex = new Texture2D(200, 200, TextureFormat.RGB24, false);//创建纹理
                old_tex.LoadImage(picture_array[i]);//二进制数据
                PhotoItem.GetComponent<UITexture>().mainTexture = old_tex;
                SetObjectPos(PhotoItem, mPhotosParent);
                UIEventListener.Get(PhotoItem).onClick = PhotoItem_Click;
                // The name is the photo's index in picture_list, read back by PhotoItem_Click.
                PhotoItem.name = i.ToString();
            }
            photoStart = 5;
        }
        else if (type == 2 && !iSFPhoto)
        {//继续
            // Continuation pages take six. Example with 8 photos: photoStart 5 and photoEnd 11;
            // items 5–7 are built, index 8 hides the button, and photoStart becomes 11.
            photoEnd = photoStart + 6;
            List<byte[]> picture_array = view_current_picture(photoStart, photoEnd);
            for (int i = photoStart; i < photoStart + 6; i++)
            {
                if (i >= MAxPhotos)
                {
                    mPNumberBtn.SetActive(false);
                    break;
                }
                PhotoItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("PhotoTextures"));
                Texture2D old_tex = new Texture2D(200, 200, TextureFormat.RGB24, false);//创建纹理
                // The page slice starts at photoStart, so i − photoStart indexes into it.
                old_tex.LoadImage(picture_array[i - photoStart]);//二进制数据
                PhotoItem.GetComponent<UITexture>().mainTexture = old_tex;
                SetObjectPos(PhotoItem, mPhotosParent);
                UIEventListener.Get(PhotoItem).onClick = PhotoItem_Click;
                PhotoItem.name = i.ToString();
            }
            photoStart = photoEnd;
        }
        // The grid is enabled after the new items are parented to it, whichever branch ran.
        mPhotosParent.GetComponent<UIGrid>().enabled = true;
    }
    private void PhotoItem_Click(GameObject go)
    {
        // The item name gives the index into picture_list and picture_name for the big view.
        current = int.Parse(go.name);
        del_picture.Add(picture_name[current]);
        getCurrent_picture(current);
        mPcture_Mess.SetActive(true);
        // The grid is hidden while the big photo shows; BG_01_Mask_Picture_Click brings it back.
        mPhotosParent.SetActive(false);
    }
    #endregion
    #region 留言
    private void GetMessage(int type)//1是重新获得 2是继续获得
    {
        // The id and texture lists are rebuilt for each page, so set_all_head asks only for the
        // posters on the newest page.
        roleId.Clear();
        role_sex.Clear();
        texture.Clear();
        mMessageParent.GetComponent<UIGrid>().enabled = true;
        // Without messages nothing is built; Get_Forum sets MaxMessages before calling here.
        if (MaxMessages <= 0)
        {
            return;
        }
        if (type == 1)
        {
            List<Forum_Struct> view_mess = view_current_mess(0, 5);
            if (view_mess == null)
            {
                return;
            }
            // Example with 7 messages: items 0–4 are built and messageStart becomes 5; a later
            // type 2 call builds 5 and 6 and hides the more button at 7.
            for (int i = 0; i < 5; i++)
            {
                if (i >= MaxMessages)
                {
                    mMNumberBtn.SetActive(false);
                    break;
                }
                messageItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MessagesUI"));
                usertexture = messageItem.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();
                UIEventListener.Get(usertexture.gameObject).onClick = OpenSeeUIClick;
                rolelable = messageItem.transform.FindChild("RoleLabel").GetComponent<UILabel>();
                userlable = messageItem.transform.FindChild("UserLabel").GetComponent<UILabel>();
                playerlabel = messageItem.transform.FindChild("PlayeName").GetComponent<UILabel>();
                ID = messageItem.transform.FindChild("ID").GetComponent<UILabel>();
                Sex = messageItem.transform.FindChild("Sex").GetComponent<UILabel>();
                keyid = messageItem.transform.FindChild("KeyId").GetComponent<UILabel>();
                del = messageItem.transform.FindChild("Del").gameObject;
                ID.text = view_mess[i].forumRoleId.ToString();
                keyid.text = view_mess[i].keyId.ToString();
                Sex.text = view_mess[i].header.ToString();
                texture.Add(usertexture);
                playerlabel.text = view_mess[i].forumRoleName;
                this.setUp(view_mess[i].forumRoleName, playerlabel.transform.FindChild("Label1").gameObject, playerlabel.transform.FindChild("Label2").gameObject);
                roleId.Add(view_mess[i].forumRoleId);

                // contentSize 1 means there is no reply; otherwise the second entry is the reply
                // shown in UserLabel, the label WriteMessage_Click checks.
                if (view_mess[i].contentSize == 1)
                {
                    rolelable.text = view_mess[i].contentList[0];
                    userlable.text = string.Empty;
                }
                else
                {
                    rolelable.text = view_mess[i].contentList[0];
                    userlable.text = view_mess[i].contentList[1];
                }
                UIEventListener.Get(del).onClick = DelMessage;
                UIEventListener.Get(messageItem).onClick = WriteMessage_Click;
                SetObjectPos(messageItem, mMessageParent);
                // Item names are ContentList indices, used by WriteMessage_Click and
                // UploadBtn_Mess_Click.
                messageItem.name = i.ToString();
            }
            this.messageStart = 5;

        }
        else
        {
            // Continuation pages also take five, starting at messageStart.
            messageEnd = messageStart + 5;
            List<Forum_Struct> view_mess = view_current_mess(messageStart, messageEnd);
            if (view_mess == null)
            {
                return;
            }
            for (int i = messageStart; i < messageStart + 5; i++)
            {
                if (i >= MaxMessages)
                {
                    mMNumberBtn.SetActive(false);
                    break;
                }
                messageItem = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("MessagesUI"));
                usertexture = messageItem.transform.FindChild("UseHeadSprite").GetComponent<UITexture>();
                UIEventListener.Get(usertexture.gameObject).onClick = OpenSeeUIClick;
                rolelable = messageItem.transform.FindChild("RoleLabel").GetComponent<UILabel>();
                userlable = messageItem.transform.FindChild("UserLabel").GetComponent<UILabel>();
                playerlabel = messageItem.transform.FindChild("PlayeName").GetComponent<UILabel>();
                ID = messageItem.transform.FindChild("ID").GetComponent<UILabel>();
                Sex = messageItem.transform.FindChild("Sex").GetComponent<UILabel>();
                keyid = messageItem.transform.FindChild("KeyId").GetComponent<UILabel>();
                del = messageItem.transform.FindChild("Del").gameObject;
                // The slice starts at messageStart, so i − messageStart indexes into it.
                ID.text = view_mess[i - messageStart].forumRoleId.ToString();
                Sex.text = view_mess[i - messageStart].header.ToString();
                keyid.text = view_mess[i - messageStart].keyId.ToString();
                texture.Add(usertexture);
                playerlabel.text = view_mess[i - messageStart].forumRoleName;
                this.setUp(view_mess[i - messageStart].forumRoleName, playerlabel.transform.FindChild("Label1").gameObject, playerlabel.transform.FindChild("Label2").gameObject);
                roleId.Add(view_mess[i - messageStart].forumRoleId);

                if (view_mess[i - messageStart].contentSize == 1)
                {
                    rolelable.text = view_mess[i - messageStart].contentList[0];
                    userlable.text = string.Empty;
                }
                else
                {
                    rolelable.text = view_mess[i - messageStart].contentList[0];
                    userlable.text = view_mess[i - messageStart].contentList[1];
                }
                SetObjectPos(messageItem, mMessageParent);
                UIEventListener.Get(del).onClick = DelMessage;
                UIEventListener.Get(messageItem).onClick = WriteMessage_Click;
                messageItem.name = i.ToString();
            }
            this.messageStart = messageEnd;
        }
        mMessageParent.GetComponent<UIGrid>().enabled = true;
        // Avatar requests wait 0.01 s so the new items exist when set_all_head runs.
        DelayDo.DelayDoWithTime("set_all_head", set_all_head, 0.01f);

    }

    private void OpenSeeUIClick(GameObject go)
    {
        // SeeOpenType 3 is set before the id check, so it changes even when the own-profile notice
        // is shown.
        Global.SeeOpenType = 3;

        // The id comes from the ID label, a sibling of the clicked avatar.
        long roleId = long.Parse(go.transform.parent.FindChild("ID").GetComponent<UILabel>().text);

        // The player's own messages do not open a profile request.
        if (roleId == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("您不能查看自己", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        GetPlayerInfoByIdCTOS getPlayerInfoById = new GetPlayerInfoByIdCTOS(roleId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getPlayerInfoById.getWriteData());
    }

    int ss;
    void DelMessage(GameObject go)
    {
        // Stores the message key from the item's KeyId label and sets delSure as the OK action of
        // the confirmation box.
        Window<MessageBoxWnd>.Instance.Show("确认删除");
        ss = int.Parse(go.transform.parent.FindChild("KeyId").GetComponent<UILabel>().text);
        Log4NetUitl.unityLog(ss + "留言ID");
        Window<MessageBoxWnd>.Instance.OnClickedOk = delSure;
    }
    void delSure(GameObject go)
    {
        // Closes this window first, then sends a type 1 delete for the stored key.
        Close(true);
        DeleteForumDataCTOS del = new DeleteForumDataCTOS(1, ss);
        LinkWriteOnlyPacket.writePacket(Player.Ip, del.getWriteData());
    }
    private void set_all_head()
    {
        // Adds a new IconWWW loader to _kong on each call, passing the page's poster ids with type
        // 15.
        IconWWW www = _kong.AddComponent<IconWWW>();
        www.ArrUrlid = roleId;
        www.Type = 15;
        www.UwwwLoad();
    }
    /// <summary>
    /// 将指定id拥有的头像播放
    /// </summary>
    public void GetMessTexture(long id, byte[] pic)
    {
        // Items are matched by the text of their ID label, so every message from the same poster
        // gets the same image; other items are left alone.
        foreach (Transform item in mMessageParent.transform)
        {
            // An empty avatar array gives that poster's items the built-in default. That default is
            // chosen from the Sex label, where 1 selects the male image.
            if (pic.Length != 0)
            {
                if (long.Parse(item.FindChild("ID").GetComponent<UILabel>().text) == id)
                {
                    Texture2D old_tex = new Texture2D(200, 200, TextureFormat.RGB24, false);//创建纹理
                    old_tex.LoadImage(pic);//二进制数据
                    item.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = old_tex;
                }
            }
            else if (long.Parse(item.FindChild("ID").GetComponent<UILabel>().text) == id)
            {
                if (int.Parse(item.FindChild("Sex").GetComponent<UILabel>().text) == 1)
                {//男性
                    Texture2D tex = Resources.Load("window_xinzhu_32", typeof(Texture2D)) as Texture2D;
                    item.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = tex;
                }
                else
                {//女性
                    Texture2D tex = Resources.Load("window_xinzhu_31", typeof(Texture2D)) as Texture2D;
                    item.FindChild("UseHeadSprite").GetComponent<UITexture>().mainTexture = tex;
                }
            }
        }
    }
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        // Parents the child under parent with unit scale and zero local position; the grid, which
        // callers enable afterwards, arranges it.
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }
    #endregion
    public void MessageBtn_Click(GameObject go)
    {
        // Shows the message view and the photo-wall button and hides the photo view, reversing
        // GetImage.
        mMessageUI.SetActive(true);
        mMessageUIItem.SetActive(false);
        mPhotoUI.SetActive(false);
        mPictureBtn.SetActive(true);
        mMessagePanel.SetActive(true);
    }
    public void WriteTextBtns_Click(GameObject go)
    {
        // Opens the signature editor with an empty input; UploadBtn_Click sends it and
        // CloseWndBtn_Click closes it.
        MessagePanel(true);
        mMessage.SetActive(true);
        mWriteText.value = string.Empty;
    }
    public void CloseWndBtn_Click(GameObject go)
    {
        MessagePanel(false);
        mMessage.SetActive(false);

    }
    #region 设置部分

    /// <summary>
    /// The follow-type buttons in grid order; setNull writes each one's index into its AttentionID
    /// label.
    /// </summary>
    private List<Transform> mAttentionBtns = new List<Transform>();
    #region 接收图片
    /// <summary>
    /// Index of the photo in the big view. It is static, so it is shared by all instances and
    /// carries over between openings.
    /// </summary>
    private static int current = 0;

    private List<byte[]> picture_list = new List<byte[]>();

    private List<string> picture_name = new List<string>();

    /// <summary>
    /// Names queued for the next delete request; the paging handlers replace its content with the
    /// current photo's name.
    /// </summary>
    private List<string> del_picture = new List<string>();

    private static int userName = 0;
    /// <summary>
    /// true means the next GetPhoto(1) may build the first page; GetPhoto clears it, and the grid
    /// rebuild paths set it again.
    /// </summary>
    public bool iSFPhoto = true;
    #endregion
    #region 接收留言
    private string url = string.Empty;
    public UILabel mVictories;
    public UILabel mIntegration;
    public UILabel mLadderCategory;
    public UILabel mLadderPercentage;
    public UILabel mRedCategory;
    public UILabel mRedPercentage;
    public UILabel mAmuseCategory;
    public UILabel mAmusePercentage;
    public UILabel mHeartCategory;
    public UILabel mHeartPercentage;
    public UILabel mFourCategory;
    public UILabel mFourPercentage;
    public UILabel mNoItemCategory;
    public UILabel mNoItemPercentage;
    public UILabel mNoItemCategorys;
    public UILabel mPoint;
    public UILabel mChallenges;
    public UILabel mClubLabel;
    #endregion
    /// <summary>
    /// Sample rate for recording, parsed to 10000 in StartRecord; the playback paths use the
    /// literal 10000.
    /// </summary>
    private string sFrequency = "10000";
    short[] sound;
    private UILabel mLikeBtns;
    private UILabel mFriendsBtns;
    private GameObject mLikeBtns_Click;
    private UILabel mName;
    private UISprite mSex;
    #region 留言用的
    private GameObject mMessagePanel;//遮罩
    private GameObject mMesssageGrid;//留言的表滚动列表
    private GameObject go_Meaage;//留言门板
    private GameObject mWrite_Mess;//回复留言
    private GameObject mBG_01_Mask_Write_Mess;//回复留言关闭
    private GameObject mUploadBtn_Mess;//回复留言上传
    private GameObject mMessageUI;//留言横幅和墙板
    private GameObject mMessageUIItem;//留言滑动表
    private GameObject mPictureBtn;//照片墙按钮
    private GameObject mPcture_Mess;//照片墙大图
    private GameObject mPhotoUI;//照片墙
    private GameObject mBG_01_Mask_Picture;//关闭照片墙
    private GameObject mPicturePanel;//墙上图片列表
    private GameObject mDel_picture;//删除图片
    private GameObject mUp_picture;//上一页显示
    private GameObject mDown_picture;//下一页显示
    private GameObject mServer_picture;//上传图片
    private UILabel Game_NumLabel;
    private UILabel Prop_NumLabel;
    private UILabel mRank_Num;
    private UILabel mCheckpoint_Num;

    #endregion
    /// <summary>
    /// Poster ids of the newest message page, passed to IconWWW by set_all_head.
    /// </summary>
    private List<long> roleId = new List<long>();

    private List<int> role_sex = new List<int>();

    private List<UITexture> texture = new List<UITexture>();
    #endregion
    #region 录音相关变量
    private GameObject mClose_this_Btnss;
    private GameObject _kong;
    private AudioSource userAudio;
    private int deviceCount;
    private UILabel maudioLabel;

    #endregion
    #region 设置部分变量
    private GameObject mOpenAttention;
    private GameObject mCloseAttentionBtn;
    private GameObject mAttentionSetBtn;
    private GameObject mAttentionSetUI;
    private UIGrid mAttentionSetList;
    private int NowType;

    private void setNull()
    {
        // Wires the follow-settings buttons, hides every marker and writes each button's index
        // into its AttentionID label for AttentionBtnClick, then marks the saved choice.
        UIEventListener.Get(mOpenAttention).onClick = OpenAttentionClick;
        UIEventListener.Get(mCloseAttentionBtn).onClick = CloseAttentionBtnClick;
        UIEventListener.Get(mAttentionSetBtn).onClick = AttentionSetBtnClick;
        for (int i = 0; i < mAttentionBtns.Count; i++)
        {
            mAttentionBtns[i].FindChild("AttentionType").gameObject.SetActive(false);
            mAttentionBtns[i].FindChild("AttentionID").GetComponent<UILabel>().text = i.ToString();
            UIEventListener.Get(mAttentionBtns[i].gameObject).onClick = AttentionBtnClick;
        }
        setAttention();
    }
    private void OpenAttentionClick(GameObject go)
    {
        mAttentionSetUI.SetActive(true);
        mPhotosParent.SetActive(false);
    }
    private void setAttention()
    {
        // Player.FollowType is 1-based while the button list is 0-based. Example: FollowType 2
        // marks the second button and starts NowType at 1.
        NowType = Player.FollowType - 1;
        // Player.FollowType must lie between 1 and the number of buttons for this index to be
        // valid.
        mAttentionBtns[Player.FollowType - 1].FindChild("AttentionType").gameObject.SetActive(true);
    }
    private void AttentionBtnClick(GameObject go)
    {
        // Only the marker at the chosen index stays on; nothing is sent until
        // AttentionSetBtnClick.
        NowType = int.Parse(go.transform.FindChild("AttentionID").GetComponent<UILabel>().text);
        for (int i = 0; i < mAttentionBtns.Count; i++)
        {
            if (i == NowType)
            {
                mAttentionBtns[i].FindChild("AttentionType").gameObject.SetActive(true);
            }
            else
            {
                mAttentionBtns[i].FindChild("AttentionType").gameObject.SetActive(false);
            }
        }
    }
    private void AttentionSetBtnClick(GameObject go)
    {
        // Converts back to the 1-based value before sending.
        UpdateFollowTypeCTOS up = new UpdateFollowTypeCTOS(NowType + 1);
        LinkWriteOnlyPacket.writePacket(Player.Ip, up.getWriteData());
    }
    public void ReturnSet(bool isSuccess)
    {
        // On success the panel closes and Player.FollowType takes the chosen 1-based value; on
        // failure the panel stays open and FollowType is unchanged.
        if (isSuccess)
        {
            mAttentionSetUI.SetActive(false);
            Window<MessageBoxWnd>.Instance.Show("设置成功", MessageBoxWnd.StyleExt.Alpha);
            Player.FollowType = NowType + 1;
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("修改失败", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    private void CloseAttentionBtnClick(GameObject go)
    {
        // Closing the settings panel shows the photo grid again, which OpenAttentionClick hid.
        mAttentionSetUI.SetActive(false);
        mPhotosParent.SetActive(true);
    }

    #endregion
    #region 语音
    /// <summary>
    /// Static paths are read once, the first time the class is used.
    /// </summary>
    public static string ApplicationDataPath = Application.dataPath;
    private static string _ApplicationStreamingAssets = Application.streamingAssetsPath;
    /// <summary>
    /// These static fields are set once when the class is first used. Android and iOS write
    /// recordings under persistentDataPath; other platforms use the streaming assets path.
    /// </summary>
    public static string ApplicationPersistentAssets = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : _ApplicationStreamingAssets;
    private const string StreamingAssetPath = "/StreamingAssets/";

    #endregion
}
