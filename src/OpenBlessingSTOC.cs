/*
 * Handles the reply to opening a gift. The constructor reads the type, item id and item count.
 * process closes the gift window and shows an award popup. For item ids of 100 or more it also
 * applies the reward half a second later, on a coroutine started on MainScript.
 */
using System;
using UnityEngine;

/**
 * 开启礼包
 */
public class OpenBlessingSTOC : LinkReadAndWritePacket
{
    private sbyte type;
    private int itemId;
    private int itemNum;

    public OpenBlessingSTOC(int code, byte[] readData)
        : base(code, readData)
    {
        type = readByte();
        itemId = readInt();
        itemNum = readInt();
    }


    /**
     * 数据读取处理
     */
    public override void process() 
	{
        Log4NetUitl.unityLog(string.Format("Type:{0},itemId:{1},itemNum:{2}", type, itemId, itemNum), null);
        if(Window<GiftBagWnd>.Exist)
        {
            Window<GiftBagWnd>.Instance.Close(true);
        }
        // Any failure while building the popup, such as a missing resource, child or item, is
        // logged and does not stop the reward step below.
        try
        {
            GameObject go = UnityEngine.GameObject.Instantiate(Resources.Load<GameObject>("AwardShoW")) as GameObject;
            go.transform.FindChild("AwardLabel").GetComponent<UILabel>().text = LocalizationUtil.getKey("恭喜你获得");
            go.transform.FindChild("AwardNumLabel").GetComponent<UILabel>().text="X" +itemNum;
            go.GetComponent<UISprite>().spriteName = Singleton<ItemBaseManager>.Instance.GetItem(itemId).Icon;
            // When both windows exist, the popup goes under LadderWnd.
            if(Window<LadderWnd>.Exist)
            {
                U.setInitPostion(go.transform, Window<LadderWnd>.Instance.WndObject.transform);
            }
            else if(Window<UploadGameRunWnd>.Exist)
            {
                U.setInitPostion(go.transform, Window<UploadGameRunWnd>.Instance.WndObject.transform);
            }
            GameObject.Destroy(go,2);
            
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLogError("====宝箱格式错误===Error="+ex.Message, null);
        }
        // For example, itemId 99 shows only the popup, while 100 also starts the delayed reward.
        if (itemId >= 100)
        {
            MainScript.Instance.StartCoroutine(testWait());
        }
	}

    private System.Collections.IEnumerator testWait()
    {
        yield return new UnityEngine.WaitForSeconds(0.5f);
        // Type 5 skips the knapsack and money rewards. Instead it shows the prop in
        // UploadGameRunWnd, with IsBlessing raised only around that call.
        if (type != 5)
        {
            Player.GetKanpsackManager().OnReward(itemId, itemNum);
            Player.GetMoneyManager().OnReward(itemId, itemNum);
            ManagerClass<LadderLogicManager>.Instance.usePropC2S(itemId, true);
        }
        else if (Window<UploadGameRunWnd>.Exist)
        {
            UploadGameRunWnd.IsBlessing = true;
            Window<UploadGameRunWnd>.Instance.showProp(itemId, false);
            UploadGameRunWnd.IsBlessing = false;
        }
    }
}
