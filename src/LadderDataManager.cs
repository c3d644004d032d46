using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// State of the ladder ("peak") match the player has chosen and is playing: the chosen Dungeon row,
/// the room and map ids the server gave, the contestants, the atlases to download and the round
/// clock. LadderLogicManager fills it from the socket replies; the ladder windows read it.
/// One instance, the same through LadderDataManager.Instance, Singleton&lt;LadderDataManager&gt; and
/// ManagerClass&lt;LadderDataManager&gt;.
/// </summary>
public class LadderDataManager : Singleton<LadderDataManager>
{
    /// <summary>
    /// The ladder entries of LadderPrepositionWnd (chosen by rank) have Dungeon ids from 9 up; 1 to 8
    /// are the other matches.
    /// </summary>
    private const int FirstTiantiId = 9;

    /// <summary>
    /// The chosen match (a Dungeon table row); null until signUpLadder found one.
    /// </summary>
    public Dungeon Dungeon;

    /// <summary>
    /// The contestants of the current room, the local player first.
    /// </summary>
    public List<LadderHigh_Struct> LadderHigh_struct_List = new List<LadderHigh_Struct>();

    /// <summary>
    /// Room id of the current match (StartUpLadderHighMatchSTOC).
    /// </summary>
    public int RoomId;

    /// <summary>
    /// Map id of the current match (ResetMatchSTOC, StartUpLadderHighMatchSTOC).
    /// </summary>
    public int RegionUUId;

    /// <summary>
    /// Images left in this round, the current one included.
    /// </summary>
    public int SingleMaxCount;

    /// <summary>
    /// Images of this round in all.
    /// </summary>
    public int AtlasMaxCount;

    /// <summary>
    /// When the current image's time runs out.
    /// </summary>
    public DateTime playerTime = DateTime.Now;

    /// <summary>
    /// Ladder table id of the image being played.
    /// </summary>
    public int LadderId;

    /// <summary>
    /// Whether the local player plays with the blessing (gift bag) on.
    /// </summary>
    public bool IsBlessing;

    /// <summary>
    /// Rounds the local player has advanced in this match (0 in the first round).
    /// </summary>
    public int AdvancedNum;

    /// <summary>
    /// Ladder table ids of the images to download for the match (ResetMatchSTOC).
    /// </summary>
    public List<int> AtlasList = new List<int>();

    /// <summary>
    /// Entry cost taken by cutGode and not yet confirmed by the sign-up reply.
    /// </summary>
    private int costItemId = -1;
    private int costCount;

    /// <summary>
    /// Whether the chosen match is the ladder ("天梯赛") itself and not one of the other matches.
    /// </summary>
    public bool IsTianti()
    {
        return Dungeon != null && Dungeon.ID >= FirstTiantiId;
    }

    /// <summary>
    /// Chooses the match with this Dungeon id and forgets any previous battle. False when the table
    /// has no such row. The callers then show the match in LadderPrepositionWnd (singleClick).
    /// </summary>
    public bool signUpLadder(int matchId)
    {
        Dungeon[] all = Singleton<DungeonManager>.Instance.GetAllItem();
        if (all == null)
        {
            return false;
        }
        for (int i = 0; i < all.Length; i++)
        {
            if (all[i] != null && all[i].ID == matchId)
            {
                Dungeon = all[i];
                resetBattle();
                return true;
            }
        }
        Log4NetUitl.unityLogError("没有该比赛:" + matchId);
        return false;
    }

    /// <summary>
    /// Starts the clock of an image: its time (the match's Atime) runs out at now + Atime + delay,
    /// the delay being the pause before the image shows (start animation, image change).
    /// Called on the socket thread.
    /// </summary>
    public void addTime(float delay)
    {
        Dungeon d = Dungeon;
        float seconds = (d != null ? d.Atime : 0) + delay;
        playerTime = DateTime.Now.AddSeconds(seconds);
    }

