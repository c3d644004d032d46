/*
 * Daily sign-in window. OnOpen resets state and collects the children of SignBtnList as day
 * buttons, labelling each with the reward SignInManager gives for the day number in its name.
 * ResetSign then marks the first Player.SignSum days as signed and, if today is not signed,
 * enables the button at index SignSum. Clicking it sends a sign request, swaps the today marker,
 * closes the window and hands the reward to HintAwardWnd.
 */
using UnityEngine;
using System.Collections.Generic;


public class SignWnd : Window<SignWnd>
{
    /// <summary>
    /// 控件
    /// </summary>
    private GameObject mSignClose;
    private GameObject mSingnBtnList;
    /// <summary>
    /// Server address copied from Player.Ip in Init and used for the sign request.
    /// </summary>
    private string url = string.Empty;
    public sbyte type;
    /// <summary>
    /// mBtnlist is public and is refilled from the children on each OnOpen.
    /// </summary>
    public List<GameObject> mBtnlist = new List<GameObject>();

    public override string PrefabName
    {
        get { return "SignWnd"; }
    }

    //打开
    protected override bool OnOpen()
    {
        Init();
        BtnList();
        return base.OnOpen();
    }

    private void Init()
    {
        url = Player.Ip;
        type = 0;
        // Cleared on every open so SignWndAni places the marker once per open.
        _signWndani = false;
        mSignClose = Control("SignClose");
        mSignClose.SetActive(false);

        mSingnBtnList = Control("SignBtnList");
    }

    /// <summary>
    /// 添加7天签到按钮,初始化物品
    /// </summary>
    private void BtnList()
    {
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(mSignClose, 1f));

        UIEventListener.Get(mSignClose).onClick = BtnCloseClick;

        mBtnlist.Clear();
        // Buttons are taken in hierarchy order, so child i must be day i: ResetSign compares list
        // positions with SignSum, while rewards are looked up by each child's name, which must
        // parse as an int.
        for (int i = 0; i < mSingnBtnList.transform.childCount; i++)
        {
            mBtnlist.Add(mSingnBtnList.transform.GetChild(i).gameObject);
        }

        for (int i = 0; i < mBtnlist.Count; i++)
        {
            
            UISprite spr = mBtnlist[i].transform.FindChild("SignState").GetComponent<UISprite>();
            spr.gameObject.SetActive(false);

            spr.spriteName = LocalizationUtil.GetLocalizationIMG(52, spr.spriteName);

            int index = int.Parse(mBtnlist[i].name);
            int[] array = Singleton<SignInManager>.Instance.getSignInfo(index);
            if (array != null)
            {
                int itemBaseId = array[0];
                int number =array[1];
                mBtnlist[i].transform.FindChild("Sprite").GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(itemBaseId).Icon;
                mBtnlist[i].transform.FindChild("GoldNumber").GetComponent<UILabel>().text = "×" + number;
                    
               
            }
        }

