/*
 * Shows the player's bag, and SingleItem wraps one row of it. On open the window looks up its
 * labels, buttons and grid, loads the SingleItem prefab, hides the close button and passes it to
 * PublicMethod.Delay with 1 second, binds the clicks, and requests the bag goods. updateGoodsCount
 * fills the life, gold and diamond labels from Player and adds a row for each listed item except
 * ids 1 to 4. showDescText moves the shared description label under the clicked object and shows
 * it or hides it. The add buttons lead to ShoppingWnd or ExchangeWnd.
 */
using System.Collections.Generic;
using UnityEngine;
public class GoodsBagWnd : Window<GoodsBagWnd>
{
    private UILabel mLifeCountLab;//体力
    private GameObject mLifeAddBtn;
    private UILabel mMoneyCountLab;
    private GameObject mMoneyAddBtn;
    private UILabel mDiamondCountLab;
    private GameObject mDiamondAddBtn;
    private UILabel mShowText;//物品展示
    private GameObject mShowTextHide;

    private UIScrollView mScrollView;
    private bool isopen = false;
    private GameObject mCloseBtn;

    private UIGrid mGrid;
    private GameObject mSingleItem;

    public override string PrefabName
    {
        get
        {
            return "GoodsBagWnd";
        }
    }
    protected override bool OnOpen()
    {
        this.InitTransform();
        return base.OnOpen();
    }
    //初始化
    private void InitTransform()
    {
        mLifeCountLab = Control("LifeCountLab").GetComponent<UILabel>();
        mMoneyCountLab = Control("MoneyCountLab").GetComponent<UILabel>();
        mDiamondCountLab = Control("DiamondCountLab").GetComponent<UILabel>();
        mLifeAddBtn = Control("LifeAddBtn");
        mMoneyAddBtn = Control("MoneyAddBtn");
        mDiamondAddBtn = Control("DiamondAddBtn");

        mGrid = Control("Grid").GetComponent<UIGrid>();
        // The prefab comes from a Resources folder and is loaded again on every open.
        mSingleItem = Resources.Load<GameObject>("SingleItem");

        mShowText = Control("ShowText").GetComponent<UILabel>();
        mShowTextHide = Control("ShowTextHide");
        mScrollView = Control("Scroll View").GetComponent<UIScrollView>();
        mCloseBtn = Control("CloseBtn");
        mCloseBtn.SetActive(false);
        // Pingbiqi passes a null item, which takes the path in showDescText that hides the
        // description.
        UIEventListener.Get(Control("Pingbiqi")).onClick = go => { this.showDescText(go, null); };
        UIEventListener.Get(mCloseBtn).onClick = (go =>
        {
            Close();
            // After closing, closeWnd brings GameStartWnd back, either by showing the existing
            // window or by opening a new one.
            closeWnd();
        });
        UIEventListener.Get(mLifeAddBtn).onClick = this.LifeCountLabClick;
        UIEventListener.Get(mMoneyAddBtn).onClick = this.MoneyAddBtnClick;
        UIEventListener.Get(mDiamondAddBtn).onClick = this.DiamondAddBtnClick;
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mCloseBtn, 1.0f));

        GetBagGoodsCTOS ctos = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, ctos.getWriteData());
    }


    private void closeWnd()
    {
        if (Window<GameStartWnd>.Exist)
        {
            Window<GameStartWnd>.Instance.Show();
        }
        else
        {
            Window<GameStartWnd>.Instance.Open();
        }
    }

    #region 按钮的响应事件

    private void DiamondAddBtnClick(GameObject go)
    {
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
        }
        // ShoppingWnd is opened if needed, and then its diamond tab handler is called directly
        // with the tab's own object, as if it had been clicked.
        Window<ShoppingWnd>.Instance.ZuanShiBtnClick(Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject);
        Close();
    }

    private void MoneyAddBtnClick(GameObject go)
    {
        // The gold button returns to the start window first and then opens ExchangeWnd on top of
        // it.
        Close();
        closeWnd();
        if (!Window<ExchangeWnd>.Exist)
        {
            Window<ExchangeWnd>.Instance.Open();
        }
    }

    private void LifeCountLabClick(GameObject go)
    {
        if (!Window<ShoppingWnd>.Exist)
        {
            Window<ShoppingWnd>.Instance.Open();
        }
        Close();
    }
    #endregion

    #region 更新背包中的物品

    /// <summary>
    /// 更新背包中的物品
    /// </summary>
    /// <param name="list"></param>
    public void updateGoodsCount(List<UpGoods_Struct> list)
    {
        // The three counters come from Player fields, not from the list; list entries only add
        // rows.
        mLifeCountLab.text = Player.Leave.ToString();
        mMoneyCountLab.text = Player.Gode.ToString();
        mDiamondCountLab.text = Player.Diamond.ToString();
        for (int i = 0; i < list.Count; i++)
        {
            ItemBase item = Singleton<ItemBaseManager>.Instance.GetItem(list[i].ItemId);
            // Items with ids 1, 2, 3 and 4 are skipped and get no row.
            if ((int)item.Id == 1 || (int)item.Id == 2 || (int)item.Id == 3 || (int)item.Id == 4)
            {
                continue;
            }
            updateItemGood(item, list[i].OverNum);
        }
    }
    #endregion

    #region 添加道具到背包里
    public void updateItemGood(ItemBase item, int count)
    {
        // NGUITools.AddChild instantiates the prefab under the grid. The SingleItem wrapper is not
        // stored, but its useProp handler stays attached to the row's button.
        GameObject singleItem = NGUITools.AddChild(mGrid.gameObject, mSingleItem);
        SingleItem singleComponent = new SingleItem(singleItem);
        singleComponent.updateUI(item, count);
    }
    #endregion

    /// <summary>
    /// 赋值文本
    /// </summary>
    /// <param name="go"></param>
    /// <param name="mItem"></param>
    internal void showDescText(GameObject go,ItemBase mItem)
    {
        // The label is reparented to the clicked object, so the localPosition (110, 72) below is
        // measured from that object.
        mShowText.transform.parent = go.transform;
        if (mItem == null)
        {
            mShowText.text = string.Empty;
            mShowText.gameObject.SetActive(false);
            mShowTextHide.SetActive(false);
        }
        else
        {
            mShowText.text = mItem.Desc;
            mShowText.transform.localPosition = new Vector2(110, 72);
            mShowTextHide.SetActive(true);
            mShowText.gameObject.SetActive(true);
        }
    }
}



