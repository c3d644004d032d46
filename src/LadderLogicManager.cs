using System;
using System.Collections.Generic;

/// <summary>
/// The ladder ("peak") match over the socket. The *C2S methods send the player's requests
/// (1501 sign up, 1503 ready, 1505 use a prop, 1507 a point, 1523 download complete, 1525 download
/// progress); the *S2C methods and the others below take the replies, which the *STOC packets hand
/// over on the main thread, update LadderDataManager and drive the windows:
/// sign up → WaitingWnd → LadderWnd → QualifyingWnd (or WaitingWnd again between rounds).
/// One instance, the same through LadderLogicManager.Instance, ManagerClass and Singleton.
/// </summary>
public class LadderLogicManager : ManagerClass<LadderLogicManager>
{
    /// <summary>
    /// The bomb match (1 V 1): each found point takes 5 s from the opponent's bomb, each wrong one
    /// gives it 5 s.
    /// </summary>
    private const int BombDungeonId = 8;
    private const int BombSeconds = 5;

    /// <summary>
    /// The lock prop, undone by BreakSealHighMatch.
    /// </summary>
    private const int LockPropId = 106;

    /// <summary>
    /// Props the player used from a blessing gift and not from the own stock, until the server
    /// confirms the use.
    /// </summary>
    private readonly List<int> blessingProps = new List<int>();

    /// <summary>
    /// Points the local player found in a row.
    /// </summary>
    private int combo;

    private LadderDataManager Data
    {
        get { return LadderDataManager.Instance; }
    }

    #region 客户端发送

    /// <summary>
    /// Signs up for the chosen match (1501, with the Dungeon id). The socket is held from here until
    /// a ladder window lets it go.
    /// </summary>
    public void signUpLadderC2S()
    {
        Dungeon dungeon = Data.Dungeon;
        if (dungeon == null)
        {
            Log4NetUitl.unityLogError("报名时没有选择比赛");
            return;
        }
        Data.closeBattle();
        // A rank-up and rewards of an earlier match (or of the login's first exp) are not this one's.
        AbsBehaviour<GradeManager>.Instance.clearShuxing();
        blessingProps.Clear();
        combo = 0;
        SocketMessage.OpenSocket();
        send(new SignUpLadderHighCTOS((short)dungeon.ID));
    }

    /// <summary>
    /// Reports a tap on the image at (x, y) (1507).
    /// </summary>
    public void addPointC2S(float x, float y)
    {
        send(new AddPorintLadderHighMatchCTOS(Data.RoomId, x, y, Data.RegionUUId));
    }

    /// <summary>
    /// Uses one prop (1505). isBlessing: the prop came from a blessing gift, so its use does not
    /// count against the player's own stock when the server confirms it.
    /// </summary>
    public void usePropC2S(int itemId, bool isBlessing)
    {
        if (isBlessing)
        {
            blessingProps.Add(itemId);
        }
        send(new UsePropLadderHighMatchCTOS(Data.RoomId, Player.RoleID, itemId, 1, Data.RegionUUId));
    }

    /// <summary>
    /// Download progress of the match images (0 to 100) for the other players' waiting windows
    /// (1525); at 100 the download is complete (1523) and the player is ready to start (1503).
    /// Sent only while the match socket is open.
    /// </summary>
    public void DownComplete(sbyte progress)
    {
        if (!Global.IsOpenSocket)
        {
            return;
        }
        int regionUUId = Data.RegionUUId;
        send(new DownloadTypeCTOS(regionUUId, progress));
        if (progress >= 100)
        {
            send(new DownloadCompleteCTOS(regionUUId));
            send(new StartLadderHighMatchCTOS());
        }
    }

    /// <summary>
    /// Name of the round being played ("128强" … "8强", "冠军赛" for the last 4), from the match size
    /// and the rounds advanced. isKey: the plain name (QualifyingWnd matches on it); otherwise the
    /// name in the player's language, for a label.
    /// </summary>
    public string getChangci(bool isKey)
    {
        int field = Data.fieldSize();
        string key = field <= 4 ? "冠军赛" : field + "强";
        return isKey ? key : LocalizationUtil.getKey(key);
    }

    #endregion

    #region 服务器返回