        ResetSign();
    }
    bool _signWndani;
    private void ResetSign()
    {
        // Init sets type to 0 just before, so on open this branch always runs.
        if (type == 0)
        {

            for (int i = 0; i < mBtnlist.Count; i++)
            {
                // Days already signed keep the click handler, and SignBtnClick acts on today's
                // state, not on which button was clicked.
                if (i < Player.SignSum)
                {
                    mBtnlist[i].transform.FindChild("SignState").gameObject.SetActive(true);

                    Log4NetUitl.unityLog(mBtnlist[i].name + "都哪天签到了", null);
                   mBtnlist[i].transform.FindChild("BGSprite").gameObject.SetActive(true);
                    UIEventListener.Get(mBtnlist[i]).onClick = SignBtnClick;
                }
                else
                {
                    // Called for every unsigned day, but _signWndani lets only the first call,
                    // index SignSum, place the marker.
                    SignWndAni(i);
                    mBtnlist[i].transform.FindChild("SignState").gameObject.SetActive(false);

                    if (!Player.IsSign)
                    {
                        // While today is open, the button at index SignSum, the first unsigned
                        // day, gets the handler and highlight, so SignSum must then be below the
                        // button count. Once signed, the later days lose their handler and
                        // collider.
                        UIEventListener.Get(mBtnlist[Player.SignSum]).onClick = SignBtnClick;
                        mBtnlist[Player.SignSum].transform.GetComponent<UISprite>().spriteName ="chadianbao_03";
                    }
                    else
                    {
                        UIEventListener.Get(mBtnlist[i]).onClick -= SignBtnClick;
                        mBtnlist[i].GetComponent<BoxCollider>().enabled = false;
                       
                    }

                }

            }


        }
     
    }
    /// <summary>
    /// Signyes,TodayLabel显示控件
    /// </summary>
    private void SignWndAni(int num)
    {
        int refY = 255;
        // Two rows of four: days 0-3 sit at y 255, and later days are shifted back by 4 and sit at
        // y 50, each 188 apart from x -281. Day 5 lands at (-93, 50).
        if (num > 3)
        {
            num -= 4;
            refY = 50;
        }
        GameObject temp = Control("SignyesAni");
        if (!_signWndani)
        {
            temp.transform.localPosition = new Vector3(-281 + num * 188, refY);
        _signWndani = true; }
        // Visibility is set on every call, even after the position is fixed.
        temp.SetActive(!Player.IsSign);
        Control("TodayLabel").SetActive(Player.IsSign);
    }

    /// <summary>
    /// 签到按钮单个点击
    /// </summary>
    /// <param name="go"></param>
    private void SignBtnClick(GameObject go)
    {
        if (!Player.IsSign)
        {
            // Today's button is taken before the request, whose reply raises SignSum.
            GameObject today = mBtnlist[Player.SignSum];
            SignCTOS mSign = new SignCTOS();
            LinkWriteOnlyPacket.writePacket(url, mSign.getWriteData());
            // With type 0, as set on open, SignClick only logs; the marker swap below gives the
            // immediate feedback.
            SignClick();
            Control("TodayLabel").gameObject.SetActive(true);
            Control("SignyesAni").gameObject.SetActive(false);
            showAward(today);

        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("已经签到了！", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 显示获得物品
    /// </summary>
    /// <param name="go"></param>
    private void showAward(GameObject go)
    {
        // The reward shown is the one for the given button's day, read from its name. It is
        // reported only if SignInManager has data for that day.
        Close(true);

        // The name is parsed the same way as in BtnList, so the reward matches the label shown on
        // that button.
        int index = int.Parse(go.name);
        int[] array = Singleton<SignInManager>.Instance.getSignInfo(index);
        if (array != null)
        {
            int itemBaseId = array[0];
            int number = array[1];
            Window<HintAwardWnd>.Instance.AddItem2Dic(itemBaseId, number);
            Window<HintAwardWnd>.Instance.RewardShow();

            TalkingDataHelper.Instance.OnReward(itemBaseId, "签到奖励", number);//TD发送
        }

    }
    /// <summary>
    /// 签到按钮响应
    /// </summary>
    private void SignClick()
    {


        // Type is reset to 0 on each open, so this branch needs a caller to set the public field
        // to 1 after opening. It then repaints every button from SignSum and IsSign.
        if (type == 1)
        {
            HeartMessage.Instance.TGP();//新手引导添加TGP
            for (int i = 0; i < mBtnlist.Count; i++)
            {
                if (i < Player.SignSum)
                {

                    mBtnlist[i].transform.FindChild("SignState").gameObject.SetActive(true);
                    mBtnlist[i].transform.GetComponent<UISprite>().spriteName = "window_qiandao_icon_03";
                }
                else
                {
                    mBtnlist[i].transform.FindChild("SignState").gameObject.SetActive(false);
                    mBtnlist[i].transform.GetComponent<UISprite>().spriteName = "window_qiandao_icon_01";

                    if (!Player.IsSign)
                    {
                        UIEventListener.Get(mBtnlist[Player.SignSum]).onClick = SignBtnClick;
                    }
                    else
                    {
                        UIEventListener.Get(mBtnlist[i]).onClick -= SignBtnClick;
                    }

                }

            }

        }
        else
        {
            Log4NetUitl.unityLog("签到失败", null);
        }

    }



    private void BtnCloseClick(GameObject go)
    {
        // The task query goes out before the window closes.
        IsReceiveTaskCTOS.sendIsREceiverTaskCTOS();
        Close(true);
        Log4NetUitl.unityLog("按钮名称" + go.name, null);
    }
}
