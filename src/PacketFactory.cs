/*
 * Turns an incoming message code and its raw bytes into the matching packet object. getPacket
 * records the code in User.Gamelogincode, then a single switch picks the class whose constructor
 * receives both arguments. Any code the switch does not list returns null. Construction only
 * stores the data: the packets shown here decode in process(), which getPacket does not call.
 * Every case code is even, while the request classes shown here send odd codes such as 407 or
 * 1103.
 */
using System.Net.Sockets;

/// <summary>
/// Holds no fields. Its one static method is the whole mapping, so it never needs an instance.
/// </summary>
public class PacketFactory
{
    /// <summary>
    /// code selects the class and is also passed on unchanged, so each packet receives its own
    /// code. readData is handed over without any check here, and a null array is not rejected.
    /// </summary>
    public static LinkReadAndWritePacket getPacket(int code, byte[] readData)
    {
        // This is written before the switch, so it holds the latest code received even when that
        // code is unknown. For example, after code 9 arrives it reads 9, and no packet is built.
        User.Gamelogincode = code;
        // The switch matches exact values only, and the listed order has no effect, as with 1330
        // placed before 1328. Gaps between listed codes fall to default: 1524, between 1522 and
        // 1526, yields null, as do the even codes 2214 through 2224.
        switch (code)
        {
        // Each case returns at once, so no case falls through and at most one object is created
        // per call.
        case 2: return new RegisterSTOC(code, readData);
        case 4: return new LoginSTOC(code, readData);
        case 8: return new GeneralErrorSTOC(code, readData);
        case 102: return new LoginsSTOC(code, readData);
        case 104: return new CreateRoleSTOC(code, readData);
        case 106: return new EnterGameSTOC(code, readData);
        case 108: return new NameSetSTOC(code, readData);
        case 110: return new CheckNameSTOC(code, readData);
        case 118: return new GetVoiceDataSTOC(code, readData);
        case 120: return new UpdateVoiceSTOC(code,readData);
        case 122: return new GetHeadDataSTOC(code,readData);
        case 124: return new UpdateHeadSTOC(code, readData);
        case 126: return new GetAutographDataSTOC(code, readData);
        case 128: return new UpdateAutographSTOC(code, readData);
        case 130: return new GetLifeAccordingSTOC(code,readData);
        case 134: return new HeartSTOC(code, readData);
        case 136: return new addLifeAccordingSTOC(code, readData);
        case 138: return new delLifeAccordingSTOC(code,readData);
        case 140: return new GetForumDataSTOC(code,readData);
        case 142: return new AddForumSTOC(code, readData);
        case 146: return new GetPlayerRedisSTOC(code,readData);
        case 148: return new GetPlayerInfoSTOC(code,readData);
        case 150: return new GetMatchPlayerHeadSTOC(code, readData);
        case 152: return new GetOpenVoiceSTOC(code,readData);
        case 154: return new GetOpenLifeAccordingSTOC(code,readData);
        case 156: return new GetOpenHeadSTOC(code,readData);
        case 158: return new GetOpenAutographSTOC(code,readData);
        case 160: return new GetLevelAndExpSTOC(code,readData);
        case 162: return new GetExpSTOC(code,readData);
        case 164: return new OpenGetLevelByIdSTOC(code,readData);
        case 166: return new UpdateNewExpSTOC(code,readData);
        case 168: return new GetLoginStatusSTOC(code,readData);
        // 170 builds GetPlayerInfoByIdSTOC, whose process reads role id, sex, autograph, follow
        // flag and name, then reopens SeePanelWnd. GetPlayerInfoByIdCTOS sends the neighbouring
        // odd code 169.
        case 170: return new GetPlayerInfoByIdSTOC(code,readData);
        case 172: return new GetLanguageTypeSTOC(code, readData);
        //背包物品
        case 202: return new GetBagGoodsSTOC(code, readData);
        case 204: return new UseBagGoodsSTOC(code, readData);
        case 206: return new ConsumeMoneySTOC(code, readData);
        //签到
        case 302: return new SignSTOC(code, readData);
        //副本
        case 404: return new OpenDuplicateSTOC(code, readData);
        // 302 above builds SignSTOC, which updates Player's sign state and may then open SignWnd
        // or send a task status request.
        case 406: return new RewardDuplicateSTOC(code, readData);
        // 408 builds ChapDupRewardSTOC, which reads box ids and goods; item ids 1 to 4 overwrite
        // Player.Gode, Diamond, Leave or Physical. ChapDuplicateCTOS sends 407.
        case 408: return new ChapDupRewardSTOC(code, readData);
        case 412: return new ClientBattleSTOC(code, readData);
        //系统公告
        case 502: return new SystemNoticeSTOC(code, readData);
        //金币数值变化
        case 506: return new RoleUpmoneySTOC(code, readData);
       //体力数值的变化
        case 508: return new EnergyChangeSTOC(code, readData);
        //排行榜
        case 602: return new GetRankingSTOC(code, readData);
        // The cases just above map 506 to RoleUpmoneySTOC, which sets Player currencies and
        // refreshes windows. They also map 508 to EnergyChangeSTOC, which sets Player.Physical,
        // and 602 to GetRankingSTOC, which fills RankingListWnd.
        case 604: return new ChangeRakingSTOC(code, readData);
        //每日幸运
        case 702: return new GetLuckySTOC(code, readData);
        // 704 builds LuckySTOC, which passes goods and an award id to RewardWnd. 702 above builds
        // GetLuckySTOC, which reads only one byte. The matching requests send 701 and 703.
        case 704: return new LuckySTOC(code, readData);
        //每日任务
        case 802: return new GetDailyTaskArraySTOC(code, readData);
        case 804: return new UpdateTaskDataSTOC(code, readData);
        case 810: return new GetTaskPrizeSTOC(code, readData);
        case 812: return new IsReceiveTaskSTOC(code, readData);
        //系统邮件
        case 902: return new GetEmailSTOC(code, readData);
        case 904: return new EmailSTOC(code, readData);
        case 906: return new SendEmailSTOC(code, readData);
        case 908: return new GiveFriendEnergySTOC(code, readData);
        case 910: return new DeleteEmailSTOC(code, readData);
        //好友
        case 1002: return new LoadFriendListSTOC(code, readData);
        case 1004: return new AddFriendSTOC(code, readData);
        case 1006: return new AgreedAddFriendSTOC(code, readData);
        case 1008: return new DeleteFriendSTOC(code, readData);
        case 1010: return new RefuseAddFriendSTOC(code, readData);
        case 1012: return new RecommendFriendSTOC(code, readData);
        //商城
        case 1102: return new GetShoppingSTOC(code, readData);
        // The shop packets share Player.MallMap. 1102 above replaces the whole map, while 1104 and
        // 1106 add or update single entries keyed by goods id. 1112 only passes its type to
        // ShoppingWnd.ShowHuiFu.
        case 1104: return new ShoppingSTOC(code, readData);
        case 1106: return new ReceiveMallSTOC(code, readData);
        case 1108: return new GetExchangeInfoSTOC(code, readData);
        case 1110: return new IsExchangeSuccessSTOC(code, readData);
        case 1112: return new ShoppingKindSTOC(code, readData);
        case 1114: return new FirstRechargeSTOC(code, readData);
        //充值
        case 1202: return new GetOpenRechargeSTOC(code, readData);
        case 1204: return new RechargeOrderSTOC(code, readData);
        case 1206: return new RechargeResultSTOC(code, readData);
        //上传
        case 1302: return new UpLoadPrintSTOC(code, readData);
        case 1304: return new GetUpLoadIMGSTOC(code,readData);
        case 1306: return new DeleteIcoDataSTOC(code,readData);
        case 1308: return new GetAllIcoDataSTOC(code, readData);
        case 1310: return new GetUnlockSTOC(code, readData);
        case 1312: return new UlocakSTOC(code,readData);
        case 1314: return new GetUploadRoleSTOC(code, readData);
        case 1316: return new GetUploadByRoleIdSTOC(code, readData);
        case 1318: return new UpdateUploadTypeSTOC(code,readData);
        case 1320: return new GetUploadByTypeSTOC(code,readData);
        case 1322: return new GetAtlasIdSTOC(code,readData);
        case 1324: return new UploadAtlasSTOC(code, readData);
        case 1326: return new GetUploadAtlasTypeSTOC(code,readData);
        case 1330: return new GetDownNoticePointSTOC(code,readData);
        case 1328: return new DownNoticePointSTOC(code,readData);
        case 1340: return new DeleteMePointIdSTOC(code, readData);
        case 1342: return new GetUploadLabelSTOC(code,readData);
        case 1344: return new AddUploadBarrageSTOC(code, readData);
        case 1346: return new GetUploadBarrageSTOC(code, readData);
        case 1348: return new SetUploadFlowerSTOC(code, readData);
        case 1350: return new GetReportSTOC(code, readData);
        case 1352: return new GetUploadRankSTOC(code,readData);
        case 1354: return new GetUploadChallengeSTOC(code,readData);
        case 1402: return new GetHomemadeShutAddressAndIdSTOC(code, readData);
        //农场
        case 1404: return new GetStubbleSTOC(code,readData);
        case 1406: return new ReceiveRewardSTOC(code,readData);
        //巅峰对决
        case 1502: return new SignUpLadderHighSTOC(code,readData);
        case 1504: return new StartUpLadderHighMatchSTOC(code,readData);
        case 1506: return new UsePropLadderHighMatchSTOC(code,readData);
        case 1508: return new AddPorintLadderHighMatchSTOC(code,readData);
        case 1510: return new FieldVictoryLadderHighMatchSTOC(code,readData);
        case 1512: return new LadderHighHalfwayExceptionSTOC(code,readData);
        case 1514: return new ResetMatchSTOC(code,readData);
        case 1516: return new ChangePointAtlasSTOC(code,readData);
        case 1518: return new BreakSealHighMatchSTOC(code,readData);
        case 1520: return new UpdateHPValueHighMatchSTOC(code,readData);
        case 1522: return new OpenBlessingSTOC(code,readData);
        case 1526: return new DownloadTypeSTOC(code,readData);
        case 1528: return new WrongPointHighMatchSTOC(code,readData);
        //新手引导
        case 1702: return new GetGuideNoviceSTOC(code, readData);
        //关注
        case 1802: return new OpenFollowListSTOC(code,readData);
        case 1804: return new AddFollowSTOC(code,readData);
        case 1806: return new DeleteFollowSTOC(code,readData);
        case 1808: return new GetFollowNoticeSTOC(code,readData);
        case 1810: return new IsFollowNoticeSTOC(code, readData);
        case 1812: return new GetFollowSingleNoticeSTOC(code,readData);
        case 1814: return new IsFollowSTOC(code,readData);
        case 1816: return new GetVagueFollowSTOC(code, readData);
        case 1818: return new UpdateFollowTypeSTOC(code, readData);
        case 1820: return new FollowVerificationSTOC(code,readData);
        //成就
        case 1902: return new CompleteAchievementSTOC(code,readData);
        case 1906: return new GetAchievementSTOC(code,readData);
        case 1908: return new GetNewestScheduleSTOC(code,readData);
        case 1910: return new GiveRewardSTOC(code,readData);

        // 2002 stands alone, and neighbouring even codes such as 2004 match nothing and return
        // null.
        case 2002: return new GetNoticeSTOC(code, readData);
        //鲜花
        case 2102: return new GetFlowersDataSTOC(code,readData);
        case 2104: return new AddFlowersSTOC(code,readData);
        case 2106: return new GetReceivedFlowerNumSTOC(code,readData);
        //帮派
        case 2202: return new CreateGangSTOC(code, readData);
        case 2204: return new SuccessOrFailSTOC(code, readData);
        case 2206: return new UpgradeSTOC(code, readData);
        case 2208: return new AgreeApplySTOC(code, readData);
        case 2210: return new GetGangSignSTOC(code,readData);
        case 2212: return new AddGangSTOC(code,readData);
        case 2226: return new GangMemberStealSTOC(code, readData);
        case 2228: return new GangHarvestSTOC(code, readData);
        case 2230:return new GetGangSTOC(code,readData);

        case 2232 : return new GetGangChatSTOC(code, readData);
        case 2234: return new GetGangHelpAllSTOC(code, readData);
        case 2238:return new GetGangAllSTOC(code,readData);
        case 2240:return new GetApplyAllRoleSTOC(code,readData);
        case 2242:return new GetHelpInfoSTOC(code,readData);
        case 2244: return new GetVagueGangSTOC(code, readData);
        //googleGCM
        case 2302: return new GetGoogleGCMSTOC(code,readData);

        // Any unlisted code, including the odd request codes, ends here with null and no
        // exception. A caller that goes on to call process() must check for null first.
        default: return null;
              
        }
    }
   
}
