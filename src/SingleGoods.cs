/*
 * Binds one shop entry's UI prefab to a Shopping record and turns button clicks into purchase
 * requests. The constructor finds the widgets and localizes prompt fragments in InitTransform,
 * lays out the card by classA in UpdateUI, then wires the buy buttons. classA 3 spends leaf,
 * classA 4 spends diamonds or gold, and any other value takes a platform purchase path.
 * Confirmations go through MessageBoxWnd, whose OK handler sends a ShoppingCTOS packet carrying a
 * currency code.
 */
using UnityEngine;
using System;

public class SingleGoods {

	#region 定义
	/// <summary>
	/// iMark 图标 三种商品
	/// </summary>
	private UISprite mIcon;

	/// <summary>
	/// iMark 鲜花商品使用
	/// </summary>
	private UISprite mIcon2;

	/// <summary>
	/// iMark 商品名称
	/// </summary>
	private UILabel mAwardLabel;

	/// <summary>
	/// iMark 描述
	/// </summary>
	private UILabel mDesLabel;

	/// <summary>
	/// iMark 换购所用钱数
	/// </summary>
	private UILabel mBuyNeedLabel;

	/// <summary>
	/// iMark 换购所用货币图标
	/// </summary>
	private GameObject mBuyNeedSprite;

	/// <summary>
	/// iMark 换购所用货币按钮
	/// </summary>
	private GameObject mBuyNeedLab;

	/// <summary>
	/// iMark 换购(充值)按钮
	/// </summary>
	private GameObject mBuyBtn;

	/// <summary>
	/// 鲜花按钮
	/// </summary>
	private GameObject mBuyBtn1;

	/// <summary>
	/// 定义两个按钮分别购买不同物品
	/// </summary>
	private GameObject mBuyBtn2;

	/// <summary>
	/// iMark 按钮文本 List3
	/// </summary>
	private UILabel mBuyBtn1Label;

	/// <summary>
	/// iMark 按钮文本 List3
	/// </summary>
	private UILabel mBuyBtn2Label;

	/// <summary>
	/// Prompt fragments that InitTransform localizes through LocalizationUtil.getKey; prompts join
	/// them around a price, as in a + price + b.
	/// </summary>
	string a = "您是否要消费";
	string b = "叶子购买礼包";
	string d = "钻石购买礼包";
	string e = "金币购买礼包";

	/// <summary>
	/// iMark 商品类型
	/// </summary>
	private int mBuyNeedType;

	/// <summary>
	/// 自身位置
	/// </summary>
	private Transform transform;

	/// <summary>
	/// iMark 商店属性
	/// </summary>
	private Shopping mShopping;
	#endregion

	/// <summary>
	/// Static, so it holds the dollar price of whichever entry last took the platform branch of
	/// BuyGoods, across all instances.
	/// </summary>
	public static int dollar;

	private string order = "ewoJInNpZ25hdHVyZSIgPSAiQTQ0VVRzVldEaK25wS2x5bb3VRa0ZtMTak5cWVubzV0Q1VESkVJRENddsdsdPMaaaa29keF";
	
	#region 加载数据
	/// <summary>
	/// InitTransform must run before UpdateUI, because UpdateUI writes to the widgets that
	/// InitTransform finds.
	/// </summary>
	public SingleGoods (GameObject go, Shopping shopping)
	{
		transform = go.transform;
		InitTransform ();

		mShopping = shopping;

		UpdateUI ();

		UIEventListener.Get (mBuyBtn).onClick = BuyGoods;
		UIEventListener.Get (mBuyBtn1).onClick = BuyGoods1;
		UIEventListener.Get (mBuyBtn2).onClick = BuyGoods2;
		UIEventListener.Get (mIcon2.gameObject).onClick = delegate(GameObject aa) {
		};
	}

	void InitTransform ()
	{
		a = LocalizationUtil.getKey (a);
		b = LocalizationUtil.getKey (b);
		d = LocalizationUtil.getKey (d);
		e = LocalizationUtil.getKey (e);

		mIcon = transform.FindChild ("Icon").GetComponent<UISprite> ();
		mIcon2 = transform.FindChild ("Icon2").GetComponent<UISprite> ();
		mAwardLabel = transform.FindChild ("AwardLabel").GetComponent<UILabel> ();
		mDesLabel = transform.FindChild ("DesLabel").GetComponent<UILabel> ();
		mDesLabel.gameObject.SetActive (false);
		mBuyBtn = transform.FindChild ("BuyBtn").gameObject;
		mBuyNeedLabel = mBuyBtn.transform.FindChild ("BuyNeedLabel").GetComponent<UILabel> ();
		mBuyBtn1 = transform.FindChild ("BuyBtn1").gameObject;
		mBuyBtn1Label = mBuyBtn1.transform.FindChild ("BuyBtn1Label").GetComponent<UILabel> ();
		mBuyBtn2 = transform.FindChild ("BuyBtn2").gameObject;
		mBuyBtn2Label = mBuyBtn2.transform.FindChild ("BuyBtn2Label").GetComponent<UILabel> ();

		mBuyNeedSprite = mBuyBtn.transform.FindChild ("BuyNeedSprite").gameObject;
		mBuyNeedLab = mBuyBtn.transform.FindChild ("BuyNeedLab").gameObject;
	}
	#endregion
	
