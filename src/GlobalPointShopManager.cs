/*
 * Serves as the static entry point of the point shop. It holds the single ViewPointShopManager,
 * the current PointShopBean list and the selected tab. open records the tab, sends a list request
 * and shows the list held at that moment, and loadPointList replaces that list when atlas data
 * arrives. Sending flowers has two halves. The overload with arguments checks funds, reports the
 * outcome, stores the refresh callback and sends the request. The bool overload applies the
 * server's answer to the player's flowers or diamonds and fires that callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public static class GlobalPointShopManager
{
    private static ViewPointShopManager viewPointShopManager = new ViewPointShopManager();
    private static List<PointShopBean> pointShopBeanList = new List<PointShopBean>();
    public static SELTAB TypeTab = SELTAB.GuanFang;
    /// <summary>
    /// 创的查看的id包
    /// </summary>
    public static long lookPacketId = 0;
    /// <summary>
    /// 打开界面
    /// </summary>
    public static void open(SELTAB typeTab)
    {
        TypeTab = typeTab;
        GetUploadAtlasTypeCTOS getUploadAtlasCTOS = new GetUploadAtlasTypeCTOS((sbyte)(int)typeTab);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getUploadAtlasCTOS.getWriteData());

        // The list shown is whatever loadPointList last stored; the request just sent does not
        // fill it within this call.
        viewPointShopManager.loadPointBeanList(pointShopBeanList);
    }

    /// <summary>
    /// 加载pointlist
    /// </summary>
    /// <param name="atlasList"></param>
    public static void loadPointList(List<UploadAtlas_Struct> atlasList)
    {
        // A null or empty reply leaves the previous list in place instead of clearing it.
        if (null == atlasList || atlasList.Count < 1)
        {
            return;
        }
        pointShopBeanList.Clear();

        for (int i = 0; i < atlasList.Count; i++)
        {
            PointShopBean pointShopBean = new PointShopBean();
            pointShopBean.load(atlasList[i]);
            pointShopBeanList.Add(pointShopBean);
        }
    }
    /// <summary>
    /// 得到viewPointShopManager对象
    /// </summary>
    /// <returns></returns>
    public static ViewPointShopManager getViewManager()
    {
        return viewPointShopManager;
    }

    /// <summary>
    /// 打开上传界面砸点列表
    /// </summary>
    /// <param name="packetId"></param>
    public static void OpenPointShowListWnd(long packetId)
    {
        lookPacketId = packetId;
        viewPointShopManager.OpenPoinShowListWnd(packetId);
    }

    public static void OnUpdateItem(int transformIndex, int realIndex)
    {
        // A negative realIndex is mapped to its absolute value, so -3 and 3 update the same entry.
        int index = Mathf.Abs(realIndex);
        viewPointShopManager.UpdateItem(transformIndex, index);
    }

    /// <summary>
    /// 送花回调事件
    /// </summary>
    private static Action RefreshFlowerEvent = null;

    /// <summary>
    /// 赠送鲜花
    /// </summary>
    public static void SendFlowers(long roleIds, sbyte flowersNums, sbyte typePraise, long atlasId, bool isPolishing, Action refreshFloweEvent = null)
    {
        // The checks run in order and each may overwrite showMsg. Once isReturn is set, no request
        // is sent. The message shown is the last one assigned.
        string showMsg = "送花失败";
        bool isReturn = false;
        if (flowersNums < 1)
        {
            showMsg = "送的鲜花数量不正确！";
            isReturn = true;
        }
        // Pack ids below 10000 are rejected.
        if (atlasId < 10000)
        {
            showMsg = "送的茬点包ID不正确！";
            isReturn = true;
        }
        if (Player.Flowers >= flowersNums)
        {
            showMsg = "赠送鲜花成功";
        }
        else
        {
            if (isPolishing)
            {
                // When flowers are short and isPolishing allows paying with diamonds, the cost is
                // the Diamonds price of item 300 from ItemBaseManager, whatever flowersNums is.
                int needZuan = (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
                if (Player.Diamond >= needZuan)
                {
                    showMsg = "消耗钻石X" + needZuan;
                }
                else
                {
                    showMsg = "钻石数量不足";
                    isReturn = true;
                }
            }
            else
            {
                showMsg = "鲜花数量不足";
                isReturn = true;
            }

        }
        //进行购买
        if (showMsg == "钻石数量不足")
        {//跳转到充值界面
            // A diamond shortage opens the recharge prompt instead of the plain message.
            ShowNeedZuan();
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show(showMsg, MessageBoxWnd.StyleExt.Alpha);
        }
        if (isReturn)
        {
            return;
        }

        // Only this send's callback is kept; a successful reply fires it and clears it.
        RefreshFlowerEvent = refreshFloweEvent;
        //设置送花礼界面标示
        MainScript.FlowerType = 4;
        AddFlowersCTOS aflower = new AddFlowersCTOS(roleIds, flowersNums, 0, typePraise, atlasId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, aflower.getWriteData());
    }

    /// <summary>
    /// 显示跳转确认框
    /// </summary>
    private static void ShowNeedZuan()
    {
        // Only the OK button acts. It hides whichever of the four upload and point-shop windows
        // exist and brings up ShoppingWnd. It then selects the diamond tab and hides the three tab
        // buttons, so only that page stays reachable.
        Window<MessageBoxWnd>.Instance.Show("对不起您的钻石不足,是否前往充值？");
        Window<MessageBoxWnd>.Instance.OnClickedOk = (GameObject gos) =>
          {
              Global.IsOpenGame = 4;
              if (Window<UploadWnd>.Exist)
              {
                  //退出上传界面
                  Window<UploadWnd>.Instance.Hide();
              }
              if (Window<PointShopWnd>.Exist)
              {
                  //退出上传界面
                  Window<PointShopWnd>.Instance.Hide();
              }
              if (Window<PointShowListWnd>.Exist)
              {
                  //退出上传界面
                  Window<PointShowListWnd>.Instance.Hide();
              }
              if (Window<UploadPointWnd>.Exist)
              {
                  //退出上传界面
                  Window<UploadPointWnd>.Instance.Hide();
              }

              //自动跳转到充值钻石界面
              Window<ShoppingWnd>.Instance.Close(true);
              if (!Window<ShoppingWnd>.Exist)
              {
                  Window<ShoppingWnd>.Instance.Open();
              }
              Window<ShoppingWnd>.Instance.ZuanShiBtnClick(null);
              Window<ShoppingWnd>.Instance.mZuanShiBtn.gameObject.SetActive(false);
              Window<ShoppingWnd>.Instance.mYeZiBtn.gameObject.SetActive(false);
              Window<ShoppingWnd>.Instance.mDaoJuBtn.gameObject.SetActive(false);
          };
    }


    /// <summary>
    /// 赛点送花反馈
    /// </summary>
    /// <param name="isFlowers"></param>
    public static void SendFlowers(bool isFlowers)
    {
        if (isFlowers)
        {
            Window<MessageBoxWnd>.Instance.Show("赠送成功", MessageBoxWnd.StyleExt.Alpha);
            // Only a bool arrives here, so the local balance is adjusted from current stock: one
            // flower if any remain, otherwise the diamond price of item 300.
            if (Player.Flowers >= 1)
            {
                Player.Flowers--;
            }
            else
            {
                int needZuan = (int)Singleton<ItemBaseManager>.Instance.GetItem(300).Diamonds;
                Player.Diamond -= needZuan;
            }
            // The stored callback runs at most once per success and is then cleared; a failed
            // reply leaves it in place.
            if (RefreshFlowerEvent != null)
            {
                RefreshFlowerEvent();
                RefreshFlowerEvent = null;
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("赠送失败", MessageBoxWnd.StyleExt.Alpha);
        }
    }
}
