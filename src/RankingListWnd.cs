/*
 * Runs a leaderboard window with four tabs, selected by ClickType values 1, 3, 4 and 5. Opening it
 * requests the tab 1 list once and shows that tab; each other tab sends its own request the first
 * time it is clicked. updateRankList merges reply entries into a per-tab dictionary and ordered
 * list, then SetData builds missing rows with GetData and requests avatars for new rows through
 * SendHead. setHead passes returned image bytes to the matching row. Row placement and avatar
 * codes follow the current ClickType, not the reply's type.
 */
using System.Collections.Generic;
using UnityEngine;

public class RankingListWnd : Window<RankingListWnd>
{
	public GameObject mPersonageMessagePanel;
	public GameObject mPersonageMessage1;
	public GameObject mPersonageMessage2;
	public GameObject mPersonageMessage3;
	public GameObject mPersonageMessage4;
	
	public GameObject mBtnLikeList;
	private UILabel mBtnLikeListLabel1;

	public GameObject mBtnIntegralList;
	private UILabel mBtnIntegralListLabel1;

	public GameObject mBtnStraightList;
	private UILabel mBtnStraightListLabel1;

	public GameObject mBtnHitList;
	private UILabel mBtnHitLabel1;

	/// <summary>
	/// Current tab; GetRank, GetData and SendHead all read it, so it must be set before they run.
	/// </summary>
	public byte ClickType = 1;
	public GameObject mBtnClose;

	/// <summary>
	/// Each flag is set after its tab's first request and never cleared in this class, so each
	/// tab's list is requested at most once while the flag stays true.
	/// </summary>
	public bool IsBtnLike;
	public bool IsBtnIntegral;
	public bool IsBtnStraight;
	public bool IsBtnHit;

	private UILabel mMyRank1;
	private UILabel mMyRank3;
	private UILabel mMyRank4;
	private UILabel mMyRank5;

	/// <summary>
	/// Color for the labels of unselected tabs.
	/// </summary>
	private Color btnBlue = new Color(16.0f / 255.0f, 83.0f/ 255.0f, 169.0f / 255.0f, 1);

	//排行榜数据
	private List<int> mZanRankList = new List<int>();
	/// <summary>
	/// Keyed by rank; the matching list keeps ranks in order of first arrival and drives row
	/// creation.
	/// </summary>
	private Dictionary<int, RankingData_Struct> mZanRankDic = new Dictionary<int, RankingData_Struct>();

	private List<int> mHitRankList = new List<int>();
	private Dictionary<int, RankingData_Struct> mHitRankDic = new Dictionary<int, RankingData_Struct>();

	private List<int> mIntegralRankList = new List<int>();
	private Dictionary<int, RankingData_Struct> mIntegralRankDic = new Dictionary<int, RankingData_Struct>();

	private List<int> mStraightRankList = new List<int>();
	private Dictionary<int, RankingData_Struct> mStraightRankDic = new Dictionary<int, RankingData_Struct>();

	public override string PrefabName
	{
		get { return "RankingListWnd"; }
	}

	protected override bool OnOpen()
	{
		Init();
		BtnInit();
		// GetRank sends ClickType, which is 1 on a fresh instance; BtnLikeListClick then selects
		// tab 1 either way.
		if (!IsBtnLike)
		{
			GetRank();
			IsBtnLike = true;
		}
		BtnLikeListClick(mBtnLikeList);
		return base.OnOpen();
	}