	#region 方法
	void UpdateUI ()
	{
		//设置商品描述
		mAwardLabel.text = mShopping.name;
		// classA picks the layout: -1 is a gift pack priced in dollars, 4 is flowers, and 3 is an
		// exchange priced in leaf. Any other value keeps only the name set above.
		switch (mShopping.classA) {
		// 礼包类型
		case -1:
				if(mShopping.Icon == "window_shangcheng_top_06")
				{
					mIcon.width = 200;
					mIcon.height =200;
				}
				mIcon.spriteName = mShopping.Icon;
				mIcon2.gameObject.SetActive (false);
				mDesLabel.gameObject.SetActive (true);
				mDesLabel.text = mShopping.name2;
				if (mShopping.name2.Equals ("null")) {
						mDesLabel.text = string.Empty;
				}
				mBuyNeedLabel.text = mShopping.dollar.ToString ();
                break;
            // 鲜花
            case 4:
				// This name comparison chooses between a single diamond button and the paired
				// diamond and gold buttons handled by BuyGoods1 and BuyGoods2.
				if (mShopping.name == "鲜花X5") {//有两种购买按钮
					mIcon2.spriteName = mShopping.Icon;
					mIcon.gameObject.SetActive (false);
					mBuyNeedLabel.text = mShopping.diamonds.ToString ();
					mBuyNeedLab.SetActive (false);
				} else {
					mIcon2.spriteName = mShopping.Icon;
					mIcon.gameObject.SetActive (false);
					mBuyBtn.SetActive (false);
					
					mBuyBtn1.SetActive (true);
					mBuyBtn1Label.text = mShopping.diamonds.ToString (); 
					mBuyBtn2.SetActive (true);
					mBuyBtn2Label.text = mShopping.gold.ToString ();
				}
				break;
            // 兑换
		case 3:
			mIcon2.spriteName = mShopping.Icon;
			mIcon.gameObject.SetActive (false);
			mBuyNeedLabel.text = mShopping.leaf.ToString ();
			break;
		}

		if (mShopping.classA != 4)
		{// 判断兑换类型 除了商城中兑换钻石外都是兑换的叶子
			getPriceType(mShopping.classA);
		}
	}

	private void getPriceType(int priceType)
	{
		// Types 2 and 3 also serve as ItemBaseManager ids for the currency icon, and mBuyNeedLab
		// shows only for -1. For example, classA 3 shows item 3's icon and hides mBuyNeedLab.
		if (priceType == 2 || priceType == 3) 
		{
			mBuyNeedSprite.SetActive (true);
            mBuyNeedSprite.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(priceType).Icon;
		}
		else
		{
			mBuyNeedSprite.SetActive (false);
		}
        mBuyNeedLab.SetActive(priceType == -1);
	}

