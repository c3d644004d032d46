/*
 * Runs the create-role screen. Picking male or female plays swap animations, asks the server for a
 * name for that sex and shows NameRole, and the enter button checks the name and then creates the
 * role. Requests go out through LinkWriteOnlyPacket to Player.Ip, and replies are read from public
 * fields (NameRole, getError, createError) that other code fills. isMan and isWuman record the
 * selected sex, so clicking the already selected sex does nothing, and sex is the byte sent with
 * the create request.
 */
using UnityEngine;

/// <summary>
/// 创建角色窗口
/// </summary>
public class CreateRoleWnd : Window<CreateRoleWnd> {
    public bool isMan = true;
    public bool isWuman = false;
    private GameObject mEnterGameButton;
    private UIInput mID;
    private GameObject mRanName;


    private GameObject mManRole;
    private UISprite mManRoleSprite;
    private GameObject mWumanRole;
    private UISprite mWumanRoleSprite;

    private GameObject mCreateRoleClose;
    public GameObject mShowWumanRole;
    public GameObject mShowManRole;
    public UILabel mNameErrorLabel;

    public string url = "http://";

    public string NameRole;        //角色的名称
    public string[] NameList;      //角色名草的集合
    public sbyte getError;         //记录随机出来的角色是否出错
    public sbyte createError;      //创建角色是否成功的变量

    /// <summary>
    /// 1 for male and 2 for female, as the click handlers set it; it fills both sex arguments of
    /// CreateRoleCTOS.
    /// </summary>
    private byte sex;



    public override string PrefabName {
        get {
            return "CreateRoleWnd";
        }
    }


    /// <summary>
    /// 窗口加载函数
    /// </summary>
    /// <returns></returns>
    protected override bool OnOpen() {
        Init();
        BtnInit();
        return base.OnOpen();
    }


    //初始化寻找到的控件
    private void Init() {
        mEnterGameButton = Control("EnterGameButton");
        mShowManRole = Control("ShowManRole");
        mShowWumanRole = Control("ShowWumanRole");
        mID = Control("ID").GetComponent<UIInput>();
        mRanName = Control("RanName");
        mManRole = Control("ManRole");
        mWumanRole = Control("WumanRole");

        mManRoleSprite = Control("ManRoleSprite").GetComponent<UISprite>();
        mWumanRoleSprite = Control("WumanRoleSprite").GetComponent<UISprite>();
        mWumanRole = Control("WumanRole");

        mCreateRoleClose = Control("CreateRoleClose");
        mNameErrorLabel = Control("NameErrorLabel").GetComponent<UILabel>();


        Log4NetUitl.unityLog("执行窗口初始化");
        // The screen starts on male, so a male name is requested first; the label then shows
        // NameRole as it stands when writePacket returns.
        ServerNameSet(1);
        //发送随机名字
        mID.label.text = NameRole;
        sex = 1;
        isMan = true;
        isWuman = false;
    }


    //各控件点击事件
    private void BtnInit() {
        UIEventListener.Get(mEnterGameButton).onClick = EnterGameBtnClick;
        UIEventListener.Get(mCreateRoleClose).onClick = CreateRoleClick;
        UIEventListener.Get(mRanName).onClick = RanNameClick;
        UIEventListener.Get(mManRole).onClick = ManRoleClick;
        UIEventListener.Get(mWumanRole).onClick = WuManRole;
    }

    //女点击事件
    private void WuManRole(GameObject go) {
        // The isWuman guard means a repeat click neither replays the animation nor asks for
        // another name. Both the label and the input value are set here, while Init sets only the
        // label.
        if(!isWuman) {
            isWuman = true;
            roleSex(2);
            ServerNameSet(2);
            sex = 2;
            //发送随机名字
            mID.label.text = NameRole;
            mID.value = NameRole;
            isMan = false;
        }
    }


    //随机出角色的名字
    private void ServerNameSet(byte x) {

        // Sends the sex byte with the localization type cast to sbyte. Callers read NameRole right
        // after this returns.
        url = Player.Ip;
        Log4NetUitl.unityLog(url);
        NameSetCTOS n = new NameSetCTOS(x, (sbyte)Global.localizationType);
        LinkWriteOnlyPacket.writePacket(url, n.getWriteData());
    }


    //男女角色的动画切换
    private void roleSex(int type) {
        // type 1 plays the return-to-male pair and schedules the female preview at 1 s and the
        // male at 0.5 s; any other value plays the opposite pair. setFalse disables both colliders
        // during the swap, so the toggles cannot be clicked mid-animation.
        if(type == 1) {
            mWumanRole.GetComponent<Animation>().Play("WumanReturn");
            mManRole.GetComponent<Animation>().Play("ManReturn");
            setFalse();

            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.AwakeShow(showWomans, 1f));
            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.AwakeShow(showMan, 0.5f));

