/*
 * Window for typing a barrage message. OnOpen wires the send and close buttons each time the
 * window opens, and sending posts the input text for the current id. Closing also calls
 * UploadGameRunWnd.closBarrge when no result or flowers window is open.
 */
using UnityEngine;

public class SettingBarrageUI : Window<SettingBarrageUI>
{
	private UIInput mSearch;//搜索input，搜索页面的文本框
	private GameObject mSearchBtn;//搜索按钮
	private GameObject mSerchCloseBtn;

	public override string PrefabName
	{
		get { return "SettingBarrageUI"; }
	}
    /// <summary>
    /// 添加 搜索初始化
    /// </summary>
    /// <returns></returns>
	protected override bool OnOpen()
	{
		Init();
		return base.OnOpen ();
	}
    /// <summary>
    /// 添加 搜索初始化
    /// </summary>
	void Init()
	{
		mSearch = Control("Search").GetComponent<UIInput>();	
		mSerchCloseBtn = Control("SerchCloseBtn");
		mSearchBtn = Control("SearchBtn");
        UIEventListener.Get(mSearchBtn).onClick=Search_Click;
        UIEventListener.Get(mSerchCloseBtn).onClick=SerachClose_Click;
	}

	void Search_Click(GameObject go)
	{ 
		// Empty input only shows a prompt; otherwise the text is sent with Player.CurrentId, and
		// the input is left as typed.
		if(mSearch.value == string.Empty)
		{
			Window<MessageBoxWnd>.Instance.Show("请输入弹幕消息", MessageBoxWnd.Style.OK);
		}
		else
		{
			AddUploadBarrageCTOS mAddUploadBarrageCTOS=new AddUploadBarrageCTOS(Player.CurrentId,mSearch.value);
	   		LinkWriteOnlyPacket.writePacket(Player.Ip, mAddUploadBarrageCTOS.getWriteData());
		}
	}
	
    /// <summary>
    /// 关闭输入弹幕的界面
    /// </summary>
    /// <param name="go"></param>
    void SerachClose_Click(GameObject go)
    {
        Close(true);
        // closBarrge runs only while UploadGameRunWnd exists and none of LevelSucceedWnd,
        // LevelFailureWnd or FlowersWnd does.
        if (Window<UploadGameRunWnd>.Exist && !Window<LevelSucceedWnd>.Exist && !Window<LevelFailureWnd>.Exist && !Window<FlowersWnd>.Exist)
        {
            Window<UploadGameRunWnd>.Instance.closBarrge();
            
           
        }
    }
	}
