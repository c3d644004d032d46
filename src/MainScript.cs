/*
 * Entry component that boots the app and drives per-frame work. Awake loads the global config,
 * seeds the pause timestamp, loads world data and calls InitComponent, which sets the static
 * Instance and attaches helper components. Start sets up recharge, resends saved orders per
 * platform, starts the latch manager and opens the login window if it is absent. Update shows
 * queued ladder messages, checks the socket, advances Player.NowTime, drains the main-thread queue
 * and runs due delayed calls. The quit and pause hooks shut down and forward state.
 */
using System;
using UnityEngine;

/// <summary>
/// 主脚本入口
/// </summary>
public class MainScript : MonoBehaviour
{
	#region 成员方法
	/// <summary>
	/// 唤醒
	/// </summary>
	private void Awake()
	{

		// 初始化全局Global
		object o = Resources.Load("global");
		// Resources.Load returns null when no asset named global is found, and o.ToString() would
		// then throw, stopping Awake before the later setup.
		GlobalConfig.init(o.ToString());

		//判断应用程序暂停时间
		PauseDetectionUtil.timeStamp = PauseDetectionUtil.GetTimeStamp(true);

		// 配置数据加载
		WorldConfig.loadData();


        Global.ImgPath = Application.dataPath + "\\Atlas\\Resources\\zhuceyindao\\ee_03.png";

		// 初始化组件
		this.InitComponent();
	}

	/// <summary>
	/// 初始化组件
	/// </summary>
	public void InitComponent()
	{
		Instance = this;
		// Each component is added only when this GameObject lacks it, so a second call adds no
		// duplicates. An exception stops the remaining additions and is only logged.
		try
		{
			if (this.gameObject.GetComponent<CoroutinesManager>() == null)
				this.gameObject.AddComponent<CoroutinesManager>();

			if (this.gameObject.GetComponent<AudioSourceManager>() == null)
				this.gameObject.AddComponent<AudioSourceManager>();

			if (this.gameObject.GetComponent<TalkingDataHelper>() == null)
				this.gameObject.AddComponent<TalkingDataHelper>();

			if (this.gameObject.GetComponent<Test>() == null)
				this.gameObject.AddComponent<Test>();

			if (this.gameObject.GetComponent<GooglePlayShopping>() == null)
                this.gameObject.AddComponent<GooglePlayShopping>();

			if (this.gameObject.GetComponent<MI>() == null)
				this.gameObject.AddComponent<MI>();

			// 返回按键管理组件
			if (this.gameObject.GetComponent<ReturnManager>() == null)
				this.gameObject.AddComponent<ReturnManager>();

			if (this.gameObject.GetComponent<PublicMethod>() == null)
				this.gameObject.AddComponent<PublicMethod>();

			if (this.gameObject.GetComponent<IOSAlbumCamera>() == null)
                this.gameObject.AddComponent<IOSAlbumCamera>();

            if (this.gameObject.GetComponent<IOSPurchaseUtil>() == null)
                this.gameObject.AddComponent<IOSPurchaseUtil>();

			if (this.gameObject.GetComponent<HwPayUtil>() == null)
				this.gameObject.AddComponent<HwPayUtil>();
		}
		catch (Exception e)
		{
			Log4NetUitl.Logs(LevelLog.ERROR, "==MainScript==InitComponent()==Error==" + e.Message);
		}
	}

    private void CheckSocket()
    {
        Player.checkLinkReadAndWrite();
    }

    /// <summary>
    /// 启动开始
    /// </summary>
    private void Start()
	{
		// An exception in any step skips the steps after it, including opening the login window,
		// and is only logged.
		try
		{
			// init Recharge
			GlobalRecharge.init();

			// Push setup and the resend of the saved order file run only on Android when
			// Global.login_type contains "2". On iPhone only IosOrder.xml is resent. Other
			// platforms skip both.
			if(Application.platform == RuntimePlatform.Android)
			{
				if(Global.login_type.Contains("2"))
				{
					// Google Push Init
					GooglePushManager.init();

                    //上传本地保存离线订单
                    OrderSendTool.SendGoogleOrder("GoogleOrder.xml");
            }
			}
			else if (Application.platform == RuntimePlatform.IPhonePlayer)
			{
				OrderSendTool.SendIOSOrder("IosOrder.xml");
			}

            DownLatchManager.startLatch();

            // 启动场景地图
            if (!Window<GameLoginWnd>.Exist)
				Window<GameLoginWnd>.Instance.Open();
        }
		catch (Exception e)
		{
			Log4NetUitl.Logs(LevelLog.ERROR, "==MainScript==Start()==Error==" + e.Message);
		}
	}
	/// <summary>
	/// Hands the first entry of LadderWnd.contents to RollMessage; an empty list does nothing.
	/// </summary>
	private void showRollMessage()
    {
        if (Window<LadderWnd>.Instance.contents.Count!=0 )
        {

            Window<LadderWnd>.Instance.RollMessage(Window<LadderWnd>.Instance.contents[0]);
        }

    }

    private void showTip()
    {
        if (Window<WaitingWnd>.Instance.contents.Count != 0)
        {

            Window<WaitingWnd>.Instance.RollMessage(Window<WaitingWnd>.Instance.contents[0]);
        }
    }
    /// <summary>
    /// 帧执行方法
    /// </summary>
    private void Update()
    {
        if (Window<LadderWnd>.Exist)
        {
            // A roll message starts only when none is showing and at least one is queued.
            if (!Window<LadderWnd>.Instance.isShow && Window<LadderWnd>.Instance.contents.Count>0)
            {
                showRollMessage();
            }
        }

        if (Global.IsOpenSocket)
        {
            CheckSocket();
            
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Home))
            {
                PlayerPrefs.SetInt("Doad", Player.Gode);
                PlayerPrefs.SetInt("Leaf", Player.Leave);
                PlayerPrefs.SetInt("Phy", Player.Physical);
                PlayerPrefs.SetInt("Dia", Player.Diamond);
            }
        }
        //秒数
        Player.NowTime = Player.NowTime.AddMilliseconds(Time.deltaTime*1000);
		// This call sits in its own try, so an exception from the queued work is logged and
		// DelayDo still runs this frame.
		try
		{
			ThreadQueueManager.mainThreadExecute();
		}
		catch (Exception e)
		{
			Log4NetUitl.unityLogError("===" + e.Message);
		}
		// Delayed calls (DelayDo.DelayDoWithTime) fall due here, once a frame.
		DelayDo.DoDelayDo();
	}

	#endregion 成员方法


	#region 成员变量
	/// <summary>
	/// 主脚本实例
	/// </summary>
	public static MainScript Instance = null;


	#endregion 成员变量

    /// <summary>
    /// On quit, the socket is closed first, then sign-out runs, then the latch thread is closed.
    /// </summary>
    private void OnApplicationQuit()
    {
        Log4NetUitl.unityLog("游戏退出！");
        SocketMessage.CloseSocket(true);
        GooglePushManager.GoogleSignOut();
        DownLatchManager.CloseLatchThread();
        
    }
    void OnApplicationPause(bool isPause)
    {
        PauseDetectionUtil.OnPause(isPause);
    }

    public static int FlowerType = 0;

}