    /// <summary>
    /// Sign-up reply (1502). Success: the entry cost stays taken and the waiting window replaces the
    /// match window. Failure: the cost goes back and the match is shown again to retry.
    /// </summary>
    public void signUpLadderS2C(bool isState, long nowTime, sbyte type)
    {
        guard("signUpLadderS2C", () =>
        {
            if (nowTime > 0)
            {
                Player.NowTime = U.ConvertIntDateTime(nowTime);
            }
            if (isState)
            {
                Data.keepGode();
                if (Window<LadderPrepositionWnd>.Exist)
                {
                    Window<LadderPrepositionWnd>.Instance.Close(true);
                }
                Window<WaitingWnd>.Instance.Open();
            }
            else
            {
                Log4NetUitl.unityLog("报名失败 type=" + type);
                Data.returnGode();
                SocketMessage.CloseSocket(false);
                Data.showMatch();
                Window<MessageBoxWnd>.Instance.Show("报名失败");
            }
        });
    }

    /// <summary>
    /// The players matched so far and the images of the match (1514): the waiting window shows the
    /// players and downloads the images.
    /// </summary>
    public void resetMatchS2C(List<MatchPlayer_Struct> matchPlayerArray, int regionUUId, List<int> atlasList, int startFightTime)
    {
        guard("resetMatchS2C", () =>
        {
            Data.RegionUUId = regionUUId;
            Data.AtlasList = atlasList ?? new List<int>();
            Log4NetUitl.unityLog("重新匹配 players=" + (matchPlayerArray == null ? 0 : matchPlayerArray.Count) + " startFightTime=" + startFightTime);
            Window<WaitingWnd>.Instance.showWaiting(matchPlayerArray ?? new List<MatchPlayer_Struct>());
        });
    }

    /// <summary>
    /// The match starts (1504): room, contestants and first image are kept, and the waiting window
    /// hands over to LadderWnd (with the start animation in the first round, at once later).
    /// </summary>
    public void startLadderS2C(bool isState, int ladderId, int roomId, List<LadderHigh_Struct> ladderHigh_List, int regionUUId, sbyte singleMaxCount)
    {
        guard("startLadderS2C", () =>
        {
            if (!isState)
            {
                if (Window<WaitingWnd>.Exist)
                {
                    Window<WaitingWnd>.Instance.Close(true);
                }
                SocketMessage.CloseSocket(false);
                Data.showMatch();
                Window<MessageBoxWnd>.Instance.Show("匹配失败");
                return;
            }
            List<LadderHigh_Struct> players = new List<LadderHigh_Struct>();
            if (ladderHigh_List != null)
            {
                for (int i = 0; i < ladderHigh_List.Count; i++)
                {
                    LadderHigh_Struct player = ladderHigh_List[i];
                    if (player == null)
                    {
                        continue;
                    }
                    // The local player comes first: the result window leaves out entry 0 as "self".
                    if (player.ContestantId == Player.RoleID)
                    {
                        players.Insert(0, player);
                    }
                    else
                    {
                        players.Add(player);
                    }
                }
            }
            Data.LadderId = ladderId;
            Data.RoomId = roomId;
            Data.RegionUUId = regionUUId;
            Data.SingleMaxCount = singleMaxCount;
            Data.AtlasMaxCount = singleMaxCount;
            Data.LadderHigh_struct_List = players;
            LadderHigh_Struct self = Data.getPlayerForRoleID(Player.RoleID);
            Data.IsBlessing = self != null && self.IsBlessing;
            combo = 0;
            Window<WaitingWnd>.Instance.otherStartGame((sbyte)(Data.AdvancedNum > 0 ? 2 : 1));
        });
    }

    /// <summary>
    /// A contestant tapped (1508): a found point (disId above 0) counts for them and is shown, the
    /// HP list (life match) is applied, and in the bomb match the opponents' bombs lose time.
    /// </summary>
    public void addPointS2C(int roomId, long roleId, float x, float y, int disId, int regionUUId, List<UpHpValue_Struct> hpValueList)
    {
        guard("addPointS2C", () =>
        {
            bool hpChanged = applyHp(hpValueList);
            LadderHigh_Struct player = Data.getPlayerForRoleID(roleId);
            if (player == null)
            {
                if (hpChanged && Window<LadderWnd>.Exist)
                {
                    Window<LadderWnd>.Instance.updateAllHp();
                }
                return;
            }
            if (disId > 0)
            {
                player.addPorint(x, y);
                if (Window<LadderWnd>.Exist)
                {
                    Window<LadderWnd>.Instance.addPoint(player, disId);
                    if (roleId == Player.RoleID)
                    {
                        combo++;
                        Window<LadderWnd>.Instance.showCombo(roleId, combo);
                    }
                }
                cutTime(roleId, false);
            }
            else if (hpChanged && Window<LadderWnd>.Exist)
            {
                Window<LadderWnd>.Instance.updateAllHp();
            }
        });
    }