            mManRoleSprite.spriteName = "haoyou_10";
            mWumanRoleSprite.spriteName = "chuangjian_08";
        } else {
            mWumanRole.GetComponent<Animation>().Play("ReturnWuman");
            mManRole.GetComponent<Animation>().Play("ReturnMan");
            setFalse();

            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.AwakeShow(showMans, 1f));
            AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.AwakeShow(showWoman, 0.5f));

            mManRoleSprite.spriteName = "chuangjian_07";
            mWumanRoleSprite.spriteName = "haoyou_09";

        }
    }
    //做角色转换的时候设置碰撞不可用
    private void setFalse() {
        mManRole.GetComponent<BoxCollider>().enabled = false;
        mWumanRole.GetComponent<BoxCollider>().enabled = false;
        // setTrue runs after 0.9 seconds and makes both toggles clickable again.
        DelayDo.DelayDoWithTime("启用碰撞", setTrue, 0.9f);
    }
    //在设置碰撞不可用后乱访的，启用碰撞
    private void setTrue() {
        mManRole.GetComponent<BoxCollider>().enabled = true;
        mWumanRole.GetComponent<BoxCollider>().enabled = true;
    }

    private void showMans() {
        mShowManRole.GetComponent<UISprite>().spriteName = "chuangjian_03";
    }

    private void showMan() {
        mShowManRole.GetComponent<UISprite>().spriteName = "chuangjian_01";
    }

    private void showWomans() {
        mShowWumanRole.GetComponent<UISprite>().spriteName = "chuangjian_04";
    }
    private void showWoman() {
        mShowWumanRole.GetComponent<UISprite>().spriteName = "chuangjian_02";
    }

    //男点击事件
    private void ManRoleClick(GameObject go) {
        if(!isMan) {
            isMan = true;
            roleSex(1);
            ServerNameSet(1);
            //发送随机名字
            mID.label.text = NameRole;
            mID.value = NameRole;
            sex = 1;
            Log4NetUitl.unityLog("男");
            isWuman = false;
        }
    }

    //随机名字点击事件
    private void RanNameClick(GameObject go) {
        // Random.Range with ints excludes the upper bound, so i is 0 to 3 and NameList needs at
        // least 4 entries. Only the label changes, not mID.value.
        int i = Random.Range(0, 4);
        mID.label.text = NameList[i];
        Log4NetUitl.unityLog("随机出角色的名称");
    }

    //进入游戏点击事件
    private void EnterGameBtnClick(GameObject go) {
        // The name comes from the label text, so either a typed name or a RanNameClick pick is
        // sent.
        string name = mID.label.text;
        url = Player.Ip;

        // getError is reset before each check so that a 1 left from an earlier check cannot pass
        // this name.
        getError = 0;
        CheckNameCTOS cnc = new CheckNameCTOS(name);
        LinkWriteOnlyPacket.writePacket(url, cnc.getWriteData());

        // The request is answered before writePacket returns, so getError is this name's check.
        if(getError == 1) {
            mNameErrorLabel.text = string.Empty;

            // The start window opens only when the create reply reports success (createError 1).
            createError = 0;
            CreateRoleCTOS c = new CreateRoleCTOS(name, sex, sex, null);
            LinkWriteOnlyPacket.writePacket(url, c.getWriteData());
            if(createError == 1) {
                OpenGameStar();
            }
        }

        Log4NetUitl.unityLog("您点击了进入游戏按钮");
    }

    //角色信息等待服务器发送成功，打开游戏开始窗口
    public void OpenGameStar() {
        // The login window and this one are both closed, and the start window opens only if it
        // does not already exist.
        Window<GameLoginWnd>.Instance.Close();
        Window<CreateRoleWnd>.Instance.Close();
        if(!Window<GameStartWnd>.Exist) {
            Window<GameStartWnd>.Instance.Open();
        }
    }

    //窗口关闭点击事件
    private void CreateRoleClick(GameObject go) {
        Log4NetUitl.unityLog("dd");
        // Both branches call Show, so the login window is shown whether or not it already existed.
        Window<CreateRoleWnd>.Instance.Close();
        if(!Window<GameLoginWnd>.Exist) {
            Window<GameLoginWnd>.Instance.Show();
        } else {
            Window<GameLoginWnd>.Instance.Show();
        }
        Log4NetUitl.unityLog("您点击了窗口关闭按钮");
    }
}
