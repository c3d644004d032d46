/*
 * Runs the popup shown before a checkpoint that needs flowers. It tells the player how many
 * flowers the next checkpoint requires and how many they have given, and offers next-level, close,
 * barrage, gift and follow buttons. OnOpen wires the buttons, sends a follow-status query for
 * Player.EnemyId, and copies the portrait from UploadGameRunWnd. ShowFollow, ShowDanmu and
 * RefershFlowers are the entry points for later updates. They toggle the follow box, block a
 * second barrage, and after a gift bump the given count, redraw the text and spin the flower icon.
 */
using System.Linq;
using UnityEngine;
/// <summary>
/// 十六关卡送花面板
/// </summary>
public class FlowersWnd : Window<FlowersWnd>
{
    
    /// <summary>
    /// 下一关
    /// </summary>
    private GameObject NextLevelBtn;
    /// <summary>
    /// 关闭
    /// </summary>
    private GameObject FlowersClose;
    /// <summary>
    /// 打开弹幕设置
    /// </summary>
    private GameObject OpenBarragebtn;
    /// <summary>
    /// 赠送鲜花
    /// </summary>
    private GameObject FlowerBtn;
    /// <summary>
    /// 关注按钮
    /// </summary>
    private GameObject HeadPortraitBtn;
    /// <summary>
    /// 文本标签
    /// </summary>
    private UILabel ShowLabel, NameLabel, FlowerNum;
    /// <summary>
    /// 头像
    /// </summary>
    private UITexture HeadPortrait;
    /// <summary>
    /// 判断是否发送弹幕成功条件
    /// </summary>
    public bool isSuc = false;
    /// <summary>
    /// Flower icon that showXianHua reveals and spins. Its own TweenRotation serves as the curve
    /// template.
    /// </summary>
    private GameObject mXianHua;
    /// <summary>
    /// The extra TweenRotation added by the latest showXianHua call; DesTween destroys it when it
    /// finishes.
    /// </summary>
    private TweenRotation mNowTween;

