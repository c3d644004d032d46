/*
 * Drives the game's first window: it finds NGUI controls by name, checks account and password
 * input as the user types, and sends login, registration and server-selection packets. OnOpen runs
 * Init, then BtnInit, then SelectLoginBtn; each later step relies on fields the earlier one
 * filled. The onChange validators keep the isId, isFirstPwd, isSecond, isLoginID and isLoginPwd
 * flags current, and the submit handlers read them before writing a packet. After each
 * LinkWriteOnlyPacket.writePacket call, branches read User.Gamelogincode as it stands at that
 * point: 4 counts as registration success, 8 leads a token login on to a registration packet, 102
 * opens the user-code panel, and 106 in Mi closes the window. A server choice copies one server's
 * fields into Player, sends LoginProcedureCTOS, and when isLogin is set swaps this window for
 * GameStartWnd.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 游戏第一个界面
/// </summary>
public class GameLoginWnd : Window<GameLoginWnd>
{
    private GameObject mLoginBtn;//登陆按钮
    private GameObject mRegisterBtn;//注册按钮
    /// <summary>
    /// Registration panel; Init hides it, ResgisterBtnClick shows it, and it is hidden again by its
    /// close button or by a code-4 result.
    /// </summary>
    private GameObject mRegisterUI;
    private GameObject mGameLoginWndUI;

    private GameObject mRegisterClose;
    private GameObject mRegisterBtns;//第二个界面注册按钮
    private GameObject mFBLogin;//FBLogin
    private GameObject mFBShare;//分享

    private UISprite mGameLog;//游戏logo

    /// <summary>
    /// Account login panel; LoginBtnClick shows it, and LoginCloseClick or OpenServerUI hides it.
    /// </summary>
    private GameObject mLoginUI;
    private UIInput mLoginID;
    private UIInput mLoginPWD;
    public UILabel mLoginErrorLabel;
    private GameObject mLoginBtns;//登录界面的登录按钮
    private GameObject mLoginClose;

    private UIInput mID;
    private UIInput mFirstPWD;
    private UIInput mSecondPWD;
    public UILabel mErrorLabel;

    /// <summary>
    /// Server list panel; OpenServerUI, TouristLoginBtnsClick and TipCloseEvent show it, and a
    /// close or a 102 result hides it.
    /// </summary>
    private GameObject mServerUI;
    private GameObject mServerClose;
    /// <summary>
    /// The public server fields come in sets of four (button, label, server id, game URL and socket
    /// URL); each ServerID_0NClick handler reads only its own set.
    /// </summary>
    public GameObject mServerID_01;
    public UILabel mLable_01;
    public int mGame_Server_1;
    public GameObject mServerID_02;
    public UILabel mLable_02;
    public int mGame_Server_2;
    
    public UILabel mLable_03;
    public GameObject mServerID_03;
    public int mGame_Server_3;

    /// <summary>
    /// Used both as Player.Ip and as the address that ServerID_01Click writes LoginProcedureCTOS
    /// to; Gameurl2 and Gameurl3 play the same part for servers 2 and 3.
    /// </summary>
    public string Gameurl;
    public string Gameurl2;
    public string Gameurl3;
    public long userId;
    public string pwdkey;

    public string Socketurl_1;
    public string Socketurl_2;
    public string Socketurl_3;

    public int code;  
    /// <summary>
    /// GetServerError receives this value on a 102 result. UserCodeOKClick acts only when errors is
    /// -1, so with the default -3 the OK button does nothing unless this public field is changed.
    /// </summary>
    public sbyte getServerError=-3;
    private string id;
    private string firstPwd;
    private string secondPwd;
    //判断是否是用户名是否通过
    private bool isId = false;
    /// <summary>
    /// Set by CheckFirstPwd; together with isId and isSecond it gates the registration packet in
    /// RegisterBtnsClick.
    /// </summary>
    private bool isFirstPwd = false;
    private bool isSecond = false;
    //判断登录名
    private bool isLoginID = false;
    /// <summary>
    /// Set by CheckLoginPwd; LoginBtnsClick sends LoginCTOS only when this and isLoginID are both
    /// true.
    /// </summary>
    private bool isLoginPwd = false;

    private GameObject mUserCodeUI;
    private GameObject mWriteMessageBtn;
    private GameObject mWriteMessageCloseBtn;
    /// <summary>
    /// Holds the code passed to GetServerError, so that UserCodeOKClick can decide between opening
    /// role creation and doing nothing.
    /// </summary>
    private sbyte errors;
    /// <summary>
    /// Prefab loaded from Resources in Init; CreateLabel clones it for each chunk of agreement
    /// text.
    /// </summary>
    UnityEngine.Object labela;
    /// <summary>
    /// The label currently being filled by ReadUserLoca; CreateLabel replaces it with a new clone.
    /// </summary>
    GameObject labelb;
    GameObject userGrid;

    #region 游客通道
    private GameObject TouristLoginBtn;

    /// <summary>
    /// Panel that shows a newly generated tourist name and password; closing it with TipCloseEvent
    /// opens the server list.
    /// </summary>
    private GameObject PwdTipUI;
    private GameObject TipCloseBtn;

    private UILabel UserNameLabel;
    private UILabel PassWordLabel;

    #endregion

    /// <summary>
    /// Copies the text for the current Global.S_UseLanguage from every Language item into
    /// Player.LangerArr. It adds a missing ID and overwrites an existing one, so calling it again
    /// after a language switch refreshes all entries. A language other than ZH_CN or EN_US matches
    /// neither case and leaves the dictionary unchanged.
    /// </summary>
    void Langer()
    {
        Language[] LangerInfoArry = Singleton<LanguagesManager>.Instance.GetAllItem();

        for (int i = 0; i < LangerInfoArry.Length; i++)
        {
            if (!Player.LangerArr.ContainsKey(LangerInfoArry[i].ID))
            {
                switch (Global.S_UseLanguage)
                {
                    case Multilingual.ZH_CN:
                        Player.LangerArr.Add(LangerInfoArry[i].ID, LangerInfoArry[i].Chinese);
                        break;
                    case Multilingual.EN_US:
                        Player.LangerArr.Add(LangerInfoArry[i].ID, LangerInfoArry[i].English);
                        break;
                }
            }
            else
            {
                switch (Global.S_UseLanguage)
                {
                    case Multilingual.ZH_CN:
                        Player.LangerArr[LangerInfoArry[i].ID] = LangerInfoArry[i].Chinese;
                        break;
                    case Multilingual.EN_US:
                        Player.LangerArr[LangerInfoArry[i].ID] = LangerInfoArry[i].English;
                        break;
                }
            }
        }
    }

    public override string PrefabName
    {
        get
        {
            return "GameLoginWnd";
        }
    }
    
    /// <summary>
    /// 打开窗口
    /// </summary>
    /// <returns></returns>
    protected override bool OnOpen()  
    {
        // Init must come before BtnInit, because BtnInit attaches handlers to the fields Init
        // looks up. SelectLoginBtn needs the loginBtnBean that Init creates last.
        Global.GameState = 0;
        Init();
        BtnInit();
        SelectLoginBtn();
        return base.OnOpen();
    }

    /// <summary>
    /// Maps login-type keys to buttons (-1 tourist, 1 mFBLogin, 2 googleLogin, 3 huaweiLogin);
    /// SelectLoginBtn hands it mLoginBtn to decide which are shown.
    /// </summary>
    private LoginBtnBean loginBtnBean;

    private void Init()
    {
      
        // Every Control name must exist in the GameLoginWnd prefab; a lookup that returns null
        // would make the later GetComponent or SetActive calls throw.
        mFBLogin = Control("FBLogin");
        mFBShare = Control("FBShare");
        mLoginBtn = Control("LoginButton");
        mRegisterBtn = Control("RegisterButton");
        mRegisterUI = Control("RegisterUI");

        mGameLoginWndUI = Control("GameLoginWndUI");
        mRegisterClose = Control("RegisterClose");
        mRegisterBtns = Control("RegisterBtns");
        mID = Control("ID").GetComponent<UIInput>();
        mFirstPWD = Control("FirstPWD").GetComponent<UIInput>();
        mSecondPWD = Control("SecondPWD").GetComponent<UIInput>();
        mErrorLabel = Control("ErrorLabel").GetComponent<UILabel>();
        googleLogin = Control("GoogleLogin");
        huaweiLogin = Control("HuaWeiLogin");
        // String.Equals is case-sensitive, so this lowercase text changes the labels but not the
        // font size, which GooglesetText2Label sets only for "Google\n登录".
        GooglesetText2Label("google\n登录");

        mErrorLabel.text = "";

        mLoginUI = Control("LoginUI");//Login
        mLoginClose = Control("LoginClose");
        mLoginBtns = Control("LoginBtns");
        mLoginID = Control("LoginID").GetComponent<UIInput>();
        mLoginPWD = Control("LoginPWD").GetComponent<UIInput>();
        mLoginErrorLabel = Control("LoginErrorLabel").GetComponent<UILabel>();

        mServerUI = Control("ServerUI");
        mServerClose = Control("ServerClose");
        mServerID_01 = Control("ServerID_01");
        mServerID_02 = Control("ServerID_02");
        mServerID_03 = Control("ServerID_03");
        mLable_01 = Control("Label_01").GetComponent<UILabel>();
        mLable_02 = Control("Label_02").GetComponent<UILabel>();
        mLable_03 = Control("Label_03").GetComponent<UILabel>();

        // All three sub-panels start hidden, so only the entry buttons show when the window opens.
        mRegisterUI.SetActive(false);
        mLoginUI.SetActive(false);
        mServerUI.SetActive(false);

        mUserCodeUI = Control("UserCodeUI");
        mWriteMessageBtn = Control("WriteMessageBtn");
        mWriteMessageCloseBtn = Control("WriteMessageCloseBtn");
        userGrid = Control("labelList");
        labela = Resources.Load("Userlabel");

        // These callbacks run on each edit and keep the validation flags in step with the fields,
        // so the submit handlers never check lengths themselves.
        EventDelegate.Add(mLoginID.onChange, new EventDelegate.Callback(CheckLoginID));
        EventDelegate.Add(mLoginPWD.onChange, new EventDelegate.Callback(CheckLoginPwd));
        EventDelegate.Add(mID.onChange, new EventDelegate.Callback(CheckID));
        EventDelegate.Add(mFirstPWD.onChange, new EventDelegate.Callback(CheckFirstPwd));
        EventDelegate.Add(mSecondPWD.onChange, new EventDelegate.Callback(CheckSecondPwd));
        // When the first element of the array from U.GetAP is not empty, the login fields are
        // filled from elements 0 and 1; SetData passes the same pair to U.SetAP.
        string[] str = U.GetAP();
        if (str[0] != "")
        {
            mLoginID.value = str[0];
            mLoginPWD.value = str[1];
        }
        //用户守则
        if (Application.platform != RuntimePlatform.Android)
        {
            // The agreement text is built into label clones on every platform except Android.
            ReadUserLoca();
        }
      
        TouristLoginBtn = Control("TouristLoginBtn");

        PwdTipUI = Control("PwdTipUI");
        TipCloseBtn = Control("TipCloseBtn");

        UserNameLabel = Control("UserNameLabel").GetComponent<UILabel>();
        PassWordLabel = Control("PassWordLabel").GetComponent<UILabel>();

        mGameLog = Control("GameLog").GetComponent<UISprite>();
        // Swaps the logo sprite for the localized image under key 1; onChangeLanguageType repeats
        // this after a language change.
        mGameLog.spriteName = LocalizationUtil.GetLocalizationIMG(1, mGameLog.spriteName);

        loginBtnBean = new LoginBtnBean();

        // Add throws on a duplicate key, so Init can run only once per loginBtnBean; each OnOpen
        // creates a new bean.
        loginBtnBean.loginBtnDic.Add(-1, TouristLoginBtn);
        loginBtnBean.loginBtnDic.Add(1, mFBLogin);
        loginBtnBean.loginBtnDic.Add(2, googleLogin);
        loginBtnBean.loginBtnDic.Add(3, huaweiLogin);
    }

    /// <summary>
    /// 用户守则
    /// </summary>
    public void ReadUserLoca()
    {
        // Resolves the localized resource name for the agreement, loads it as a TextAsset, and
        // pours its lines into stacked label clones under userGrid.
        string str = LocalizationUtil.getKey("UserAgreementCN");

        Log4NetUitl.Logs(LevelLog.Debug,"UserAgreement: "+ str);

        TextAsset text = Resources.Load(str) as TextAsset;
        int num = 0;
        int y = 450;

        // The first label is created at y = 450 before any text is read, so there is always one
        // label to append to.
        CreateLabel(y);
        // The split is on '\n' only, so a '\r' from Windows line endings stays at the end of each
        // line.
        string[] arrys = text.text.Split("\n".ToCharArray());
        if (arrys.Length < 1 || arrys == null)
        {
            return;
        }
        for (int i = 0; i < arrys.Length; i++)
        {
            string txt = arrys[i];
            //输出在Label中  
            UILabel labelc = labelb.GetComponent<UILabel>();
            labelc.text += txt + "\n";
            //扩展  
            labelb.GetComponent<UILabel>().overflowMethod = UILabel.Overflow.ResizeHeight;
           
            //判断是否应该扩展行数  
            num++;
            // num counts up before this test, so a chunk closes after 51 lines. The collider is
            // fitted to the label height h and centered at -h/2 so it hangs down from the top
            // edge, and the next label starts h lower. With h = 1200, the second label sits at 450
            // - 1200 = -750.
            if (num > 50)
            {
                num = 0;
                float h = labelb.GetComponent<UILabel>().localSize.y;
                BoxCollider b = labelb.GetComponent<BoxCollider>();
                b.center = new Vector3(0, -h / 2, 0);
                b.size = new Vector3(b.size.x, h, 0);

                y -= (int)h;
                CreateLabel(y);
            }
        }
    }

    private void CreateLabel(int y)
    {
        // Clones the labela prefab under userGrid at scale one and at the given local y, and
        // leaves the clone in labelb for ReadUserLoca to fill.
        labelb = UnityEngine.Object.Instantiate(labela) as GameObject;
        labelb.name = "label";
        labelb.transform.parent = userGrid.transform;
		labelb.transform.localScale = Vector3.one;
        labelb.transform.localPosition = new Vector3(0, y, 0);
    }


    /// <summary>
    /// 保存用户名和密码
    /// </summary>
    /// <param name="IsLogin">判断是否第一个界面，true，是第一个界面，false是第二个界面</param>
    public void SetData(bool IsLogin)
    {
        // true takes the account-login fields, false takes the registration ID and first password;
        // the chosen pair is passed to U.SetAP.
        string str0 = null;
        string str1 = null;
        if (IsLogin)
        {
            str0 = mLoginID.value;
            str1 = mLoginPWD.value;
        }
        else
        {
            str0 = mID.value;
            str1 = mFirstPWD.value;
        }
        U.SetAP(str0, str1);
    }
 

    private void BtnInit()
    {
        // Each control gets a single onClick delegate through plain assignment, so running this
        // again replaces the handlers instead of adding to them.
        UIEventListener.Get(mLoginBtn).onClick = LoginBtnClick;
        UIEventListener.Get(mRegisterBtn).onClick = ResgisterBtnClick;
        UIEventListener.Get(mRegisterClose).onClick = RegisterCloseClick;//RegisterUI第二个界面的关闭按钮
        UIEventListener.Get(mRegisterBtns).onClick = RegisterBtnsClick;//RegisterUI第二个界面的注册按钮
        UIEventListener.Get(mLoginClose).onClick = LoginCloseClick;//登陆界面的关闭
        UIEventListener.Get(mLoginBtns).onClick = LoginBtnsClick;//登陆
        UIEventListener.Get(mServerClose).onClick = ServerCloseClick;
        UIEventListener.Get(mServerID_01).onClick = ServerID_01Click;
        UIEventListener.Get(mServerID_02).onClick = ServerID_02Click;
        UIEventListener.Get(mServerID_03).onClick = ServerID_03Click;
        UIEventListener.Get(mFBLogin).onClick = FBLogin_Click;
       
        UIEventListener.Get(googleLogin).onClick = GoogleLogin_Click;
        UIEventListener.Get(huaweiLogin).onClick = HuaweiLogin_Click;
        
        UIEventListener.Get(mWriteMessageBtn).onClick = UserCodeOKClick;
        UIEventListener.Get(mWriteMessageCloseBtn).onClick = UserCodeCloseClick;
        U.SetShareEvent(mFBShare, null);

        UIEventListener.Get(TouristLoginBtn).onClick = TouristLoginEvent;
        UIEventListener.Get(TipCloseBtn).onClick = TipCloseEvent;
    }

    #region FB


    private void FBShare_Click(GameObject go)
    {
    }

    /// <summary>
    /// Clears isYk so that a later OpenServerUI call shows the server list. LoginMi runs only when
    /// Global.login_type contains "1" or "0"; a "2" does nothing here.
    /// </summary>
    private void FBLogin_Click(GameObject go)
    {
        isYk = false;
        if (Global.login_type.Contains("1")||Global.login_type.Contains("0"))
        {
            InitXiaomi.Instance.LoginMi("MiLogin", "MainScript");
        }
        else if (Global.login_type.Contains("2"))
        {
        }
    }
  
    #endregion

    #region 小米登录
    private void ServerID_01Click(GameObject go)
    {
        // Copies server 1's id, game URL and socket URL into Player before the packet is built, so
        // later connections use this server.
        Player.Gameserver = mGame_Server_1;
        Player.Ip = Gameurl;
        Player.SocketIP = Socketurl_1;
        LoginProcedureCTOS packet = new LoginProcedureCTOS (Player.UserId, Player.Pwdkey);
		
        LinkWriteOnlyPacket.writePacket (Gameurl, packet.getWriteData ());
        // isLogin is public and set outside this window; when true, this window closes,
        // GameStartWnd opens unless it already exists, and the flag is reset so this happens once.
        if (isLogin)
        {
            Window<GameLoginWnd>.Instance.Close(true);
            if (!Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.Open();
            }
            isLogin = false;

        }

        // Code 102 swaps the server list for the user-code panel through GetServerError.
        if (User.Gamelogincode == 102)
        {
           
                GetServerError(getServerError);
           
        }
    }

    /// <summary>
    /// Hides the server list and both entry buttons together.
    /// </summary>
    private void HideUI()
    {
        mServerUI.SetActive(false);
        mLoginBtn.SetActive(false);
        mRegisterBtn.SetActive(false);
    }
    /// <summary>
    /// Logs the code, keeps it in errors for UserCodeOKClick, and replaces the server list with the
    /// user-code panel.
    /// </summary>
    void GetServerError(sbyte error)
    {
        Log4NetUitl.unityLogError("______________" + error);
        errors = error;
        mServerUI.SetActive(false);
        mUserCodeUI.SetActive(true);
    }
    private void ServerID_02Click(GameObject go)
    {
        // Same steps as ServerID_01Click, using server 2's fields.
        Player.Gameserver = mGame_Server_2;
        Player.Ip = Gameurl2;
        Player.SocketIP = Socketurl_2;
     LoginProcedureCTOS packet = new LoginProcedureCTOS(Player.UserId, Player.Pwdkey);
		LinkWriteOnlyPacket.writePacket (Gameurl2, packet.getWriteData ());
        if (isLogin)
        {
            Window<GameLoginWnd>.Instance.Close(true);
            if (!Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.Open();
            }
            isLogin = false;

        }
        
        if (User.Gamelogincode == 102)
        {
            GetServerError(getServerError);
        }
    }
    void ServerID_03Click(GameObject go)
    {
        // Same steps as ServerID_01Click, using server 3's fields.
        Player.Gameserver = mGame_Server_3;
        Player.Ip = Gameurl3;
        Player.SocketIP = Socketurl_3;
        LoginProcedureCTOS packet = new LoginProcedureCTOS(Player.UserId, Player.Pwdkey);
        LinkWriteOnlyPacket.writePacket(Gameurl3, packet.getWriteData());
        if (isLogin)
        {
            Window<GameLoginWnd>.Instance.Close(true);
            if (!Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.Open();
            }
            isLogin = false;

        }
        
        if (User.Gamelogincode == 102)
        {

            GetServerError(getServerError);

        }
    }
    /// <summary>
    /// 服务器关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void ServerCloseClick(GameObject go)
    {
        // Closing the server list brings back the entry buttons that OpenServerUI hid.
        mServerUI.SetActive(false);
        SelectLoginBtn();
        mRegisterBtn.SetActive(true);
    }
    /// <summary>
    /// Public entry point: hides the login panel and the entry buttons and shows the server list,
    /// but is skipped while isYk is true.
    /// </summary>
    public void OpenServerUI()
    {
        if (!isYk)
        {
            mLoginUI.SetActive(false);
            mServerUI.SetActive(true);
            mLoginBtn.SetActive(false);
            mRegisterBtn.SetActive(false);
        }
    }
    #endregion

   




    #region 登录===============

    /// <summary>
    /// 登录里面的登录按钮
    /// </summary>
    /// <param name="go"></param>
    private void LoginBtnsClick(GameObject go)
    {
        // The flags come from CheckLoginID and CheckLoginPwd; type 0 in LoginCTOS marks an account
        // login, and the token paths use 1.
        id = mLoginID.value;
        firstPwd = mLoginPWD.value;
        if (isLoginID && isLoginPwd)
        {
            id = mLoginID.value;
            firstPwd = mLoginPWD.value;

            LoginCTOS packet = new LoginCTOS(id, firstPwd, 0);

			LinkWriteOnlyPacket.writePacket (Global.LOGIN_SERVER_URL, packet.getWriteData ());
        }
        else
        {
            mLoginErrorLabel.text = "账户名和密码格式有误！";
        }
    }
    /// <summary>
    /// 登录界面的关闭按钮
    /// </summary>
    /// <param name="go"></param>
    private void LoginCloseClick(GameObject go)
    {
        mLoginUI.SetActive(false);
        SelectLoginBtn();
        mRegisterBtn.SetActive(true);
    }
    /// <summary>
    /// 登录账户名是否通过
    /// </summary>
    public void CheckLoginID()
    {
        // Only a lower bound is checked: "abcd" (4 characters) fails and clears isLoginID, while
        // "abcde" passes and clears the error label.
        id = mLoginID.value;
        if (id.Length <= 4)
        {
            mLoginErrorLabel.text = "账号必须大于4位小于12位";
            isLoginID = false;
            return;
        }
        mLoginErrorLabel.text = "";
        isLoginID = true;
    }
    /// <summary>
    /// 登录密码
    /// </summary>
    public void CheckLoginPwd()
    {
        // Same rule for the login password: five or more characters set isLoginPwd.
        firstPwd = mLoginPWD.value;
        if (firstPwd.Length <= 4)
        {
            mLoginErrorLabel.text = "密码必须大于4位小于14位";
            isLoginPwd = false;
            return;
        }
        mLoginErrorLabel.text = "";
        isLoginPwd = true;
    }

    public void CheckID()  
    {
        // Registration account check, with the same rule of five or more characters, reported on
        // mErrorLabel.
        id = mID.value;
        if (id.Length <= 4)
        {
            mErrorLabel.text = "账号必须大于4位小于12位";
            isId = false;
            return;
        }
        mErrorLabel.text = "";
        isId = true;
    }

    public void CheckFirstPwd()
    {
        // Registration password check; isFirstPwd is true for five or more characters.
        firstPwd = mFirstPWD.value;
        if (firstPwd.Length <= 4)
        {
            mErrorLabel.text = "密码必须大于4位小于14位";
            isFirstPwd = false;
            return;
        }
        mErrorLabel.text = "";
        isFirstPwd = true;
    }

    public void CheckSecondPwd()
    {
        // Sets isSecond once the confirmation has five or more characters; RegisterBtnsClick also
        // compares it with the first password.
        secondPwd = mSecondPWD.value;
        if (secondPwd.Length <= 4)
        {
            mErrorLabel.text = "密码必须大于4位小于14位";
            return;
        }
        mErrorLabel.text = "";
        isSecond = true;
    }

    private void RegisterBtnsClick(GameObject go)
    {
        // The fields are read again here, so the mismatch check runs before the validation flags
        // are looked at.
        id = mID.value;
        firstPwd = mFirstPWD.value;
        secondPwd = mSecondPWD.value;

        if (firstPwd != secondPwd)
        {
            mErrorLabel.text = "两次输入密码不一致";
            return;
        }
        if (isId && isFirstPwd && isSecond)
        {
            RegisterCTOS packet = new RegisterCTOS(id, firstPwd);
			LinkWriteOnlyPacket.writePacket (Global.LOGIN_SERVER_URL, packet.getWriteData ());

            // On code 4 the pair is passed to SetData(false), the panel closes, and
            // TouristLoginUtil.RegisterSaveData records the account.
            if (User.Gamelogincode == 4)
            {
                mErrorLabel.text = "注册成功！";
                SetData(false);
                mRegisterUI.SetActive(false);
                TouristLoginUtil.RegisterSaveData(id, firstPwd);
            }
            else if (User.Gamelogincode == 2)
            {
            }
        }
        else
        {
            mErrorLabel.text = "格式有误";
        }
    }



    /// <summary>
    /// Sends FaceBookRegisterCTOS with the name and token it is given; on code 4 it runs the same
    /// success steps as normal registration.
    /// </summary>
    public void FacebookRegion(string name, string token)
    {
        FaceBookRegisterCTOS packet = new FaceBookRegisterCTOS(name, token);
		LinkWriteOnlyPacket.writePacket (Global.LOGIN_SERVER_URL, packet.getWriteData ());
        if (User.Gamelogincode == 4)
        {
            mErrorLabel.text = "注册成功！";
            SetData(false);
            mRegisterUI.SetActive(false);
        }
        else if (User.Gamelogincode == 2)
        {
        }

    }

    /// <summary>
    /// Sends the same FaceBookRegisterCTOS packet type as FacebookRegion, with the name and token
    /// passed in.
    /// </summary>
    public void MIRegion(string name, string token)
    {
        FaceBookRegisterCTOS packet = new FaceBookRegisterCTOS(name, token);
		LinkWriteOnlyPacket.writePacket (Global.LOGIN_SERVER_URL, packet.getWriteData ());
        if (User.Gamelogincode == 4)
        {
            mErrorLabel.text = "注册成功！";
            SetData(false);
            mRegisterUI.SetActive(false);
        }
        else if (User.Gamelogincode == 2)
        {
        }

    }

    private void RegisterCloseClick(GameObject go)
    {
        mRegisterUI.SetActive(false);
    }

    private void LoginBtnClick(GameObject go)
    {
        // Clears isYk so that OpenServerUI is not skipped after an account login.
        isYk = false;
        mLoginUI.SetActive(true);
    }

    private void ResgisterBtnClick(GameObject go)
    {
        mLoginUI.SetActive(false);
        mRegisterUI.SetActive(true);
    }
    #endregion
    /// <summary>
    /// Like the ServerID handlers, but the server id and URLs come from the caller. It also handles
    /// code 106, which closes this window and opens GameStartWnd even when isLogin is false.
    /// </summary>
    public void Mi(int gameServer,string gameUrl,string socketUrl)
    {
        Player.Gameserver = gameServer;
        Player.Ip = gameUrl;
        Player.SocketIP = socketUrl;
        LoginProcedureCTOS packet = new LoginProcedureCTOS(Player.UserId, Player.Pwdkey);

        LinkWriteOnlyPacket.writePacket(gameUrl, packet.getWriteData());
        if (isLogin)
        {
            Window<GameLoginWnd>.Instance.Close(true);
            if (!Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.Open();
            }
            isLogin = false;

        }
        if (User.Gamelogincode == 106)
        {

            Window<GameLoginWnd>.Instance.Close(true);
            if (!Window<GameStartWnd>.Exist)
            {
                Window<GameStartWnd>.Instance.Open();
            }

        }
        if (User.Gamelogincode == 102)
        {

            GetServerError(getServerError);

        }
    }

    /// <summary>
    /// 同意用户守则 叉
    /// </summary>
    /// <param name="go"></param>
    private void UserCodeCloseClick(GameObject go)
    {
        // Closing the user-code panel brings back only the register button.
        mUserCodeUI.SetActive(false);
        mRegisterBtn.SetActive(true);
    }
    /// <summary>
    /// 同意用户守则确定
    /// </summary>
    /// <param name="go"></param>
    private void UserCodeOKClick(GameObject go)
    {
        Log4NetUitl.unityLogError("同意用户守则 确定" + errors);
        
            // Only -1 opens CreateRoleWnd, closes the panel and hides this window; any other
            // stored code does nothing.
            if (errors == -1)
            {
                Window<CreateRoleWnd>.Instance.Open();
                mUserCodeUI.SetActive(false);
                Window<GameLoginWnd>.Instance.Hide();
            }
            else
            {
            }
      
        
       
    }
    
    #region 游客通道
    #region 注册 在第二个界面设置数据





    /// <summary>
    /// 第二界面的注册按钮
    /// </summary>
    private void TouristRegisterBtnsClick()
    {
        // Creates a generated name and a random numeric password, shows them on the tip labels,
        // and registers them. Success is code 4, or code 102 with errors already -1.
        string strUserName = TouristLoginUtil.getGuidName();
        string strPWD = TouristLoginUtil.getRandomPWD().ToString();
        UserNameLabel.text = strUserName;
        PassWordLabel.text = strPWD;

        RegisterCTOS packet = new RegisterCTOS(strUserName, strPWD);
        LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packet.getWriteData());
        if (User.Gamelogincode == 4 || (User.Gamelogincode == 102 && errors == -1))
        {
            mErrorLabel.text = "注册成功！";
            SetData(false);
            mRegisterUI.SetActive(false);
            // The tourist credentials are stored through TouristLoginUtil, and PwdTipUI shows
            // them; its close button then opens the server list.
            TouristLoginUtil.saveTouristData(strUserName, strPWD);
            PwdTipUI.SetActive(true);

            #region 保存到本地
            // Only on Android, the credentials are also written to a text file through
            // VersionCodeUtil.CreateValidateTextFile.
            if (Application.platform == RuntimePlatform.Android)
            {
                string filePath = "/mnt/sdcard/spotbattle.txt";
                string[] strFileContent = new string[] { "spot battle", "用户名：" + strUserName, "密码：" + strPWD };
                VersionCodeUtil.CreateValidateTextFile(filePath, strFileContent);
            }

            #endregion
        }
        else if (User.Gamelogincode == 2)
        {
        }
    }

    /// <summary>
    /// 第二个界面登陆按钮
    /// </summary>
    private void TouristLoginBtnsClick(Dictionary<string, string> loginDataDic)
    {
        // The dictionary indexer throws KeyNotFoundException if either key from
        // TouristLoginUtil.loginArray is missing, so stored data needs both keys.
        string strUserName = loginDataDic[TouristLoginUtil.loginArray[0]];
        string strPWD = loginDataDic[TouristLoginUtil.loginArray[1]];
        UserNameLabel.text = strUserName;
        PassWordLabel.text = strPWD;

        LoginCTOS packet = new LoginCTOS(strUserName, strPWD, 0);
        LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packet.getWriteData());
        // Opens the server list directly, without OpenServerUI and its isYk check.
        mServerUI.SetActive(true);
    }

  

    /// <summary>
    /// 游客登陆点击
    /// </summary>
    /// <param name="go"></param>
    public void TouristLoginEvent(GameObject go)
    {
        // A null or too-small dictionary means no stored tourist account, so a new one is
        // registered; otherwise the stored pair is used to log in. isYk is true only during the
        // registration call and is cleared afterwards either way.
        Dictionary<string, string> loginDataDic = TouristLoginUtil.getTouristData();
        if (loginDataDic == null || loginDataDic.Count < 2)
        {
            isYk = true;
            TouristRegisterBtnsClick();
        }
        else
        {
            TouristLoginBtnsClick(loginDataDic);
        }
        isYk = false;
    }
    #endregion


    /// <summary>
    /// 提示清除
    /// </summary>
    private void TipCloseEvent(GameObject go)
    {
        // Closing the credentials tip moves the tourist on to server selection.
        PwdTipUI.SetActive(false);
        mServerUI.SetActive(true);
    }

    #endregion
    private void SelectLoginBtn()
    {
        // Passes the account-login button to loginBtnBean, which decides the visibility of the
        // buttons it maps.
        loginBtnBean.SelectLoginBtn(mLoginBtn);
    }
    #region google
    private GameObject googleLogin;

    private void GoogleLogin_Click(GameObject go)
    {
        Log4NetUitl.Logs(LevelLog.Debug, "gamelogwnd---GoogleLogin_Click ----");
        // Arms GoogleRegion, which ignores any callback unless this flag is set.
        isGoogleLogin = true;
        GooglePushManager.GoogleSignIn();
    }

    #endregion


    private void setText2Label(string strLabelText)
    {
        // Sets every child UILabel of mFBLogin to the text, and uses font size 40 only for the
        // exact string "faceBook\n登录".
        UILabel[] ul = mFBLogin.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < ul.Length; i++)
        {
            ul[i].text = strLabelText;
            if (strLabelText.Equals("faceBook\n登录"))
            {
                ul[i].fontSize = 40;
            }
        }

    }

    private void GooglesetText2Label(string strLabelText)
    {
        // Sets every child UILabel of googleLogin; font size 40 applies only to an exact,
        // case-sensitive match.
        UILabel[] ul = googleLogin.GetComponentsInChildren<UILabel>();
        for (int i = 0; i < ul.Length; i++)
        {
            ul[i].text = strLabelText;
            if (strLabelText.Equals("Google\n登录"))
            {
                ul[i].fontSize = 40;
            }
        }
    }




    /// <summary>
    /// Public flag read by the server-selection handlers; each handler clears it after it has
    /// swapped windows.
    /// </summary>
    public bool isLogin;
    /// <summary>
    /// True only while a tourist registration is running; it keeps OpenServerUI from opening the
    /// server list then.
    /// </summary>
    private bool isYk = false;
    /// <summary>
    /// Set by GoogleLogin_Click and cleared at the end of GoogleRegion, so only a sign-in started
    /// here is handled.
    /// </summary>
    private bool isGoogleLogin = false;

    protected override void onChangeLanguageType()
    {
        // The logo is looked up again and localized before the base class runs its own language
        // handling.
        mGameLog = Control("GameLog").GetComponent<UISprite>();
        mGameLog.spriteName = LocalizationUtil.GetLocalizationIMG(1, mGameLog.spriteName);

        base.onChangeLanguageType();
    }

    /// <summary>
    /// google 登陆界面返回数据
    /// </summary>
    /// <param name="data"></param>
    public void GoogleRegion(string data)
    {
        
               
    // The string "error" shows a failure box and returns before the flag is reset, so
    // isGoogleLogin stays true after a failure.
    if (!isGoogleLogin)
        {
            return;
        }
        if (data.Equals("error"))
        {
            Window<MessageBoxWnd>.Instance.Show("登录失败", MessageBoxWnd.Style.OK);
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, " google zuce");

        // The login hash is the MD5 of START_LOGIN_TOKEN + data + LAST_TOKEN; registration uses
        // START_REGISTOR_TOKEN in place of the first part.
        string strLogin = FileMD5CodeUtil.getMD5HashFromString(Global.START_LOGIN_TOKEN + data + Global.LAST_TOKEN);
        LoginCTOS packet = new LoginCTOS(data, strLogin, 1);

        LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packet.getWriteData());
        // Code 8 after the login packet leads to a registration packet built from the same data,
        // and code 4 then runs the usual success steps.
        if (User.Gamelogincode == 8)
        {
           
                string strRegister = FileMD5CodeUtil.getMD5HashFromString(Global.START_REGISTOR_TOKEN + data + Global.LAST_TOKEN);
                FaceBookRegisterCTOS packetRegister = new FaceBookRegisterCTOS(data, strRegister);
                LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packetRegister.getWriteData());
                if (User.Gamelogincode == 4)
                {
                    mErrorLabel.text = "注册成功！";
                    SetData(false);
                    mRegisterUI.SetActive(false);
                }
                else if (User.Gamelogincode == 2)
                {
                }
           


        }

        isGoogleLogin = false;
    }
    #region 华为
    private GameObject huaweiLogin;//登陆按钮

    #endregion
    private void HuaweiLogin_Click(GameObject go)
    {
        Log4NetUitl.Logs(LevelLog.Debug, "gamelogwnd---huaWeiLogin_Click ----");
        // Asks API.CallMethod to run huaWeiLogin; HwRegion handles the returned data.
        API.CallMethod("huaWeiLogin");
    }
    public void HwRegion(string data)
    {
        
        // An empty result shows a failure box. Otherwise the flow matches GoogleRegion (hashed
        // login of type 1, then registration on code 8) but has no guard flag to check.
        if (data.Equals(""))
        {
            Window<MessageBoxWnd>.Instance.Show("登录失败", MessageBoxWnd.Style.OK);
            return;
        }
        Log4NetUitl.Logs(LevelLog.Debug, " huawei zuce");
        string strLogin = FileMD5CodeUtil.getMD5HashFromString(Global.START_LOGIN_TOKEN + data + Global.LAST_TOKEN);
        LoginCTOS packet = new LoginCTOS(data, strLogin, 1);

        LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packet.getWriteData());
        if (User.Gamelogincode == 8)
        {

            string strRegister = FileMD5CodeUtil.getMD5HashFromString(Global.START_REGISTOR_TOKEN + data + Global.LAST_TOKEN);
            FaceBookRegisterCTOS packetRegister = new FaceBookRegisterCTOS(data, strRegister);
            LinkWriteOnlyPacket.writePacket(Global.LOGIN_SERVER_URL, packetRegister.getWriteData());
            if (User.Gamelogincode == 4)
            {
                mErrorLabel.text = "注册成功！";
                SetData(false);
                mRegisterUI.SetActive(false);
            }
            else if (User.Gamelogincode == 2)
            {
            }

        }
    }
}
