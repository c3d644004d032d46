/*
 * Drives the player's self-made level record screen. OnOpen looks up the controls and wires the
 * buttons, then loads state from the player's self-card manager: the upload allowance, the level
 * type and name, and the list of levels with their flower prices. Each level tile added through
 * MapPointInit is named by its upload id. Deletion reads those names back from the selected tiles
 * and sends them through the manager once the player confirms, and De later removes the matching
 * tiles. A flower price change runs SetMoney, then OKSettingEvent, then CallSet with the result
 * code, and IngFlower holds the level being changed across those calls.
 */
using Assets.Script.Common;
using UnityEngine;
using System.Collections.Generic;
using Assets.Script.IO.Event;

public  class UploadRecordWnd : Window<UploadRecordWnd> {
    //父物体
    private GameObject _uploadRecordMesPanel;
    //子物体
    public GameObject _recordUIGrid;
    //可上传物体
    public int CanUploadNum =0;

    /// <summary>
    /// The control named 00; while it exists, GoPostation shifts every tile one slot along the
    /// layout.
    /// </summary>
    private GameObject _canUploadObj;
    //删除按钮
    private GameObject _recordDeleteBtn;
    //关卡排行榜按钮
    private GameObject _pointPack;
    //关闭窗口按钮
    private GameObject _recordCloseBtn;
    //鲜花数量
    private UILabel mZanNum;
    //鲜花按钮
    private GameObject mZanSprite;
    //男人个数
    private UILabel mManNum;
    //关卡名字
    private UILabel mUploadName;
    //关卡分类
    private UILabel mType;
    //点击分类按钮
    private GameObject mTypeBtn;
    //关卡分类ICON
    private UISprite mTypeSprite;
    //点击修改关卡名字按钮
    private GameObject mNameBtn;
    //输入关卡名字
    private UIInput mInputName;
    //关卡地图UI
    public UploadMapUIWnd ChooseMapUI;
    //货币购买专属设置页面
    private GameObject MoneySettingUI;
    //设置页面显示数字
    private UIInput SettingLevelInput;
    //数字-1按钮
    private GameObject CutLevelBtn;
    //数字+1按钮
    private GameObject AddLevelBtn;
    //取消设置按钮
    private GameObject CancelSettingBtn;
    //确定设置按钮
    private GameObject OKSettingBtn;
    //关闭改名字界面
    private GameObject mChangeNemaClose;
    //挑战榜
    private GameObject mRankingBtn;
    //保存自制关卡名字
    public string uploadLabel;
    //当前操作的关卡
    private UploadFlower_Struct IngFlower;
    //关卡列表
    public List<UploadFlower_Struct> UpLoadFlowerList;
    //每页固定按钮
    public const int COUNT = 5;
    //是否取消按钮被按下
    public bool isCancel=false;
    //记录地图数据
	private List<GameObject> _recordObj = new List<GameObject> ();
    //记录被删除的自制关卡ID
	private List<int> _rRDID=new List<int>();

	public List<GoodsList_Struct> GoodsArray = new List<GoodsList_Struct>();
    public override string PrefabName {
		get { return "UploadRecordWnd"; }
	}
	
	/// <summary>
	/// Init must come first, because InitClick and InitFarData use the controls it finds, and the
	/// two labels below exist only once Init has looked them up.
	/// </summary>
	protected override bool OnOpen()
	{
        Init();
        InitClick();
        InitFarData();
        mZanNum.text = Player.FabulousCount.ToString();
        mManNum.text = Player.Dek.ToString();
                return base.OnOpen();
	}
	