    public override string PrefabName
    {
        get
        {
            return "FlowersWnd";
        }
    }
    // Use this for initialization
    protected override bool OnOpen()
    {
        Init();
        InitUI();
       
        // Reuses the portrait texture already loaded in UploadGameRunWnd's Texture control.
        HeadPortrait.mainTexture = Window<UploadGameRunWnd>.Instance.Control("Texture").GetComponent<UITexture>().mainTexture;
        return base.OnOpen();
    }
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        NextLevelBtn = Control("NextLevelBtn");
        FlowersClose = Control("FlowersClose");
        OpenBarragebtn = Control("OpenBarragebtn");
        FlowerBtn = Control("FlowerBtn");
        // HeadPortraitBtn and HeadPortrait are the same "HeadPortrait" control, so clicking the
        // portrait triggers the follow action.
        HeadPortraitBtn = Control("HeadPortrait");
        ShowLabel = Control("ShowLabel").GetComponent<UILabel>();
        NameLabel = Control("NameLabel").GetComponent<UILabel>();
        HeadPortrait = Control("HeadPortrait").GetComponent<UITexture>();
        mXianHua = Control("XianHua");
        FlowerNum = Control("FlowerNum").GetComponent<UILabel>();
        UIEventListener.Get(NextLevelBtn).onClick = this.NextLevelBtnClick;
        UIEventListener.Get(FlowersClose).onClick = this.FlowersCloseClick;
        UIEventListener.Get(OpenBarragebtn).onClick = this.OpenBarragebtnClick;
        UIEventListener.Get(FlowerBtn).onClick = this.FlowerBtnClick;
        UIEventListener.Get(HeadPortraitBtn).onClick = this.HeadPortraitBtnClick;
        // Asks whether Player.EnemyId is followed. Until ShowFollow is called, the Box shows
        // whatever state the prefab gives it.
        IsFollowCTOS data = new IsFollowCTOS(Player.EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
    }
    /// <summary>
    /// 初始UI
    /// </summary>
    private void InitUI()
    {
        string _key = "下一关为献花关卡需要献花";
        _key = LocalizationUtil.getKey(_key);
        string _key2 = "朵才可进入，";
        _key2 = LocalizationUtil.getKey(_key2);
        string _key3 = "您已经献花";
        _key3 = LocalizationUtil.getKey(_key3);
        string _key4 = "朵。";
        _key4 = LocalizationUtil.getKey(_key4);
        // The required count comes from EnemyCheckpointIDArr at the position just past the
        // player's recorded entries. For example, with 3 entries in PlayerCheckpointIDArr it reads
        // EnemyCheckpointIDArr[3], so that index must exist.
        ShowLabel.text = _key+ Player.EnemyCheckpointIDArr[Player.PlayerCheckpointIDArr.Count].FlowerNum + _key2 + _key3 + Player.GiveFlowerNum + _key4;
        showNowType(FlowerBtn,FlowerNum);
    }
    /// <summary>
    /// 下一关
    /// </summary>
    private void NextLevelBtnClick(GameObject go)
    {
        int m = Player.GetGetUploadManager().StartNext();
        //（当前为送花关卡需要送  s_key="13001"）
        if (m == 13001)
        {
            return;
        }
        //13002为需要完成任务（  "13002"）
        else if (m == 13002)
        {
            Window<LevelSucceedWnd>.Instance.Open();
        }
        else
        {
            this.Close(true);
        }
    }
    /// <summary>
    /// 关闭
    /// </summary>
    private void FlowersCloseClick(GameObject go)
    {
        // Resets run state and restores Time.timeScale to 1, so the game is not left paused or
        // slowed after leaving.
        Player.Currentss = 1;
        Player.PlayerCheckpointIDArr.Clear();
        Time.timeScale = 1f;
        // With the run window open, everything closes and the player goes to EmailTwoWnd when
        // Entrystatus is 1, or to UploadPrintXinWnd otherwise. Without it, this window is only
        // hidden and GameStartWnd is shown.
        if (Window<UploadGameRunWnd>.Exist)
        {

            Window<UploadGameRunWnd>.Instance.Close(true);

            Player.PlayerCheckpointIDArr.Clear();
            AudioSourceManager. isChange = true;
            AudioSourceManager.type = (int)AudioSourceManager.DefaultType.GameStart;
            Close(true);

            if (Player.Entrystatus == 1)
            {
                Window<EmailTwoWnd>.Instance.Open();
            }
            else
            {
                Window<UploadPrintXinWnd>.Instance.Open();
            }

        }
        else
        {
            Window<GameStartWnd>.Instance.Show();
            this.Hide();
            AudioSourceManager.isChange = true;
            AudioSourceManager.type = (int)AudioSourceManager.DefaultType.GameStart;
        }
    }
    /// <summary>
    /// 打开弹幕设置
    /// </summary>
    /// <param name="go"></param>
    private void OpenBarragebtnClick(GameObject go)
    {
        // isSuc is set by ShowDanmu. Once it is true, the settings window no longer opens.
        if (!isSuc)
        {
            if (!Window<SettingBarrageUI>.Exist)
            {
                Window<SettingBarrageUI>.Instance.Open();
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("不能重复发送弹幕", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 赠送鲜花
    /// </summary>
    /// <param name="go"></param>
    private void FlowerBtnClick(GameObject go)
    {
        // Without flowers, a gift costs the diamond price of item 300. When the player has less
        // than that, the recharge shop is offered instead.
        if (Player.Flowers < 1)
        {
            if (Player.Diamond < (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds)
            {
                Window<MessageBoxWnd>.Instance.Show("对不起您的钻石不足,是否前往充值？");
                // On OK, this hides the run window and this popup, opens the shop on its diamond
                // tab, and hides all three tab buttons so only recharge is reachable.
                Window<MessageBoxWnd>.Instance.OnClickedOk = (gos) =>
                {
                    Window<UploadGameRunWnd>.Instance.Hide();
                    this.Hide();
                    Global.IsOpenGame = 5;
                    Window<ShoppingWnd>.Instance.Close(true);
                    if (!Window<ShoppingWnd>.Exist)
                    {
                        Window<ShoppingWnd>.Instance.Open();
                    }
                    Window<ShoppingWnd>.Instance.ZuanShiBtnClick(null);
                    //钻石按钮设置为不显示
                    Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject.SetActive(false);
                    //冶子按钮设置为不显示
                    Window<ShoppingWnd>.Instance.mYeZiBtn.gameObject.SetActive(false);
                    //道具按钮设置为不显示
                    Window<ShoppingWnd>.Instance.mDaoJuBtn.gameObject.SetActive(false);
                };
            }
            else
            {
                //再次赠送
                MainScript.FlowerType = 5;
                string _key = "消耗钻石X ";
                _key = LocalizationUtil.getKey(_key);
                Window<MessageBoxWnd>.Instance.Show(_key+Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds, MessageBoxWnd.StyleExt.Alpha);
                // Type 1 marks a diamond-paid gift and type 0 below marks a flower-paid one. The
                // two packets differ only in this value.
                sbyte _type = 1;
                AddFlowersCTOS data = new AddFlowersCTOS(Player.EnemyId, 1, _type, 2, 0);
                LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
            }
        }
        else
        {
            MainScript.FlowerType = 5;
            sbyte _type = 0;
            AddFlowersCTOS data = new AddFlowersCTOS(Player.EnemyId, 1, _type, 2, 0);
            LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
        }
        
        // Redraws the text and button straight away, before any confirmation. RefershFlowers
        // redraws them again once the gift is counted.
        InitUI();
    }
    /// <summary>
    /// 关注
    /// </summary>
    /// <param name="go"></param>
    private void HeadPortraitBtnClick(GameObject go)
    {
        // "Box" shows an author already followed: a follow request is sent only while it is hidden.
        if (!Control("Box").activeSelf)
        {
            AddFollowCTOS data = new AddFollowCTOS(Player.EnemyId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show( "已经关注" + User.Attackname, MessageBoxWnd.StyleExt.Alpha);
        }
    }
    /// <summary>
    /// 展示关注状态
    /// </summary>
    /// <param name="isFollow"></param>
    internal void ShowFollow(bool isFollow)
    {
        Control("Box").SetActive(isFollow);
    }
    /// <summary>
    /// 展示是否发送成功弹幕判断条件
    /// </summary>
    /// <param name="isSuccess"></param>
    internal void ShowDanmu(bool isSuccess)
    {
        isSuc = isSuccess;
    }
    /// <summary>
    /// 更新鲜花
    /// </summary>
    internal void RefershFlowers()
    {
        // Runs once per confirmed gift, after GlobalPointShopManager.SendFlowers has spent a flower
        // if any were left, otherwise the diamond price of item 300.
        Player.GiveFlowerNum++;
        InitUI();
        showXianHua();
    }
    /// <summary>
    /// 是否显示赠送钻石或鲜花
    /// </summary>
    /// <param name="go"></param>
    private void showNowType(GameObject go,UILabel f)
    {
        // Without flowers, the button switches to the diamond look and shows the diamond
        // price instead of the flower count.
        if (Player.Flowers < 1)
        {
            go.GetComponent<UISprite>().spriteName = "Icon_06";
            go.transform.localScale = new Vector3(0.8f, 0.8f);
            // The background's 1.6 scale sits under the button's 0.8, so it renders at 1.28 times
            // its own size.
            go.transform.FindChild("GiveFlowerBG").localScale = new Vector3(1.6f, 1.6f);
            go.transform.FindChild("GiveFlowerBG").gameObject.SetActive(true);
            f.text = "X " + Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
        }
        else
        {
            f.text = "X " + Player.Flowers;
            f.transform.localScale = new Vector3(1.2f, 1.2f);
        }
    }
    /// <summary>
    /// 调用鲜花
    /// </summary>
   private void showXianHua()
    {
        mXianHua.SetActive(true);
        // Read before AddComponent so that the existing component, not the new one, supplies the
        // curve. XianHua must already carry a TweenRotation.
        TweenRotation nowTween = mXianHua.GetComponent<TweenRotation>();

        // Each gift adds a fresh tween that turns 0 to 240 degrees about z over 1.4 seconds and
        // calls DesTween when done.
        TweenRotation tween = mXianHua.AddComponent<TweenRotation>();
        tween.from = new Vector3(0, 0, 0);
        tween.to = new Vector3(0, 0, 240);
        tween.duration = 1.4f;
        tween.callWhenFinished = "DesTween";
        tween.onFinished.Add(new EventDelegate(DesTween));
        tween.animationCurve = nowTween.animationCurve;
        tween.Play(true);
        mNowTween = tween;
    }
    private void DesTween()
    {
        // Destroys only the added tween, leaving the template in place for the next gift.
        GameObject.Destroy(mNowTween);
        mXianHua.SetActive(false);
    }
}