    /// <summary>
    /// A prop was used (1506): each affected contestant gets its effect time (the local player's
    /// PropTimeManager plays it from the same list), the avatars show the prop, and the user's own
    /// prop button starts its cooldown.
    /// </summary>
    public void usePropS2C(int roomId, long roleId, int itemId, sbyte ladderHighSize, List<LadderReleaseItem_Struct> releaseitemlis_List, int regionUUId)
    {
        guard("usePropS2C", () =>
        {
            bool exist = Window<LadderWnd>.Exist;
            if (releaseitemlis_List != null)
            {
                for (int i = 0; i < releaseitemlis_List.Count; i++)
                {
                    LadderReleaseItem_Struct release = releaseitemlis_List[i];
                    LadderHigh_Struct player = release == null ? null : Data.getPlayerForRoleID(release.ContestantId);
                    if (player == null || release.PropList == null)
                    {
                        continue;
                    }
                    for (int j = 0; j < release.PropList.Count; j++)
                    {
                        LadderHigh_Prop_Struct prop = release.PropList[j];
                        player.addProp(prop);
                        if (exist)
                        {
                            Window<LadderWnd>.Instance.showPropIcon(prop.ItemId, player);
                        }
                    }
                }
            }
            if (roleId == Player.RoleID)
            {
                bool fromBlessing = blessingProps.Remove(itemId);
                // Only the props with a button on LadderWnd have a cooldown to show.
                if (exist && Window<LadderWnd>.Instance.mPropIdBindObject.ContainsKey(itemId))
                {
                    Window<LadderWnd>.Instance.showPropCd(itemId, fromBlessing);
                }
            }
        });
    }

    /// <summary>
    /// A contestant undid the lock prop (1518): it ends on their avatar. The local player's own lock
    /// has already been ended by PropTimeManager, which sent the request.
    /// </summary>
    public void breakSealHigh(int regionUUId, int roomId, long roleId, int effectiveTime)
    {
        guard("breakSealHigh", () =>
        {
            if (roleId == Player.RoleID)
            {
                return;
            }
            LadderHigh_Struct player = Data.getPlayerForRoleID(roleId);
            if (player == null)
            {
                return;
            }
            LadderHigh_Prop_Struct lockProp = player.ladderhigh_prop_struct_list.Find(p => p.ItemId == LockPropId);
            if (lockProp != null)
            {
                lockProp.SurplusTime = 0;
            }
            if (Window<LadderWnd>.Exist)
            {
                Window<LadderWnd>.Instance.showPropIcon(LockPropId, player, true);
            }
        });
    }

    /// <summary>
    /// The next image (1516): the scores of the last one are set, one image fewer is left, and
    /// LadderWnd shows the new image (type 1: time ran out, 2: all points found).
    /// </summary>
    public void changePointAtlas(int regionUUId, int roomId, int atlasId, sbyte courtNum, List<ChangeAtlas_Struct> changeAtlasList, sbyte type)
    {
        guard("changePointAtlas", () =>
        {
            Data.LadderId = atlasId;
            if (Data.SingleMaxCount > 1)
            {
                Data.SingleMaxCount--;
            }
            combo = 0;
            bool exist = Window<LadderWnd>.Exist;
            if (changeAtlasList != null)
            {
                for (int i = 0; i < changeAtlasList.Count; i++)
                {
                    LadderHigh_Struct player = changeAtlasList[i] == null ? null : Data.getPlayerForRoleID(changeAtlasList[i].ContestantId);
                    if (player == null)
                    {
                        continue;
                    }
                    player.addIntegral(changeAtlasList[i].IntegralPointNum);
                    if (exist)
                    {
                        // No point id: only the player's point count is redrawn.
                        Window<LadderWnd>.Instance.addPoint(player, -1);
                    }
                }
            }
            if (exist)
            {
                Window<LadderWnd>.Instance.changePointAtlas(type);
            }
        });
    }

    /// <summary>
    /// New HP of a contestant (1520), shown on their avatar (eliminated at 0).
    /// </summary>
    public void updateHpHighMatch(long roleId, int HPValue)
    {
        guard("updateHpHighMatch", () =>
        {
            LadderHigh_Struct player = Data.getPlayerForRoleID(roleId);
            if (player == null)
            {
                return;
            }
            player.HpValue = HPValue;
            // A player who left is no longer on LadderWnd's avatars.
            if (Window<LadderWnd>.Exist && player.OffState != -1)
            {
                Window<LadderWnd>.Instance.updateItemHp(player);
            }
        });
    }

