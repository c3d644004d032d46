/*
 * Runs a flower-gifting dialog. On open it requests the bag goods from the server, resets the
 * amount to 1 and the grade to 0, and binds every button under BtnList to one handler that
 * dispatches on the object name. Add and remove keep currentNum within 1..99. Each change either
 * lowers the shown flower count (Player.Flowers minus currentNum) or, once that label is below 1,
 * moves currendGrad by 20 per flower, capped by Player.Diamond. Send builds AddFlowersCTOS from
 * the shown amount and currendGrad / 20.
 */
using System.Collections.Generic;
using UnityEngine;

public class GiveWnd : Window<GiveWnd>
{
    /// <summary>
    /// 按钮列表(加，减，关闭，赠送)
    /// </summary>
    private List<GameObject> btnList;
   
    /// <summary>
    /// 鲜花显示
    /// </summary>
    private UILabel mFlowers;
    /// <summary>
    /// 数量显示
    /// </summary>
    private UILabel mNum;

    /// <summary>
    /// 等级显示
    /// </summary>
    private UILabel mGrad;

    /// <summary>
    /// 赠送的花的级别
    /// </summary>
    private int currendGrad;

    /// <summary>
    /// 当前鲜花数量
    /// </summary>
    private int currentNum = 1;

    public override string PrefabName { get { return "GiveWnd"; } }
    protected override bool OnOpen()
    {
        GetBagGoodsCTOS ctos = new GetBagGoodsCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, ctos.getWriteData());
        Init();
        return base.OnOpen();
    }

    private void Init()
    {
        btnList = AbsBehaviour<PublicMethod>.Instance.Get_Obj_List(Control("BtnList"));
        mFlowers = Control("Flowers").GetComponent<UILabel>();
        mNum = Control("Num").GetComponent<UILabel>();
        mGrad = Control("Grad").GetComponent<UILabel>();

        currentNum = 1;
        currendGrad = 0;
        mNum.text = currentNum.ToString();
        // With flowers in stock, the label shows what is left after the first one: Flowers 3 shows
        // 2. With none, the grade starts at 20 to cover the first flower.
        if (Player.Flowers != 0)
        {
            mFlowers.text = (Player.Flowers - currentNum).ToString();
            mGrad.text = currendGrad.ToString();
        }
        else
        {
            mFlowers.text = Player.Flowers.ToString();
            currendGrad += 20;
            mGrad.text = currendGrad.ToString();
        }
        BtnList_Event(btnList);
    }

    /// <summary>
    /// 循环绑定按钮
    /// </summary>
    /// <param name="btnList"></param>
    private void BtnList_Event(List<GameObject> btnList)
    {
        foreach (GameObject go in btnList)
        {
            UIEventListener.Get(go).onClick = All_Btn_Click;
        }
    }

    /// <summary>
    /// 按钮的点击事件
    /// </summary>
    /// <param name="go"></param>
    private void All_Btn_Click(GameObject go)
    {
        switch (go.name)
        {
            case "AddBtn":
                if (currentNum < 99)
                {
                    currentNum++;
                    // The decision reads the label text rather than Player.Flowers. For example,
                    // with Flowers 2 the label starts at 1; one add sets it to 0, and the next add
                    // raises the grade to 20 instead.
                    if (int.Parse(mFlowers.text) < 1)
                    {
                        currendGrad += 20;
                        // When the grade would exceed Player.Diamond, both the grade and the count
                        // are rolled back and the labels stay unchanged.
                        if (currendGrad > Player.Diamond)
                        {
                            currendGrad -= 20;
                            currentNum--;
                            Window<MessageBoxWnd>.Instance.Show("您的钻石数量不足", MessageBoxWnd.StyleExt.Alpha);
                        }
                        else
                        {
                            mGrad.text = currendGrad.ToString();
                            mNum.text = currentNum.ToString();
                        }
                    }
                    else
                    {
                        mFlowers.text = (Player.Flowers - currentNum).ToString();
                        mNum.text = currentNum.ToString();
                    }
                    Log4NetUitl.unityLog("添加", null);
                }
                else
                {
                    Window<MessageBoxWnd>.Instance.Show("超过赠送的最大上限", MessageBoxWnd.StyleExt.Alpha);
                }
                break;
            case "BtnClose":
                Close();
                Log4NetUitl.unityLog("关闭窗口", null);
                break;
            case "RemoveBtn":
                // The count is decremented first; falling below 1 resets it to 1 and shows a
                // message.
                currentNum--;
                if (currentNum >= 1)
                {
                    // A grade label below 20 means no diamond-paid flowers are left, so the flower
                    // label goes up instead. Otherwise one step of 20 is taken off the grade.
                    if (int.Parse(mGrad.text) < 20)
                    {
                        mFlowers.text = (Player.Flowers - currentNum).ToString();
                        mNum.text = currentNum.ToString();
                    }
                    else
                    {
                        currendGrad -= 20;
                        mGrad.text = currendGrad.ToString();
                        mNum.text = currentNum.ToString();
                    }
                }
                else
                {
                    currentNum = 1;
                    Window<MessageBoxWnd>.Instance.Show("已经是最小值", MessageBoxWnd.Style.OK);
                }
                Log4NetUitl.unityLog("减少", null);
                break;
            case "SendBtn"://赠送按钮
                // The flower type is the number of 20-steps, so grade 60 gives 3. The amount is
                // parsed back from mNum; its cap of 99 fits in an sbyte.
                sbyte flowerType = (sbyte)(currendGrad / 20);
                AddFlowersCTOS ctos = new AddFlowersCTOS(Player.EnemyId, sbyte.Parse(mNum.text), flowerType, (sbyte)AddFlowerType.Sale, 0L);
                LinkWriteOnlyPacket.writePacket(Player.Ip,ctos.getWriteData());
                Log4NetUitl.unityLog("赠送", null);
                break;
            default:
                break;
        }

    }
}