	//初始化组件
	private void Init()
	{
		mMyRank1 = Control("MyRank1").GetComponent<UILabel>();
		// Tab 5 uses the label found as MyRank2 for the player's own rank, and PersonageMessage2
		// as its row container.
		mMyRank5 = Control("MyRank2").GetComponent<UILabel>();
		mMyRank3 = Control("MyRank3").GetComponent<UILabel>();
		mMyRank4 = Control("MyRank4").GetComponent<UILabel>();


		mPersonageMessage1 = Control("PersonageMessage1");
		mPersonageMessage2 = Control("PersonageMessage2");
		mPersonageMessage3 = Control("PersonageMessage3");
		mPersonageMessage4 = Control("PersonageMessage4");
		mBtnClose = Control("BtnClose");

		mBtnLikeList = Control("BtnLikeList");
		// The tab 5 button and its label are found under these control names.
		mBtnHitList = Control("BtnAgainstList");
		mBtnIntegralList = Control("BtnIntegralList");
		mBtnStraightList = Control("BtnStraightList");

		mBtnLikeListLabel1 = Control("BtnLikeListLabel1").GetComponent<UILabel>();
		mBtnHitLabel1 = Control("BtnCaifutListLabel1").GetComponent<UILabel>();
		mBtnIntegralListLabel1 = Control("BtnIntegralListLabel1").GetComponent<UILabel>();
		mBtnStraightListLabel1 = Control("BtnStraightListLabel1").GetComponent<UILabel>();

		mPersonageMessagePanel = Control("PersonageMessagePanel");

		Global.SeeOpenType = 5;
		
		Log4NetUitl.unityLog("您打开了排行榜", null);
	}

