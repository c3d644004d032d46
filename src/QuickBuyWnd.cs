/*
 * Handles a quick purchase of one prop with diamonds. BuyProp checks that the player holds none of
 * the prop and can afford its item price. It then stores the prop id and the caller's callback in
 * static fields and either opens this confirmation dialog or sends the shop request at once,
 * depending on Global.quickBuyState. The state is static and shared, so BuyProp must run before
 * the dialog opens and before BuyCallBack handles the reply.
 */
using System;
using UnityEngine;

public class QuickBuyWnd :Window<QuickBuyWnd>
{
	/// <summary>
	/// Prop awaiting purchase; -1 means nothing is pending, and BuyCallBack restores it after each
	/// reply.
	/// </summary>
	static int propId = -1;

	/// <summary>
	/// Callbacks are combined with +=, so every caller that asked before the reply arrives is
	/// notified by that one reply.
	/// </summary>
	static Action<bool, int, int> allCallBack;
	public static bool isQuickBuy = false;

	public override string PrefabName
	{
		get
		{
			return "QuickBuyWnd";
		}
	}

	public static void BuyProp(int propId, Action<bool, int, int> callBack)
	{
		// Holding one or more of the prop ends the call with no purchase and no callback.
		int proCount=Player.getCountForPropId(propId);
		int moneyCount=(int)Singleton<ItemBaseManager>.Instance.GetItem(propId).Diamonds;
		if (proCount > 0) {
			return;
		} else if (proCount < 1) {
			// Example: 5 diamonds against a price of 10 shows the shortage message and returns
			// before the prop id or callback is stored.
			if (Player.Diamond < moneyCount) {
				Window<MessageBoxWnd>.Instance
					.Show("您的钻石数量不足", MessageBoxWnd.StyleExt.Alpha);
				return;
			}
			QuickBuyWnd.propId = propId;
			allCallBack += callBack;
			// SaveBuyState stores the inverse of the checkbox, so once the player ticks it the
			// dialog is skipped and the request goes out directly.
			if (Global.quickBuyState) {
				Window<QuickBuyWnd>.Instance.Open ();
			} else {
				BuyProp2Server (propId);
			}

		} else {
			Log4NetUitl.Logs (LevelLog.ERROR, "不满足快捷购买条件===propCount==="+proCount+"===moneyCount===="+moneyCount+"===Player.Diamond==="+Player.Diamond);
		}
	}

	/// <summary>
	/// Reply handler for a quick purchase. On success it deducts the shop price locally; it saves
	/// the checkbox, closes the dialog, notifies every caller and then resets the static state.
	/// </summary>
	public static void BuyCallBack(bool isScueess, int mallId, int goodsCount)
	{
		//购买钻石足够则直接扣钱、关闭快捷购买窗口
		Shopping shoppingData = U.GetShoppingItem (Singleton<ShoppingManager>.Instance.GetAllItem (), propId, 0);
		if (shoppingData != null && isScueess) 
		{
			// The deduction runs only on success, and it uses the shop price, not the item price
			// that BuyProp checked.
			Player.Diamond -= shoppingData.diamonds;
		}

		if (Window<QuickBuyWnd>.Exist) 
		{
			Window<QuickBuyWnd>.Instance.SaveBuyState ();
			Window<QuickBuyWnd>.Instance.Close (true);
		}
		allCallBack (isScueess, propId, goodsCount);
		propId = -1;
		allCallBack = null;
		isQuickBuy = false;
	}
	
	private UIToggle TipCheckBox;
	private UISprite ItemIcon;
	private UILabel ItemNameLabel;
	private UISprite MoneyIcon;
	private UILabel MoneyCountLabel;
	private UILabel ContentLabel;
	private GameObject CloseWndBtn;
	private GameObject BuyBtn;

	static void BuyProp2Server(int id)
	{
		isQuickBuy = true;
		Shopping shoppingData = U.GetShoppingItem (Singleton<ShoppingManager>.Instance.GetAllItem (), id, 0);
		// Without a matching shop entry, no packet is sent.
		if (shoppingData != null) {
			ShoppingCTOS ctos = new ShoppingCTOS (shoppingData.ID,2);
			LinkWriteOnlyPacket.writePacket (Player.Ip, ctos.getWriteData ());
		}
	}
	
	protected override bool OnOpen ()
	{
		// InitTransform must come first, because InitUI writes into the widgets it looks up.
		InitTransform ();
		InitUI ();
		return base.OnOpen ();
	}
	
	void InitTransform()
	{
		TipCheckBox = Control ("TipCheckBox").GetComponent<UIToggle> ();
		ItemIcon = Control ("ItemIcon").GetComponent<UISprite> ();
		ItemNameLabel = Control("ItemNameLabel").GetComponent<UILabel>();
		MoneyIcon = Control ("MoneyIcon").GetComponent<UISprite> ();
		MoneyCountLabel = Control("MoneyCountLabel").GetComponent<UILabel>();
		ContentLabel = Control ("ContentLabel").GetComponent<UILabel> ();

		CloseWndBtn=Control("CloseWndBtn");
		BuyBtn=Control("BuyBtn");

		UIEventListener.Get (CloseWndBtn).onClick = closeEvent;
		UIEventListener.Get (BuyBtn).onClick = BuyEvent;
	}

	void InitUI()
	{
		ItemBase itemData = Singleton<ItemBaseManager>.Instance.GetItem(propId);
		Shopping shoppingData = U.GetShoppingItem (Singleton<ShoppingManager>.Instance.GetAllItem (), propId, 0);
		// Missing item or shop data closes the dialog at once instead of showing an empty price.
		if (itemData == null || shoppingData == null) {
			Close (true);
			return;
		}
		ItemIcon.spriteName =itemData.Icon;
		ItemNameLabel.text = itemData.Name;
		MoneyIcon.spriteName = Singleton<ItemBaseManager>.Instance.GetItem(2).Icon;
		MoneyCountLabel.text = shoppingData.diamonds.ToString();
		ContentLabel.text = "是否购买此道具";
	}
	
	
	void BuyEvent(GameObject go)
	{
		BuyProp2Server (propId);
	}
	
	void closeEvent(GameObject go)
	{
		Close(true);
	}

	//记录购买状态
	void SaveBuyState()
	{ 
		Global.quickBuyState=!TipCheckBox.value;
	}

}