	public void BuyGoods (GameObject go)
	{
		// 兑换处理
		string[] template = mShopping.itemBaseID.Split('#');
		int templateId = int.Parse (template[0]);
		
		if (mShopping.classA == 3) {
			// The balance check is local. With enough leaf, an item of type 2 opens the phone form
			// and any other item asks for confirmation; otherwise a localized shortage message is
			// shown.
			if (Player.Leave >= mShopping.leaf) {
				if((int)Singleton<ItemBaseManager>.Instance.GetItem(templateId).Type == 2)
				{// 冒险书
					// mShopping.classA is 3 here, so the form shows item 3's icon beside the leaf
					// cost; its OK button then runs ExchangeClick.
					Window<ShoppingWnd>.Instance.showPhone(Singleton<ItemBaseManager>.Instance.GetItem(mShopping.classA).Icon,mShopping.leaf,mShopping.Icon,int.Parse(template[1]), Singleton<ItemBaseManager>.Instance.GetItem(templateId).Name);
					//绑定事件
					UIEventListener.Get (Window<ShoppingWnd>.Instance.mOKBtn).onClick = ExchangeClick;
				}
				else				
				{
					Window<MessageBoxWnd>.Instance.Show(a+mShopping.leaf+b);
					// Assigning OnClickedOk replaces any earlier handler. Currency code 3 is sent
					// for leaf here, while 2 is sent for diamonds and 1 for gold elsewhere in this
					// class.
					Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject click) =>
					{
						ShoppingCTOS shopt = new ShoppingCTOS(mShopping.ID, 3);
						LinkWriteOnlyPacket.writePacket(Player.Ip, shopt.getWriteData());
					};
				}
				Log4NetUitl.unityLog("您购买了叶子商品");
			}
			else//弹出叶子不足提示
			{
				string value = "对不起您的叶子不够购买此商品";
				value = LocalizationUtil.getKey(value);
				Window<MessageBoxWnd>.Instance.Show(value, MessageBoxWnd.Style.OK);
						
			}
		} 
        //鲜花数量特殊处理
		else if(mShopping.classA == 4)
		{
			Window<MessageBoxWnd>.Instance.Show(a + mShopping.diamonds + d);
			Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject click) =>
			{
				ShoppingCTOS shopt = new ShoppingCTOS(mShopping.ID, 2);
				LinkWriteOnlyPacket.writePacket(Player.Ip, shopt.getWriteData());
			};
		}
		else {
			Log4NetUitl.Logs (LevelLog.Debug, "mShopping.ID : "+mShopping.ID);
			dollar = mShopping.dollar;
			// On Android the purchase helper depends on whether Global.login_type contains "2",
			// and on iPhone a single helper is used. On other platforms a RechargeOrderCTOS is
			// sent only when checkRecharge returns 1.
			if (Application.platform == RuntimePlatform.Android) {
				sbyte inthwrecharge = GameRechargeManager.checkRecharge ();
				if(Global.login_type.Contains("2"))
				{
					GooglePlayShopping.Instance.GetBuyGoogleItem (mShopping.ID, inthwrecharge);
				}else{
					Log4NetUitl.Logs (LevelLog.Debug, "华为支付");
					HwPayUtil.GetBuyHwItem (mShopping.ID, inthwrecharge);
				}
			}else if(Application.platform == RuntimePlatform.IPhonePlayer){
				sbyte inthwrecharge = GameRechargeManager.checkRecharge ();
                IOSPurchaseUtil.BuyCommodity (mShopping.ID, inthwrecharge);
			}
			else {
				sbyte inthwrecharge = GameRechargeManager.checkRecharge();
				if(inthwrecharge == 1)
				{
					Log4NetUitl.unityLog("aaaaaaaaaaaa"+order.Length);
					RechargeOrderCTOS recharge = new RechargeOrderCTOS (Player.RoleID, 3, order, order, "jb_1");
					LinkWriteOnlyPacket.writeSocketPacket(recharge.getWriteData());
				}
			}
		}
		HeartMessage.Instance.TGP();
	}
	
	/// <summary>
	/// Diamond button of the paired flower layout; it follows the same confirmation flow as the
	/// classA 4 branch of BuyGoods, with currency code 2.
	/// </summary>
	public void BuyGoods1 (GameObject go)
	{
		Window<MessageBoxWnd>.Instance.Show(a + mShopping.diamonds + d);
		Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject click) =>
		{
			ShoppingCTOS shopt = new ShoppingCTOS(mShopping.ID, 2);
			LinkWriteOnlyPacket.writePacket(Player.Ip, shopt.getWriteData());
		};
	}
    
    
	public void BuyGoods2 (GameObject go)
	{
		Window<MessageBoxWnd>.Instance.Show(a + mShopping.gold + e);
		Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject click) =>
		{
			ShoppingCTOS shopt = new ShoppingCTOS(mShopping.ID, 1);
			LinkWriteOnlyPacket.writePacket(Player.Ip, shopt.getWriteData());
		};
	}

	private void ExchangeClick (GameObject go)
	{
		// The phone form's input must be non-empty. Its text is then sent with the entry id in
		// ShoppingKindCTOS and the form closes; otherwise an alert is shown and the form stays
		// open.
		if (Window<ShoppingWnd>.Instance.mPhoneUIInput.value != null && Window<ShoppingWnd>.Instance
						.mPhoneUIInput.value != string.Empty) {
			string address = Window<ShoppingWnd>.Instance.mPhoneUIInput.value;
			ShoppingKindCTOS shoppingkind = new ShoppingKindCTOS (mShopping.ID, address);
			LinkWriteOnlyPacket.writePacket(Player.Ip, shoppingkind.getWriteData());
			Window<ShoppingWnd>.Instance.ClosePhoneUI (Window<ShoppingWnd>.Instance.mClosePhoneUIBtn);
		} else {
			Window<MessageBoxWnd>.Instance.Show ("兑换错误，地址不能为空！", MessageBoxWnd.StyleExt.Alpha);
		}
	}
	#endregion
}