	//初始化按钮
	private void BtnInit()
	{
		AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mBtnClose, 1));

		UIEventListener.Get(mBtnLikeList).onClick = BtnLikeListClick;
		UIEventListener.Get(mBtnHitList).onClick = BtnAgainstListClick;
		UIEventListener.Get(mBtnIntegralList).onClick = IntegralListClick;
		UIEventListener.Get(mBtnStraightList).onClick = StraightListClick;
		UIEventListener.Get(mBtnClose).onClick = BtnCloseClick;
	}

	//点赞
	public void BtnLikeListClick(GameObject go)
	{
		ClickType = 1;
		showNow();
	}

	//积分
	public void IntegralListClick(GameObject go)
	{
		ClickType = 3;
		showNow();
		// showNow runs before the request so the tab switches at once; the request reads the
		// ClickType just set.
		if (!IsBtnIntegral)
		{
			GetRank();
			IsBtnIntegral = true;
		}
	}

	//连斩
	private void StraightListClick(GameObject go)
	{
		ClickType = 4;
		showNow();
		if (!IsBtnStraight)
		{
			GetRank();
			IsBtnStraight = true;
		}
	}

	//击杀
	public void BtnAgainstListClick(GameObject go)
	{
		ClickType = 5;
		showNow();
		if (!IsBtnHit)
		{
			GetRank();
			IsBtnHit = true;
		}
	}

	//界面显示控制
	private void showNow()
	{
		// Scrolls the list back to its start on every tab change.
		mPersonageMessagePanel.GetComponent<UIScrollView>().ResetPosition();
		
		// The selected tab button gets haoyou_03 and the others get haoyou_04. Only the selected
		// tab's container and own-rank label stay active. A ClickType outside 1, 3, 4 and 5 hides
		// all of them and leaves the label colors unchanged.
		mBtnLikeList.GetComponent<UISprite>().spriteName = ClickType == 1 ? "haoyou_03" : "haoyou_04";
		mBtnIntegralList.GetComponent<UISprite>().spriteName = ClickType == 3 ? "haoyou_03" : "haoyou_04";
		mBtnStraightList.GetComponent<UISprite>().spriteName = ClickType == 4 ? "haoyou_03" : "haoyou_04";
		mBtnHitList.GetComponent<UISprite>().spriteName = ClickType == 5 ? "haoyou_03" : "haoyou_04";
		
		mPersonageMessage1.SetActive(ClickType == 1);
		mPersonageMessage3.SetActive(ClickType == 3);
		mPersonageMessage4.SetActive(ClickType == 4);
		mPersonageMessage2.SetActive(ClickType == 5);
		
		mMyRank1.gameObject.SetActive(ClickType == 1);
		mMyRank3.gameObject.SetActive(ClickType == 3);
		mMyRank4.gameObject.SetActive(ClickType == 4);
		mMyRank5.gameObject.SetActive(ClickType == 5);
		
		// The selected label turns white with a shadow; the other three get btnBlue with no
		// effect.
		switch (ClickType)
		{
			case 1:
				mBtnLikeListLabel1.color = Color.white;
				mBtnLikeListLabel1.effectStyle = UILabel.Effect.Shadow;
				
				mBtnHitLabel1.color = (btnBlue);
				mBtnHitLabel1.effectStyle = UILabel.Effect.None;
				mBtnIntegralListLabel1.color = btnBlue;
				mBtnIntegralListLabel1.effectStyle = UILabel.Effect.None;
				mBtnStraightListLabel1.color = btnBlue;
				mBtnStraightListLabel1.effectStyle = UILabel.Effect.None;
				break;
				
			case 3:
				mBtnLikeListLabel1.color = (btnBlue);
				mBtnLikeListLabel1.effectStyle = UILabel.Effect.None;

				mBtnHitLabel1.color = (btnBlue);
				mBtnHitLabel1.effectStyle = UILabel.Effect.None;
				mBtnIntegralListLabel1.color = Color.white;
				mBtnIntegralListLabel1.effectStyle = UILabel.Effect.Shadow;
				mBtnStraightListLabel1.color = btnBlue;
				mBtnStraightListLabel1.effectStyle = UILabel.Effect.None;
				break;
				
			case 4:
				mBtnLikeListLabel1.color = (btnBlue);
				mBtnLikeListLabel1.effectStyle = UILabel.Effect.None;
				mBtnHitLabel1.color = (btnBlue);
				mBtnHitLabel1.effectStyle = UILabel.Effect.None;
				mBtnIntegralListLabel1.color = (btnBlue);
				mBtnIntegralListLabel1.effectStyle = UILabel.Effect.None;
				mBtnStraightListLabel1.color = Color.white;
				mBtnStraightListLabel1.effectStyle = UILabel.Effect.Shadow;
				break;
				
			case 5:
				mBtnLikeListLabel1.color = (btnBlue);
				mBtnLikeListLabel1.effectStyle = UILabel.Effect.None;
				
				mBtnHitLabel1.color = Color.white;
				mBtnHitLabel1.effectStyle = UILabel.Effect.Shadow;
				
				mBtnIntegralListLabel1.color = (btnBlue);
				mBtnIntegralListLabel1.effectStyle = UILabel.Effect.None;
				mBtnStraightListLabel1.color = (btnBlue);
				mBtnStraightListLabel1.effectStyle = UILabel.Effect.None;
				break;
				
		}
	}

	//向服务器请求排行榜数据
	private void GetRank()
	{
		// ClickType is passed straight through as the list type.
		GetRankingCTOS ctos = new GetRankingCTOS(ClickType);
		LinkWriteOnlyPacket.writePacket(Player.Ip, ctos.getWriteData());
	}

	//退出
	public void BtnCloseClick(GameObject go)
	{
		Close(true);
		// Closing returns to GameStartWnd; go must not be null because its name is logged.
		Window<GameStartWnd>.Instance.Show();
		Log4NetUitl.unityLog("按钮名称" + go.name,null);
	}

	//排行榜数据
	private GameObject mRankData;

	//显示具体排行榜数据
	public void GetData(int rank, RankingData_Struct rankingData)
	{
		// A new row is instantiated on every call. It is named after the RoleId, which SetData
		// uses to find existing rows and parses back into a long for SendHead.
		mRankData = Instantiate(Resources.Load("BtnPersonageMessage")) as GameObject;
		mRankData.name = rankingData.RoleId.ToString();
		
		// The container is chosen by the current ClickType; with any other value, the row stays at
		// the scene root.
		switch (ClickType)
		{
			case 1:
				SetObjectPos(mRankData, mPersonageMessage1);
				break;
			case 3:
				SetObjectPos(mRankData, mPersonageMessage3);
				break;
			case 4:
				SetObjectPos(mRankData, mPersonageMessage4);
				break;
			case 5:
				SetObjectPos(mRankData, mPersonageMessage2);
				break;
		}
		
		if (rankingData == null)
		{
			mRankData.SetActive(false);
			return;
		}
		mRankData.SetActive(true);

		var rankUI = mRankData.GetComponent<PersonageMessageUI>();
		if (rankUI == null)
		{
			// The component is added when the prefab lacks it, so setHead finds it on every row
			// built here.
			rankUI = mRankData.AddComponent<PersonageMessageUI>();
		}

		rankUI.updateUI(rank, rankingData, ClickType);
		rankUI.SetPhoto(rankingData);

		// Only the points tab gets the extra SetIntegral call.
		if (ClickType == 3)
		{
			rankUI.SetIntegral(3, rankingData);
		}
	}

	private void SetObjectPos(GameObject child, GameObject parent)
	{
		// Assigning transform.parent keeps the world transform, so scale and position are reset to
		// fit the container; the grid arranges rows later.
		child.transform.parent = parent.transform;
		child.transform.localScale = Vector3.one;
		child.transform.localPosition = Vector3.zero;
	}

	//设置当前玩家的排名
	public void setMyRank(Dictionary<int, RankingData_Struct> allRankDataMap, sbyte type)
	{
		// Each case takes the first entry whose Name equals Player.Name, so matching is by name;
		// if none matches, the label keeps its previous text. Example: localizationType 2 and
		// RankNum 7 give "NO. 7". A type outside 1, 3, 4 and 5 changes nothing.
		switch (type)
		{
			case 1:
				foreach (var rankData in allRankDataMap.Keys)
				{
					if (Player.Name == allRankDataMap[rankData].Name)
					{
						if (Global.localizationType == 2)
						{
							mMyRank1.text = "NO. " + allRankDataMap[rankData].RankNum;
						}
						else
						{
							mMyRank1.text = "第 "+allRankDataMap[rankData].RankNum+" 名";
						}
						break;
					}
				}
				break;
			case 3:
				foreach (var rankData in allRankDataMap.Keys)
				{
					if (Player.Name == allRankDataMap[rankData].Name)
					{
						if (Global.localizationType == 2)
						{
							mMyRank3.text = "NO. " + allRankDataMap[rankData].RankNum;
						}
						else
						{
							mMyRank3.text = "第 "+allRankDataMap[rankData].RankNum+" 名";
						}
						break;
					}
				}
				break;
			case 4:
				foreach (var rankData in allRankDataMap.Keys)
				{
					if (Player.Name == allRankDataMap[rankData].Name)
					{
						if (Global.localizationType == 2)
						{
							mMyRank4.text = "NO. " + allRankDataMap[rankData].RankNum;
						}
						else
						{
							mMyRank4.text = "第 "+allRankDataMap[rankData].RankNum+" 名";
						}
						break;
					}
				}
				break;
			case 5:
				foreach (var rankData in allRankDataMap.Keys)
				{
					if (Player.Name == allRankDataMap[rankData].Name)
					{
						if (Global.localizationType == 2)
						{
							mMyRank5.text = "NO. " + allRankDataMap[rankData].RankNum;
						}
						else
						{
							mMyRank5.text = "第 "+allRankDataMap[rankData].RankNum+" 名";
						}
						break;
					}
				}
				break;
			default:
				break;
		}
	}

	//更新排行榜数据
	public void updateRankList(Dictionary<int, RankingData_Struct> allRankDataMap, short rankType, sbyte rankCount)
	{
		// Entries are merged, never replaced: an existing rank keeps its first entry. Example: a
		// first reply with ranks 1 to 10 and a second with ranks 1 to 20 add only ranks 11 to 20.
		// A rankType outside 1, 3, 4 and 5 caches nothing.
		if (rankType == 1)
		{
			foreach (var rank in allRankDataMap.Keys)
			{
				if (!mZanRankDic.ContainsKey(rank))
				{
					mZanRankDic.Add(rank,allRankDataMap[rank]);
				}

				if (!mZanRankList.Contains(rank))
				{
					mZanRankList.Add(rank);
				}
			}
		}
		else if (rankType == 3)
		{
			foreach (var rank in allRankDataMap.Keys)
			{
				if (!mIntegralRankDic.ContainsKey(rank))
				{
					mIntegralRankDic.Add(rank,allRankDataMap[rank]);
				}
				
				if (!mIntegralRankList.Contains(rank))
				{
					mIntegralRankList.Add(rank);
				}
			}
		}
		else if (rankType == 4)
		{
			foreach (var rank in allRankDataMap.Keys)
			{
				if (!mStraightRankDic.ContainsKey(rank))
				{
					mStraightRankDic.Add(rank,allRankDataMap[rank]);
				}
				
				if (!mStraightRankList.Contains(rank))
				{
					mStraightRankList.Add(rank);
				}
			}
		}
		else if (rankType == 5)
		{
			foreach (var rank in allRankDataMap.Keys)
			{
				if (!mHitRankDic.ContainsKey(rank))
				{
					mHitRankDic.Add(rank,allRankDataMap[rank]);
				}
				
				if (!mHitRankList.Contains(rank))
				{
					mHitRankList.Add(rank);
				}
			}
		}
		// SetData builds rows only for cached entries that have no row yet, and requests avatars
		// only for those new rows.
		SetData(rankType);
	}

	//顺序，点赞，打死和无敌符合再头像显示顺序
	public List<Transform> mLikeHead = new List<Transform>();
	/// <summary>
	/// These lists hold each tab's grid rows from the last SetData call. They start empty, so the
	/// first call requests every avatar, and setHead searches them to find a row.
	/// </summary>
	public List<Transform> mIntegralHead = new List<Transform>();
	public List<Transform> mStraightHead = new List<Transform>();
	public List<Transform> mHitHead = new List<Transform>();

	private void SetData(short rankType)
	{
		switch (rankType)
		{
			case 1:
				for (int i = 0; i < mZanRankList.Count; i++)
				{
					// A row is built only when the container has no child named with that RoleId,
					// so repeated replies do not duplicate rows.
					if (mPersonageMessage1.transform.Find(mZanRankDic[mZanRankList[i]].RoleId.ToString()) == null)
					{
						GetData(mZanRankList[i], mZanRankDic[mZanRankList[i]]);
					}
				}

				// GetComponentInParent also checks the container itself, so the grid may sit on
				// the container or on an ancestor.
				mPersonageMessage1.GetComponentInParent<UIGrid>().enabled = true;

				// Rows missing from the previous child list are new, and only those get an avatar
				// request. Example: 10 old rows plus 5 newly built ones send 5 requests.
				List<Transform> oldLikeHead = mLikeHead;
				mLikeHead = mPersonageMessage1.GetComponentInParent<UIGrid>().GetChildList();

				if (mLikeHead != null)
				{
					for (int i = 0; i < mLikeHead.Count; i++)
					{
						if (!oldLikeHead.Contains(mLikeHead[i]))
						{
							// Row names must be numeric RoleIds, or long.Parse throws.
							SendHead(long.Parse(mLikeHead[i].name));
						}
					}
				}

				break;
		
			
			case 3:
				// Same steps as the likes tab, using the points dictionary, the third container
				// and mIntegralHead.
				for (int i = 0; i < mIntegralRankList.Count; i++)
				{
					if (mPersonageMessage3.transform.Find(mIntegralRankDic[mIntegralRankList[i]].RoleId.ToString()) == null)
					{
						GetData(mIntegralRankList[i], mIntegralRankDic[mIntegralRankList[i]]);
					}
				}

				mPersonageMessage3.gameObject.GetComponentInParent<UIGrid>().enabled = true;
				List<Transform> oldIntegralHead = mIntegralHead;
				mIntegralHead = mPersonageMessage3.GetComponentInParent<UIGrid>().GetChildList();
				
				if (mIntegralHead != null)
				{
					for (int i = 0; i < mIntegralHead.Count; i++)
					{
						if (!oldIntegralHead.Contains(mIntegralHead[i]))
						{
							SendHead(long.Parse(mIntegralHead[i].name));
						}
					}
				}

				break;
				
			case 4:
				for (int i = 0; i < mStraightRankList.Count; i++)
				{
					if (mPersonageMessage4.transform.Find(mStraightRankDic[mStraightRankList[i]].RoleId.ToString()) == null)
					{
						GetData(mStraightRankList[i], mStraightRankDic[mStraightRankList[i]]);
					}
				}
				mPersonageMessage4.gameObject.GetComponentInParent<UIGrid>().enabled = true;
				List<Transform> oldStraightHead = mStraightHead;
				mStraightHead = mPersonageMessage4.GetComponentInParent<UIGrid>().GetChildList();
				
				if (mStraightHead != null)
				{
					for (int i = 0; i < mStraightHead.Count; i++)
					{
						if (!oldStraightHead.Contains(mStraightHead[i]))
						{
							SendHead(long.Parse(mStraightHead[i].name));
						}
					}
				}

				break;
				
			case 5:
				for (int i = 0; i < mHitRankList.Count; i++)
				{
					if (mPersonageMessage2.transform.Find(mHitRankDic[mHitRankList[i]].RoleId.ToString()) == null)
					{
						GetData(mHitRankList[i], mHitRankDic[mHitRankList[i]]);
					}
				}
				
				mPersonageMessage2.gameObject.GetComponentInParent<UIGrid>().enabled = true;
				List<Transform> oldHitHead = mHitHead;
				mHitHead = mPersonageMessage2.GetComponentInParent<UIGrid>().GetChildList();

				if (mHitHead != null)
				{
					for (int i = 0; i < mHitHead.Count; i++)
					{
						if (!oldHitHead.Contains(mHitHead[i]))
						{
							SendHead(long.Parse(mHitHead[i].name));
						}
					}
				}

				break;
		}
	}

	//向服务器请求玩家头像
	private void SendHead(long id)
	{
		short type = 8;
		// The request code comes from the current tab: 1 gives 8, 3 gives 10, 4 gives 19 and 5
		// gives 9, with 8 for anything else. setHead switches on the same codes.
		switch (Window<RankingListWnd>.Instance.ClickType)
		{
			case 1:
				type = (short)8;
				break;

			case 3:
				type = (short)10;
				break;

			case 4:
				type = (short)19;
				break;
			
			case 5:
				type = (short)9;
				break;
		}
		GetOpenHeadCTOS mGetOpenHeadCTOS = new GetOpenHeadCTOS(type, id);
				
		LinkWriteOnlyPacket.writePacket(Player.Ip, mGetOpenHeadCTOS.getWriteData(),true);
	}
	
	public void setHead(short type, string id, byte[] headerArray)
	{
		// The reply goes to the first row in that tab's list whose name equals id; if the list has
		// not picked up that row yet, the image is dropped.
		switch (type)
		{
			case 8:
				for (int i = 0; i < mLikeHead.Count; i++)
				{
					if (mLikeHead[i].name == id)
					{
						var imageUrl = mLikeHead[i].GetComponent<PersonageMessageUI>();
						if (imageUrl != null)
						{
							imageUrl.headerArrays = headerArray;
							imageUrl.RankPhoto();
						}
						break;
					}
				}
				break;

			case 9:
				for (int i = 0; i < mHitHead.Count; i++)
				{
					if (mHitHead[i].name == id)
					{
						var imageUrl = mHitHead[i].GetComponent<PersonageMessageUI>();
						
						if (imageUrl != null)
						{
							imageUrl.headerArrays = headerArray;
							imageUrl.RankPhoto();
						}
						break;
					}
				}
				break;

			case 10:
				for (int i = 0; i < mIntegralHead.Count; i++)
				{
					if (mIntegralHead[i].name == id)
					{
						var imageUrl = mIntegralHead[i].GetComponent<PersonageMessageUI>();
						
						if (imageUrl != null)
						{
							imageUrl.headerArrays = headerArray;
							imageUrl.RankPhoto();
						}
						break;
					}
				}
				break;

			case 19:
				for (int i = 0; i < mStraightHead.Count; i++)
				{
					if (mStraightHead[i].name == id)
					{
						var imageUrl = mStraightHead[i].GetComponent<PersonageMessageUI>();
						if (imageUrl != null)
						{
							imageUrl.headerArrays = headerArray;
							imageUrl.RankPhoto();
						}
						break;
					}
				}
				break;
		}
	}
}