	private void Init() {
        GetAch();
		mZanNum = Control ("ZanNum").GetComponent<UILabel>();
		mZanSprite = Control ("ZanSprite");
		mManNum = Control ("ManNum").GetComponent<UILabel>();
		mUploadName = Control ("UploadName").GetComponent<UILabel>();
		mTypeBtn = Control ("TypeBtn");
        
        _recordCloseBtn = Control("RecordUIBtnClose");
        _recordCloseBtn.SetActive(false);
        _recordDeleteBtn = Control("UploadRecordBtn");
        _pointPack = Control("PointPack");
        _recordUIGrid = Control("UploadRecordMes");        
        _uploadRecordMesPanel = Control("UploadRecordMesPanel");
        _uploadRecordMesPanel.AddComponent<RecordSlidingAdd>();
        Control("UploadName").GetComponent<UILabel>().text = string.Empty;
        MoneySettingUI = Control("MoneySettingUI");
        SettingLevelInput = Control("SettingLevelInput").GetComponent<UIInput>();
        // Integer validation keeps most non-digit input out of the price field; OnInputChange
        // still clamps the value and handles whatever gets through.
        SettingLevelInput.validation =UIInput.Validation.Integer;
        CutLevelBtn = Control("CutLevelBtn");
        AddLevelBtn = Control("AddLevelBtn");
        CancelSettingBtn = Control("CancelSettingBtn");
        OKSettingBtn = Control("OKSettingBtn");
        //改名字界面关闭按钮
        mChangeNemaClose = Control("ChangeNemaClose");

        _canUploadObj = Control ("00");
        _canUploadObj.AddComponent<CanUploadWnd>();
        //鲜花状态
        if (Player.IsXianHua)
        {
            // A pending flower notice makes the flower button pulse; openFlowers stops the tween
            // and clears the flag.
            mZanSprite.GetComponent<TweenColor>().enabled = true;
        }
        mRankingBtn = Control("RankingBtn");
        
	}
	
	private void InitClick()
	{
        // The name button is looked up here rather than in Init; every other button wired below
        // was found in Init, so this must run after it.
        mNameBtn = Control("NameBtn");
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(_recordCloseBtn, 1.0f));
        UIEventListener.Get(_recordDeleteBtn).onClick= RecordDeleteBtn;
        UIEventListener.Get(_pointPack).onClick = PointBtn;
        UIEventListener.Get(_recordCloseBtn).onClick = RecordCloseBtn;
		UIEventListener.Get (mTypeBtn).onClick = TypeBtnClick;
		UIEventListener.Get (mNameBtn).onClick = openNameChange;
		UIEventListener.Get(mZanSprite).onClick = openFlowers;