    /// <summary>
    /// A contestant tapped a wrong point (isWrong, 1528) or found one (from addPointS2C). A wrong
    /// tap ends the local player's combo; in the bomb match the opponents' bombs gain 5 s on a
    /// wrong tap and lose 5 s on a found point.
    /// </summary>
    public void cutTime(long roleId, bool isWrong)
    {
        guard("cutTime", () =>
        {
            if (isWrong && roleId == Player.RoleID)
            {
                combo = 0;
            }
            Dungeon dungeon = Data.Dungeon;
            if (dungeon == null || dungeon.ID != BombDungeonId || !Window<LadderWnd>.Exist)
            {
                return;
            }
            int change = isWrong ? BombSeconds : -BombSeconds;
            List<LadderHigh_Struct> players = Data.LadderHigh_struct_List;
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i] != null && players[i].ContestantId != roleId)
                {
                    Window<LadderWnd>.Instance.CutBombTime(change, players[i]);
                }
            }
        });
    }

    /// <summary>
    /// A contestant left (1512): marked offline, taken off the waiting window or the battle
    /// avatars; when every opponent has left, the battle stops until the result comes.
    /// </summary>
    public void lostConnectLadderS2C(int roomId, long contestantId, int regionUUId)
    {
        guard("lostConnectLadderS2C", () =>
        {
            if (Window<WaitingWnd>.Exist)
            {
                Window<WaitingWnd>.Instance.otherDelete(contestantId);
            }
            LadderHigh_Struct player = Data.getPlayerForRoleID(contestantId);
            if (player == null)
            {
                return;
            }
            player.OffState = -1;
            if (!Window<LadderWnd>.Exist)
            {
                return;
            }
            Window<LadderWnd>.Instance.lostConnect(player);
            List<LadderHigh_Struct> players = Data.LadderHigh_struct_List;
            for (int i = 0; i < players.Count; i++)
            {
                if (players[i] != null && players[i].ContestantId != Player.RoleID && players[i].OffState != -1)
                {
                    return;
                }
            }
            Window<LadderWnd>.Instance.stopGame();
        });
    }

    /// <summary>
    /// The room's result (1510; the packet has already set the rewards and win streak). A won
    /// round with more rounds to come goes back to the waiting window; otherwise the result window
    /// plays its win or loss animation and then shows the result.
    /// </summary>
    public void closeBattleS2C(int roomId, long victoryId, int advancedNum, short rank, short size, int regionUUId)
    {
        guard("closeBattleS2C", () =>
        {
            Data.AdvancedNum = advancedNum;
            bool isVictory = victoryId == Player.RoleID;
            Log4NetUitl.unityLog("比赛结束 victory=" + isVictory + " advancedNum=" + advancedNum + " rank=" + rank + " goods=" + size);
            if (Window<LadderWnd>.Exist)
            {
                Window<LadderWnd>.Instance.stopGame();
                Dungeon dungeon = Data.Dungeon;
                if (dungeon != null && dungeon.ID == BombDungeonId)
                {
                    Window<LadderWnd>.Instance.showBaopoEnd(victoryId);
                }
            }
            if (isVictory && Data.hasNextRound())
            {
                if (Window<LadderWnd>.Exist)
                {
                    Window<LadderWnd>.Instance.Close(true);
                }
                Window<WaitingWnd>.Instance.showWaiting();
                return;
            }
            Window<QualifyingWnd>.Instance.ShowWinAnim(isVictory);
            DelayDo.DelayDoWithTime("天梯结算", () =>
            {
                if (Window<QualifyingWnd>.Exist)
                {
                    Window<QualifyingWnd>.Instance.clearingTheBattle(isVictory);
                }
            }, 2f);
        });
    }

    #endregion

    /// <summary>
    /// Sets the HP of each listed contestant; whether any was set.
    /// </summary>
    private bool applyHp(List<UpHpValue_Struct> hpValueList)
    {
        if (hpValueList == null || hpValueList.Count == 0)
        {
            return false;
        }
        bool changed = false;
        for (int i = 0; i < hpValueList.Count; i++)
        {
            LadderHigh_Struct player = hpValueList[i] == null ? null : Data.getPlayerForRoleID(hpValueList[i].RoleId);
            if (player != null)
            {
                player.HpValue = hpValueList[i].HpValue;
                changed = true;
            }
        }
        return changed;
    }

    /// <summary>
    /// Runs a reply handler. A packet whose socketProcess throws stays queued and runs again every
    /// frame, so a failure here is logged and not passed on.
    /// </summary>
    private static void guard(string name, Action body)
    {
        try
        {
            body();
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLogError("LadderLogicManager." + name + ": " + e);
        }
    }

    private static void send(LinkWriteOnlyPacket packet)
    {
        LinkWriteOnlyPacket.writeSocketPacket(packet.getWriteData());
    }
}
