/*
 * Drives the lobby's money flows against a scripted server. ShopTab logs in with a script, opens
 * the mall and picks a tab; each test then clicks tiles or windows and checks two things: the
 * requests the server recorded, filtered by opcode with Sent and decoded field by field with
 * PacketReader, and the labels the client shows. A script is a set of lines, each starting with a
 * request opcode and the opcode of the reply it triggers, followed by that reply's typed fields.
 * Tests change a single reply by running string Replace on ShopScript. Fields must be read in the
 * order the client wrote them.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServer;
using PlayerHost;
using UnityEngine;
using Xunit;

/// <summary>
/// The money jobs from the lobby: the shop (Mall table: leaf goods 30 "提示X3" for 20 leaves, 31 "手机" a physical
/// item for 40, 32 "冰箱" for 900; diamond packs 8 and 9 for real money), diamonds bought with real money over the
/// socket (always unpaid here), the diamond-to-gold exchange and the bag. The user has 1000 gold, 100 diamonds, 50 leaves.
/// </summary>
public class ShopTests
{
    /// <summary>
    /// The first 1103 line answers a leaf purchase with 1000 gold, 100 diamonds and 30 leaves, that
    /// is the 50 held less the 20 the goods cost, which is why LeafLabel later reads "30". The 1201
    /// line's b:1 opens the recharge gate (other tests turn it into -1), and the 201 line is an
    /// empty bag reply.
    /// </summary>
    private const string ShopScript = @"
1103 506 l:1000 i:100 i:30
1103 1104 b:1 i:1 i:30 b:1
1111 1112 i:31 b:1 i:1 i:1
1201 1202 b:1 s: s:
201 202 b:1 i:0
";

    private static GameRun ShopTab(string script, string tab)
    {
        // InLobby logs in and chooses the server before returning; the 0.3 s wait lets the mall
        // window finish opening before the tab is clicked.
        GameRun run = GameRun.InLobby(script);
        run.Click("MallButton");
        run.Wait(0.3f);
        run.Click(tab);
        return run;
    }

    /// <summary>Clicks a button of the index-th goods tile shown (the tabs list the tiles in Mall table order).</summary>
    private static void ClickTile(GameRun run, int index, string button)
    {
        // The "#n" suffix selects the n-th match of a path and counts from 1, so index 0 becomes
        // "#1".
        run.Click("SingleGoods(Clone)/" + button + "#" + (index + 1));
    }

    private static List<Request> Sent(GameRun run, short opcode)
    {
        // Searches every request the server has recorded since the run began, so an empty list
        // means the client never sent that opcode.
        return run.Server.Requests.Where(r => r.Opcode == opcode).ToList();
    }

    [Fact]
    public void ShopTabsListTheMallGoodsOfEachKind()
    {
        using (GameRun run = ShopTab(ShopScript, "YeZiBtn"))
        {
            // Collects the name label of each active goods tile in scene order; the leaf tab must
            // list all three leaf goods and none of the diamond packs.
            List<string> names = Scene.ActiveObjects().Where(o => Scene.PathOf(o).EndsWith("SingleGoods(Clone)/AwardLabel"))
                .Select(o => o.GetComponent<UILabel>().text).ToList();
            Assert.Equal(new[] { "提示X3", "手机", "冰箱" }, names);
            Assert.Equal("20", run.Label("SingleGoods(Clone)/BuyBtn/BuyNeedLabel"));
            run.Click("ZuanShiBtn");
            // run.Label reads the first match, so on the diamond tab this is the first pack's
            // text.
            Assert.Equal("钻石X60", run.Label("SingleGoods(Clone)/AwardLabel"));
            Assert.Equal("首充送60钻石", run.Label("SingleGoods(Clone)/DesLabel"));
        }
    }

    [Fact]
    public void BuyingWithLeavesSends1103AndShowsTheServersMoneyAndTheReward()
    {
        using (GameRun run = ShopTab(ShopScript, "YeZiBtn"))
        {
            ClickTile(run, 0, "BuyBtn");
            Assert.Equal("您是否要消费20叶子购买礼包", run.Label("MessageBoxWnd/MessageLabel"));
            run.Click("MessageBoxWnd/OKButton");
            run.Wait(0.3f);

            // The purchase request carries the Mall id and then 3; Single also proves that
            // confirming sent exactly one request.
            PacketReader buy = Sent(run, 1103).Single().Fields();
            Assert.Equal(30, buy.ReadInt());
            Assert.Equal(3, buy.ReadInt());
            Assert.Equal("30", run.Label("ShoppingWnd/LeafLabel"));
            Assert.Equal("提示", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
            Assert.Equal("X3", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // The client asks for the bag (201) after the purchase, so the script needs a line for
            // 201.
            Assert.NotEmpty(Sent(run, 201));
        }
    }

    [Fact]
    public void APhysicalItemAsksForTheAddressAndSendsItWith1111()
    {
        using (GameRun run = ShopTab(ShopScript, "YeZiBtn"))
        {
            ClickTile(run, 1, "BuyBtn");
            Assert.Equal("手机", run.Label("PhoneUI/GetName"));
            // The address text must reach the server unchanged, as the second field of 1111 after
            // the Mall id 31.
            run.Type("PhoneUI/PhoneUIInput", "姓名：张三 地址：北京");
            run.Click("PhoneUI/OKBtn");
            run.Wait(0.2f);

            PacketReader order = Sent(run, 1111).Single().Fields();
            Assert.Equal(31, order.ReadInt());
            Assert.Equal("姓名：张三 地址：北京", order.ReadUTF());
            // A successful order closes the address panel and shows the confirmation message.
            Assert.False(run.Active("ShoppingWnd/PhoneUI"));
            Assert.Equal("兑换成功，我们将于72小时内发出奖品，请注意查收！", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void TooFewLeavesOrNoAddressSendNothing()
    {
        using (GameRun run = ShopTab(ShopScript, "YeZiBtn"))
        {
            // Tile 2 costs 900 leaves against the 50 held, so the client refuses on its own
            // without sending a request.
            ClickTile(run, 2, "BuyBtn");
            Assert.Equal("对不起您的叶子不够购买此商品", run.Label("MessageBoxWnd/MessageLabel"));
            run.Click("MessageBoxWnd/OKButton");

            ClickTile(run, 1, "BuyBtn");
            // Confirming an empty address keeps the panel open; the two Empty checks below prove
            // that neither refusal reached the server.
            run.Click("PhoneUI/OKBtn");
            Assert.Equal("兑换错误，地址不能为空！", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.True(run.Active("ShoppingWnd/PhoneUI"));
            Assert.Empty(Sent(run, 1103));
            Assert.Empty(Sent(run, 1111));
        }
    }

    [Fact]
    public void ARealMoneyPurchaseStaysUnpaidAndAddsNoDiamonds()
    {
        using (GameRun run = ShopTab(ShopScript, "ZuanShiBtn"))
        {
            ClickTile(run, 0, "BuyBtn");
            run.Wait(0.5f);

            // The gate query 1201 and the order 1203 are both recorded on the "tcp" channel.
            Assert.Equal("tcp", Sent(run, 1201).Single().Channel);
            Request order = Sent(run, 1203).Single();
            Assert.Equal("tcp", order.Channel);
            PacketReader fields = order.Fields();
            Assert.Equal(20001L, fields.ReadLong());
            // The byte and the two strings between the leading long and the product id are read
            // only to pass over them and reach "jb_1".
            fields.ReadByte();
            fields.ReadUTF();
            fields.ReadUTF();
            Assert.Equal("jb_1", fields.ReadUTF());
            // Because the server leaves the recharge unpaid, the client shows the error message
            // and the diamonds stay at 100, both in the label and in Player.
            Assert.Equal("验证错误", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.Equal("100", run.Label("ShoppingWnd/GodLabel"));
            Assert.Equal(100, Player.Diamond);
        }
    }

    [Fact]
    public void AClosedRechargeGateSendsNoOrder()
    {
        // Replacing b:1 with b:-1 closes the gate: 1201 is still sent, but no 1203 order follows.
        using (GameRun run = ShopTab(ShopScript.Replace("1201 1202 b:1", "1201 1202 b:-1"), "ZuanShiBtn"))
        {
            ClickTile(run, 0, "BuyBtn");
            run.Wait(0.5f);

            Assert.NotEmpty(Sent(run, 1201));
            Assert.Empty(Sent(run, 1203));
            Assert.Equal(100, Player.Diamond);
        }
    }

    [Fact]
    public void OnlyTheTestsOwnCallMakesARechargePaid()
    {
        // A script answering 1201 with a paid first recharge 1206 (the gate closed, so no order
        // follows) leaves it unpaid and the first-recharge gift still to buy.
        using (GameRun run = ShopTab(ShopScript.Replace("1201 1202 b:1 s: s:", "1201 1202 b:-1 s: s:\n1201 1206 b:1 s:o1 b:1"), "ZuanShiBtn"))
        {
            ClickTile(run, 0, "BuyBtn");
            run.Wait(0.5f);
            // The added 1206 line is a reply marked paid, yet FirstCharge stays 0, so a scripted
            // reply on its own does not complete a recharge.
            Assert.Equal("验证错误", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.Equal(0, Player.FirstCharge);
        }
        using (GameRun run = ShopTab(ShopScript, "ZuanShiBtn"))
        {
            // SetRechargePaid(true) makes the following order paid, and the client then shows the
            // success message.
            run.Server.SetRechargePaid(true);
            ClickTile(run, 0, "BuyBtn");
            run.Wait(0.5f);
            Assert.Equal("充值成功", run.Label("MessageBoxWnd/MessageLabel"));
        }
    }

    [Fact]
    public void OrdersStoredOfflineAreNotResentOnThisPlatform()
    {
        // MainScript.Start resends GoogleOrder.xml on Android (Google login) and reads IosOrder.xml on iOS only.
        string order = "<root><style><getOrderId>GPA.1</getOrderId><getToken>token1</getToken><itemId>jb_1</itemId></style></root>";
        // The setup callback gets the persistent directory before the game starts, so both saved
        // order files exist when MainScript.Start runs.
        using (GameRun run = GameRun.InLobby("", dir =>
        {
            File.WriteAllText(Path.Combine(dir, "GoogleOrder.xml"), order);
            File.WriteAllText(Path.Combine(dir, "IosOrder.xml"), order);
        }))
        {
            Assert.Empty(Sent(run, 1203));
            // The Google order file is neither sent nor deleted on this platform.
            Assert.True(File.Exists(Path.Combine(run.Persistent, "GoogleOrder.xml")));
        }
    }

    [Fact]
    public void ARefusedQuickBuyTakesNoDiamonds()
    {
        using (GameRun run = GameRun.InLobby("1103 1104 b:0 i:0 i:42 b:0\n"))
        {
            // As a level's prop button with no star left calls it (10 diamonds, Mall 42).
            QuickBuyWnd.BuyProp(110, (ok, id, n) => { });
            // The script's 1104 reply starts with b:0, a refusal; the callback passed to BuyProp
            // is empty because only the request and the diamond count are checked.
            run.Wait(0.3f);
            // The request carries Mall 42, and the refusal leaves the 100 diamonds untouched.
            Assert.Equal(42, Sent(run, 1103).Single().Fields().ReadInt());
            Assert.Equal(100, Player.Diamond);
        }
    }

    [Fact]
    public void ExchangingDiamondsSends1109ForTheNextRowAndShowsTheGold()
    {
        // The 1108 reply reports an exchange count of 2 and the 1109 reply sets gold to 4000. The
        // window then offers 30 diamonds for 3000 gold with 13 exchanges left, and it sends row 3,
        // the row after the count.
        string script = "1107 1108 i:2\n1109 506 l:4000 i:70 i:50\n1109 1110 z:false z:true\n";
        using (GameRun run = GameRun.InLobby(script))
        {
            run.Click("GameStartWnd/AddMoneySprite");
            Assert.Equal("30", run.Label("ExchangeWnd/UseNumber"));
            Assert.Equal("3000", run.Label("ExchangeWnd/GetNumber"));
            Assert.Equal("今日可购买 13  次", run.Label("ExchangeWnd/LimitsLabel"));
            run.Click("ExchangeWnd/ExchangeBtn");
            run.Wait(0.3f);

            Assert.Equal(3, Sent(run, 1109).Single().Fields().ReadByte());
            Assert.Equal("金币", run.Label("HintAwardWnd/AwardList/Award1/AwardNameLabel"));
            Assert.Equal("X3000", run.Label("HintAwardWnd/AwardList/Award1/AwardNumLabel"));
            // After one exchange the remaining count drops from 13 to 12, and the lobby's gold
            // label takes the 4000 from the reply.
            Assert.Equal("今日可购买 12  次", run.Label("ExchangeWnd/LimitsLabel"));
            Assert.Equal("4000", run.Label("GameStartWnd/MoneyLabel"));
        }
    }

    [Fact]
    public void ExchangingWithTooFewDiamondsSendsNothing()
    {
        // A count of 14 leads the window to the not-enough-diamonds message, so no 1109 is sent.
        using (GameRun run = GameRun.InLobby("1107 1108 i:14\n"))
        {
            run.Click("GameStartWnd/AddMoneySprite");
            run.Click("ExchangeWnd/ExchangeBtn");

            Assert.Equal("对不起您的钻石不足", run.Label("MessageBoxWnd/MessageLabel"));
            Assert.Empty(Sent(run, 1109));
        }
    }

    [Fact]
    public void TheBagListsTheServersGoodsWithoutTheMoneyItems()
    {
        // The 202 reply holds three entries; the bag lists two of them, and Player.Flowers takes
        // the last entry's 5.
        using (GameRun run = GameRun.InLobby("201 202 b:1 i:3 i:1 i:1000 i:101 i:3 i:300 i:5\n"))
        {
            run.Click("BagButton");

            List<string> rows = Scene.ActiveObjects().Where(o => Scene.PathOf(o).EndsWith("SingleItem(Clone)/NameLab"))
                .Select(o => o.GetComponent<UILabel>().text + " " + o.transform.parent.FindChild("Count").GetComponent<UILabel>().text).ToList();
            Assert.Equal(new[] { "提示 3", "鲜花 5" }, rows);
            Assert.Equal("1000", run.Label("GoodsBagWnd/MoneyCountLab"));
            Assert.Equal("100", run.Label("GoodsBagWnd/DiamondCountLab"));
            Assert.Equal(5, Player.Flowers);
            // A later bag reply without flowers leaves none.
            run.Server.LoadScript(GameRun.LoginScript + "201 202 b:1 i:0\n");
            // LoadScript replaces the whole script, which is why the login lines are put back
            // before the new empty bag reply; the wait and reopening the bag make the client fetch
            // the bag again.
            run.Wait(1.1f);
            run.Click("GoodsBagWnd/CloseBtn");
            run.Click("BagButton");
            Assert.Equal(0, Player.Flowers);
        }
    }
}