        UIEventListener.Get(CutLevelBtn).onClick = CutLevelEvent;
        UIEventListener.Get(AddLevelBtn).onClick = AddLevelEvent;
        UIEventListener.Get(CancelSettingBtn).onClick = CancelSettingEvent;
        UIEventListener.Get(OKSettingBtn).onClick = OKSettingEvent;
        EventDelegate.Add(SettingLevelInput.onChange, OnInputChange);
        //改名字界面关闭按钮
        UIEventListener.Get(mChangeNemaClose).onClick = CloseName;
        //挑战榜
        UIEventListener.Get(mRankingBtn).onClick = RankingBtnClick;
    }
    //挑战榜
    private void RankingBtnClick(GameObject go)
    {
        // Opens the ranking window only if none exists, then hides this one; the ranking window
        // shows it again when it closes.
        if (!UploadRankingWnd.Exist)
        {
            Window<UploadRankingWnd>.Instance.Open();
        }
        Hide();
    }
    private void InitFarData()
	{
        // The manager is opened for this window before its allowance, type, label and flower list
        // are read.
        Player.getPlayerSelfCardManager().open(SelfCardEnum.UploadRecordWnd);
         CanUploadNum = Player.getPlayerSelfCardManager().allowUploadNum;
		MsUnlockRecord ();
		Window<ClassificationUIWnd>.Instance.uploadType = Player.getPlayerSelfCardManager().SelfCardType;
		uploadLabel = Player.getPlayerSelfCardManager ().UploadLable;
	    // uploadLabel is set on the line above because GetUploadType writes it into the name
	    // label.
	    GetUploadType(Player.getPlayerSelfCardManager().SelfCardType);
        UpLoadFlowerList = Player.getPlayerSelfCardManager().UpLoadFlowerList;

	}
    /// <summary>
    /// 打开改名字界面
    /// </summary>
    private void openNameChange(GameObject go)
	{
		Control ("ChangeNemaUI").SetActive (true);
		mInputName = Control ("InputName").GetComponent<UIInput>();
		UIEventListener.Get (Control ("ChangeBtn")).onClick = SureBtn;
	}
	//修改关卡分类时调用此方法
	public void  GetUploadType(int uploadType)
	{
		mTypeSprite = Control("TypeIcon").GetComponent<UISprite>();

		// GetItem is looked up twice. The icon changes only when the type has one, otherwise the
		// previous sprite stays.
		if (mTypeSprite != null && Singleton<ScreensManager>.Instance.GetItem(uploadType).Icon!=null)
		{
			mTypeSprite.spriteName = Singleton<ScreensManager>.Instance.GetItem(uploadType).Icon;
		}
		Control ("UploadName").GetComponent<UILabel>().text = uploadLabel;
    }
	
	/// <summary>
	/// 确定
	/// </summary>
	private void SureBtn(GameObject go)
	{
		// Checks run in order: empty input, a name equal to the current one, then a length of 1 to
		// 5 characters. Each has its own message and an early return, and a rejected name leaves
		// the panel open.
		string text = mInputName.value;
		if(text == null || text.Equals(string.Empty))
		{
		    Window<MessageBoxWnd>.Instance.Show("关卡名字为空不能修改", MessageBoxWnd.Style.OK);
			return;
		}
		if(text.Equals(uploadLabel))
		{
            Window<MessageBoxWnd>.Instance.Show("关卡名字和原来的一样不需要进行修改", MessageBoxWnd.Style.OK);
			return;
		}
		if(text.Length < 1 || text.Length > 5)
		{
            Window<MessageBoxWnd>.Instance.Show("关卡名字长度不符合规则", MessageBoxWnd.Style.OK);
			return;
		}
		// The result is read from the manager's isuploadtype flag right after the call. On
		// success, uploadLabel, the manager's UploadLable and the label text all take the new
		// name; on failure the label is reset to the old name.
		Player.getPlayerSelfCardManager().UpdateUploadType(2,0,mInputName.value);
		if (Player.getPlayerSelfCardManager().isuploadtype)
		{
			Window<MessageBoxWnd>.Instance.Show("修改成功", MessageBoxWnd.Style.OK);
			uploadLabel = mInputName.value;
			Player.getPlayerSelfCardManager().UploadLable = mInputName.value;
			Control ("UploadName").GetComponent<UILabel>().text = mInputName.value;

		}
		else
		{
			Control ("UploadName").GetComponent<UILabel>().text = uploadLabel;
            Window<MessageBoxWnd>.Instance.Show("修改失败", MessageBoxWnd.Style.OK);			
		}
		// Either outcome closes the name panel.
		Control ("ChangeNemaUI").SetActive (false);
	}
	/// <summary>
	/// 关闭改名字页面
	/// </summary>
	private void CloseName(GameObject go)
	{
		// mInputName is set in openNameChange, so this needs the name panel to have been opened
		// first.
		Control ("ChangeNemaUI").SetActive (false);
		mUploadName.text = uploadLabel;
		mInputName.value = string.Empty;
	}
    /// <summary>
    /// 关卡排行榜
    /// </summary>
    /// <param name="go"></param>
    private void PointBtn(GameObject go)
    {
        Hide();
        if (!Window<UploadPointWnd>.Exist)
        {
            Window<UploadPointWnd>.Instance.Open();
        }
    }
    /// <summary>
    /// 关闭UI
    /// </summary>
    /// <param name="go"></param>
    private void RecordCloseBtn(GameObject go)
    {
        // Closing also closes the manager's state for this window and returns to GameStartWnd.
        Close(true);
        Player.getPlayerSelfCardManager().Close(SelfCardEnum.UploadRecordWnd);
        Window<GameStartWnd>.Instance.Show();
    }
    /// <summary>
    /// 删除按钮
    /// </summary>
    /// <param name="go"></param>
    private void RecordDeleteBtn(GameObject go)
    {
        // Rebuilds the id list on every press. Each tile whose UploadMapUIWnd has YesOrNo set
        // contributes its name, which MapPointInit set to the upload id. Tiles without the
        // component are skipped.
        _rRDID.Clear();
        if(_recordObj == null)
        {
            return;
        }
        for (int i=0;i< _recordObj.Count;i++)
        {            
            UploadMapUIWnd uws = _recordObj[i].GetComponent<UploadMapUIWnd>();
            if(uws == null)
            {
               continue;
            }
            if (uws.YesOrNo)
            {
                _rRDID.Add(System.Convert.ToInt32(_recordObj[i].name));                
            }          
        }

        // With nothing selected, the player sees a prompt and no listener is registered.
        if (_rRDID.Count == 0)
        {
            Window<MessageBoxWnd>.Instance.ShowUp("选择删除的关卡");
            return;
        }
        // The ids collected above reach the manager in DeletRecordEvent, which runs when
        // EventManager raises DeletRecordEvent. The OK handler only lays out the grid again.
        EventManager.Ins.addEventListener(EventManager.DeletRecordEvent, DeletRecordEvent);
        Window<MessageBoxWnd>.Instance.Showtype("是否确定删除", 1305);
        Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject goa) =>
        {
            _recordUIGrid.GetComponent<UIGrid>().Reposition();
            _recordUIGrid.GetComponentInParent<UIPanel>().Refresh();            
		};
	}
    private void DeletRecordEvent(EventW ev)
    {
        Player.getPlayerSelfCardManager().DeletRecord(_rRDID);
    }
	public void MsUnlockRecord()
	{
        Player.getPlayerSelfCardManager().UnlockedProperty(_canUploadObj);
	}
	/// <summary>
	/// Runs after a deletion. It refreshes the allowance and unlock state, clears every tile's
	/// selection, and destroys the tiles whose id is in _rRDID.
	/// </summary>
	public void De()
	{
        Window<MessageBoxWnd>.Instance.Show("删除成功");
        CanUploadNum = Player.getPlayerSelfCardManager().allowUploadNum;
        Player.getPlayerSelfCardManager().MUnlockRecord(CanUploadNum, _canUploadObj);
        for (int i = 0; i < _recordObj.Count; i++)
        {
            if (_recordObj == null)
            {
                break;
            }
            UploadMapUIWnd uws = _recordObj[i].GetComponent<UploadMapUIWnd>();
            uws.YesOrNo = false;
            uws.RInit();
            for (int j=0;j < _rRDID.Count;j++)
            {
                if (_rRDID[j] == int.Parse(_recordObj?[i].name))
                {
                    Destroy(_recordObj?[i]);
                    _recordObj.Remove(_recordObj[i]);
                    // Removing a tile shifts the later ones down one index, so i steps back to
                    // revisit the same index; the inner loop stops at the first match.
                    i--;
                    break;
                }
            }
        }
        // Once the tiles are gone, the scroll view is reset and the grid is re-enabled so the
        // remaining tiles are laid out again.
        _uploadRecordMesPanel.GetComponent<UIScrollView>().ResetPosition();
        //判断是否有不同类型的物体
        Player.getPlayerSelfCardManager().RefreshMapUI(_recordUIGrid);
        _recordUIGrid.GetComponent<UIGrid>().enabled = true;

    }
	/// <summary>
	/// 设置地图自制UI的坐标
	/// </summary>
	/// <param name="num">Number.</param>
	/// <param name="go">Go.</param>
	public void GoPostation(int num, GameObject go)
	{
		if(_canUploadObj != null)
		{
			num ++;
		}
		int shangXia = (num+1) % 2;
		float z = 0;
		float y = 0;
		if(shangXia != 0)
		{
			y -= ((num+1)/2)*310;
		}
		else
		{
			z = 480;
			y -= ((num+1)/ 2-1) * 310;
		}
		go.transform.localPosition = new Vector3 (z,y);
	}

    /// <summary>
    /// The tile's name is its upload id, which RecordDeleteBtn and De parse back to an int. The
    /// tile also goes into _recordObj, the list those methods walk.
    /// </summary>
    public void MapPointInit(SelfCardTexture2D selfCard)
    {
        GameObject go = Instantiate((Resources.Load("UploadMapWnd"))) as GameObject;        
        go.transform.parent = _recordUIGrid.transform;
        go.transform.localScale = Vector3.one;
        go.AddComponent<UploadMapUIWnd>();
        go.name = selfCard.getSelfCardBean().UploadId+"";
        UploadMapUIWnd uws = go.GetComponent<UploadMapUIWnd>();
        //判断UIGrid的值
        _recordUIGrid.GetComponent<UIGrid>().Reposition();
        _recordUIGrid.GetComponentInParent<UIPanel>().Refresh();        
        uws.Init(selfCard.getBackgroudImange());
        _recordObj.Add(go);
    }
    //鲜花按钮
    private void openFlowers(GameObject go)
    {
        // Clears the flower notice set up in Init: the pulse stops, the colour goes back to white,
        // and the flag drops so the pulse does not restart on the next open.
        if (Player.IsXianHua)
        {
            mZanSprite.GetComponent<TweenColor>().enabled = false;
            mZanSprite.GetComponent<UISprite>().color = Color.white;
            Player.IsXianHua = false;
        }
        // Marks FlowerWnd as the view being opened; the ranking window uses 5 for the same global.
        Global.SeeOpenType = 2;
        if (!Window<FlowerWnd>.Exist)
        {
            Window<FlowerWnd>.Instance.Open();
        }
    }
    //关卡分类按钮
    private void TypeBtnClick(GameObject go) 
    {
        Window<ClassificationUIWnd>.Instance.Open();
    }
    //改变鲜花数量
    public void CallSet(sbyte callType)
    {
        if (callType == 0)
        {
            if (IngFlower != null)
            {
                IngFlower.FlowerNum = isCancel ? 0 : int.Parse(SettingLevelInput.value);
            }
            
        }
        else
        {
            string mesgae="失败";
            switch (callType)
            {
                case 1:
                    mesgae = "自制关卡ID错误";
                    break;
                case 2:
                    mesgae = "鲜花数量错误";
                    break;
                case 3:
                    mesgae = "付费关卡达到上限";
                    break;
                case 4:
                    mesgae = "当前关卡已经是免费关卡";
                    break;
                case 5:
                    mesgae = "当前关卡已经是付费关卡";
                    break;
                case 6:
                    mesgae = "当前关卡不存在";
                    break;
                case 7:
                    mesgae = "当前关卡已被冻结！";
                    break;
            }
            Window<MessageBoxWnd>.Instance.ShowType(mesgae, MessageBoxWnd.Style.OK, MessageBoxWnd.StyleExt.Solid, false);
        }
        IngFlower = null;
        Player.getPlayerSelfCardManager().RefreshMapUI(_recordUIGrid);
    }
    //设置鲜花UI调用点
    public void SetMoney(int mapId)
    {
        // Starts a price change for mapId with the input reset to 1. If a different level is still
        // in progress, the change aborts and that level is released.
        isCancel = false;
        SettingLevelInput.value = "1";
        if (IngFlower!=null&& IngFlower.UploadId != mapId)
        {
            Window<MessageBoxWnd>.Instance.Show("当前正在操作其他关卡对象");
            IngFlower = null;
            return;
        }
        // One pass counts the levels that already have a price and finds the target; a missing
        // target aborts.
        int count=0;
        foreach (var item in UpLoadFlowerList)
        {
            if (item.FlowerNum > 0)
            {
                count++;
            }
            if (item.UploadId == mapId)
            {
                IngFlower = item;
            }
        }
        if (IngFlower == null)
        {
            Window<MessageBoxWnd>.Instance.Show("当前自制关卡列表中找不到该对象");
            IngFlower = null;
            return;
        }
        // A level that already has a price is offered a reset instead. OK sets isCancel and
        // requests price 0, so CallSet then stores 0; Cancel releases IngFlower.
        if (IngFlower.FlowerNum > 0)
        {
            Window<MessageBoxWnd>.Instance.Show("当前关卡已经是献花关卡，是否将本关卡设置为普通关卡");
            Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject go) =>
            {
                isCancel = true;
                SettingLevelInput.value = 0 + "";
                Player.getPlayerSelfCardManager().SetUploadFlower(mapId, 0);
            };
            Window<MessageBoxWnd>.Instance.OnClickedCancle = (GameObject go) =>
            {
                IngFlower = null;
            };
            return;
        }
        // The limit is a fifth of the list, rounded down. With 12 levels, 12/5 is 2, so a third
        // priced level is refused; with fewer than 5 levels the limit is 0.
        if (count >= UpLoadFlowerList.Count/COUNT)
        {
            Window<MessageBoxWnd>.Instance.Show("当前付费关卡已经达到上限，不能再设置了");
            IngFlower = null;
            return;
        }
        // Only the settings panel opens here; OKSettingEvent sends the price.
        MoneySettingUI.SetActive(true);
    }
    private void OKSettingEvent(GameObject go)
    {       
        // IngFlower must already have been set by SetMoney. The price is the entered value, which
        // the handlers below keep between 1 and 99.
        int mapId = IngFlower.UploadId;
        int num = int.Parse(SettingLevelInput.value);
        Player.getPlayerSelfCardManager().SetUploadFlower(mapId, num);
        MoneySettingUI.SetActive(false);
    }
    private void CancelSettingEvent(GameObject go)
    {
        IngFlower = null;
        MoneySettingUI.SetActive(false);
    }
    private void AddLevelEvent(GameObject go)
    {
        int count = int.Parse(SettingLevelInput.value);
        // Above 98 nothing changes, so the plus button stops at 99.
        if(count > 98)
        {
            return;
        }
        count +=1;
        SettingLevelInput.value = count + "";
    }
    private void CutLevelEvent(GameObject go)
    {
        int count = int.Parse(SettingLevelInput.value);
        // Below 2 nothing changes, so the minus button stops at 1.
        if (count < 2)
        {
            return;
        }
        count -= 1;
        SettingLevelInput.value = count + "";
    }
    private void OnInputChange()
    {
        // Text that is not a number makes Parse throw, and the catch resets the field to 1.
        try
        {
            // Clamps typed values into the range 1 to 99: for example, 150 becomes 99 and 0
            // becomes 1.
            int count = int.Parse(SettingLevelInput.value);
            if (count > 99)
            {
                SettingLevelInput.value = "99";
                
            }
            if (count < 1)
            {
                SettingLevelInput.value = "1";
            }
        }
        catch (System.Exception)
        {
            SettingLevelInput.value = "1";
        }
    }

	    /// <summary>
	    /// 请求服务端返回成就值
	    /// </summary>
	    private void GetAch()
		{
			byte[] writeData = new GiveRewardCTOS().getWriteData();
			LinkWriteOnlyPacket.writePacket(Player.Ip,writeData);
		}
}