/// <summary>
/// Wraps one bag row: the constructor finds the row's children by name, hides the use button and
/// binds it to useProp, which only logs. updateUI fills the icon, count, name and description from
/// an ItemBase and keeps that item in mItem.
/// </summary>
public class SingleItem
{
    public Transform transform;
    private UISprite mIcon;
    private UILabel mCount;
    private GameObject mDesc;
    private GameObject mUseBtn;
    private UILabel mNameLab;
    public ItemBase mItem;
    public SingleItem(GameObject gameobject)
    {
        transform = gameobject.transform;
        mIcon = transform.FindChild("Icon").GetComponent<UISprite>();
        mCount = transform.FindChild("Count").GetComponent<UILabel>();
        mDesc = transform.FindChild("Desc").gameObject;
        mUseBtn = transform.FindChild("UseBtn").gameObject;
        mNameLab = transform.FindChild("NameLab").GetComponent<UILabel>();
        UIEventListener.Get(mUseBtn).onClick = this.useProp;
        mUseBtn.SetActive(false);
    }

    public void updateUI(ItemBase item, int count)
    {
        mItem = item;
        mIcon.spriteName = item.Icon;
        mCount.text = count.ToString();
        mNameLab.text = item.Name;
        mDesc.GetComponent<UILabel>().text = item.Desc;

    }

    #region 点击使用道具
    private void useProp(GameObject go)
    {
        Log4NetUitl.unityLog("使用道具", null);
    }

    #endregion
}