    /// <summary>
    /// The contestant with this role id, or null.
    /// </summary>
    public LadderHigh_Struct getPlayerForRoleID(long roleId)
    {
        List<LadderHigh_Struct> list = LadderHigh_struct_List;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i] != null && list[i].ContestantId == roleId)
            {
                return list[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Takes the entry cost of the chosen match, Dungeon.Goods "itemId#count" ("null", empty or a
    /// count of -1 is free), from the player's stock. The sign-up reply keeps it or gives it back.
    /// </summary>
    public void cutGode()
    {
        costItemId = -1;
        costCount = 0;
        if (Dungeon == null || string.IsNullOrEmpty(Dungeon.Goods) || Dungeon.Goods == "null")
        {
            return;
        }
        string[] parts = Dungeon.Goods.Split('#');
        int itemId;
        int count;
        if (parts.Length < 2 || !int.TryParse(parts[0], out itemId) || !int.TryParse(parts[1], out count) || count <= 0)
        {
            return;
        }
        Player.CutPropCount(itemId, count);
        costItemId = itemId;
        costCount = count;
    }

    /// <summary>
    /// The sign-up went through: the cost taken by cutGode stays taken.
    /// </summary>
    internal void keepGode()
    {
        costItemId = -1;
        costCount = 0;
    }

    /// <summary>
    /// The sign-up failed: the cost taken by cutGode goes back to the player.
    /// </summary>
    internal void returnGode()
    {
        if (costCount > 0)
        {
            Player.CutPropCount(costItemId, -costCount);
        }
        keepGode();
    }

    /// <summary>
    /// The battle is over and its windows have read it: the room, the contestants and the
    /// downloaded images are released. The chosen match stays, for againBattle.
    /// </summary>
    public void closeBattle()
    {
        resetBattle();
    }

    /// <summary>
    /// Part of the current image's time still left, 1 (full) to 0 (run out), for the time slider.
    /// </summary>
    public float checkTime()
    {
        Dungeon d = Dungeon;
        if (d == null || d.Atime <= 0)
        {
            return 0f;
        }
        double left = (playerTime - DateTime.Now).TotalSeconds;
        return Mathf.Clamp01((float)(left / d.Atime));
    }

    /// <summary>
    /// "Play again" after a result: shows the same match in LadderPrepositionWnd, ready to sign up.
    /// False when no match was chosen (the caller then goes back to the lobby).
    /// </summary>
    public bool againBattle()
    {
        if (Dungeon == null)
        {
            return false;
        }
        showMatch();
        return true;
    }

    /// <summary>
    /// Opens LadderPrepositionWnd afresh on the chosen match. It is reopened, not only shown,
    /// because it disarms its start button after a sign-up and arms it again when it opens.
    /// </summary>
    internal void showMatch()
    {
        if (Window<LadderPrepositionWnd>.Exist)
        {
            Window<LadderPrepositionWnd>.Instance.Close(true);
        }
        Window<LadderPrepositionWnd>.Instance.Open();
        Window<LadderPrepositionWnd>.Instance.singleClick();
    }

    /// <summary>
    /// Whether a won round leads to another one: matches of more than 4 players are played in
    /// rounds of 4 rooms, the field halving each round down to the final of 4.
    /// </summary>
    internal bool hasNextRound()
    {
        if (Dungeon == null || Dungeon.Limited <= 4)
        {
            return false;
        }
        return fieldSize() >= 4;
    }

    /// <summary>
    /// Players left in the match at the round AdvancedNum: Dungeon.Limited halved once a round.
    /// </summary>
    internal int fieldSize()
    {
        int limited = Dungeon != null ? Dungeon.Limited : 0;
        int rounds = Mathf.Clamp(AdvancedNum, 0, 30);
        return limited >> rounds;
    }

    /// <summary>
    /// Forgets the room, the contestants, the atlases and the images of the last battle.
    /// </summary>
    private void resetBattle()
    {
        RoomId = 0;
        RegionUUId = 0;
        LadderId = 0;
        SingleMaxCount = 0;
        AtlasMaxCount = 0;
        AdvancedNum = 0;
        IsBlessing = false;
        LadderHigh_struct_List = new List<LadderHigh_Struct>();
        AtlasList = new List<int>();
        playerTime = DateTime.Now;
        Player.getLadderViewManager().ClearResource();
    }
}
