/*
 * Client-side gang state and request layer. Action methods send a CTOS packet to Player.Ip, and
 * overloads carrying the server's answer apply it to GameGang and gangRoleList, then refresh
 * TeamWnd when it exists. Some requests stash what they acted on (nextRole, nextMember, level,
 * lastHelpMemberId, lastStealMemberId). The matching result overload, which receives only a flag
 * or code, uses that stash to know what to change. So a request must come before its result, and a
 * second request sent before the first result arrives overwrites the stash. Members that read
 * GameGang or gangRoleList need them set by OpenTeamWnd(true, ...); Clear, TuiChu and OnCloseWnd
 * reset both to null.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class TeamManager : Singleton<TeamManager>
{
    public GameGang_Struct GameGang;
    public List<GangRole_Struct> gangRoleList;
    /// <summary>
    /// Holds -1 until the first help request; HelpMember(sbyte) uses it to find the member who was
    /// helped.
    /// </summary>
    private long lastHelpMemberId = -1;
    /// <summary>
    /// Set by StealOrHarvest and read by GangHarvest(bool) to find whose surplus to reduce.
    /// </summary>
    private long lastStealMemberId = -1;
    /// <summary>
    /// Target of the last president change request, applied by SetFounder(bool) on success.
    /// </summary>
    private GangRole_Struct nextRole;
    /// <summary>
    /// Member named in the last expel request, removed by KaiChu(bool) on success.
    /// </summary>
    private GangRole_Struct nextMember;
    /// <summary>
    /// Join level from the last ChangeSetting request, copied into GameGang by ChangeSetting(bool).
    /// </summary>
    private int level = -1;
    public void OpenTeamWnd()
    {
        // A TeamId below 1000 is handled as having no gang, so the full gang list is requested;
        // Clear and TuiChu set TeamId to 0, which takes this branch.
        if (Player.TeamId < 1000)
        {
            GetGangAllCTOS getGang = new GetGangAllCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, getGang.getWriteData());
        }
        else
        {
            GetGangCTOS getGang = new GetGangCTOS(Player.TeamId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, getGang.getWriteData());
        }

    }
    /// <summary>
    /// Cached gang data changes only when isHaveGang is true. Otherwise the previous GameGang and
    /// gangRoleList stay, and data is still passed to the window.
    /// </summary>
    public void OpenTeamWnd(bool isHaveGang, object data, List<GangRole_Struct> gangRoleList = null)
    {
        if (isHaveGang)
        {
            this.GameGang = data as GameGang_Struct;
            this.gangRoleList = gangRoleList;

        }
        if (Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.OpenTeamWnd(isHaveGang, data);
        }
    }

    public void ApplyForClick(long gangId)
    {
        // Refuses locally while a gang is cached, without asking the server.
        if (GameGang != null)
        {
            Log4NetUitl.unityLogError("当前有社团，申请失败");
            Window<MessageBoxWnd>.Instance.Show("当前有社团，申请失败", MessageBoxWnd.Style.OK);
            return;
        }
        ApplyJoinGangCTOS applyJoinGang = new ApplyJoinGangCTOS(gangId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, applyJoinGang.getWriteData());
    }

    public void CreateTeam(string teamName, int badgeId)
    {
        // badgeId is narrowed to sbyte for the packet.
        CreateGangCTOS createGang = new CreateGangCTOS(teamName, (sbyte)badgeId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, createGang.getWriteData());
    }

    public void CreateTeam(sbyte typeNum, long gangId)
    {
        // Code 1 carries the new gang id. Closing and reopening TeamWnd makes it load again under
        // the new TeamId; any other code goes to the window's own CreateTeam handling.
        if (typeNum == 1)
        {
            Player.TeamId = gangId;
            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.Close(true);
            }
            Window<TeamWnd>.Instance.Open();
        }
        else
        {
            Window<TeamWnd>.Instance.CreateTeam(typeNum, null);
        }
    }

    public void CommitText(int type, string value)
    {
        // Type 1 renames the gang, type 2 changes its notice, and any other type sends nothing.
        switch (type)
        {
            case 1:
                UpdateGangNameCTOS updateGangName = new UpdateGangNameCTOS(GameGang.gangId, value);
                LinkWriteOnlyPacket.writePacket(Player.Ip, updateGangName.getWriteData());
                break;
            case 2:
                UpdateGangNoticeCTOS updateGangNotice = new UpdateGangNoticeCTOS(GameGang.gangId, value);
                LinkWriteOnlyPacket.writePacket(Player.Ip, updateGangNotice.getWriteData());
                break;
            default: break;
        }
    }


    public void DisSolveTeam()
    {
        // The president dissolves the gang; any other member leaves it instead.
        if (IsFounder())
        {
            DissolutionGangCTOS dissolutionGang = new DissolutionGangCTOS(GameGang.gangId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, dissolutionGang.getWriteData());
        }
        else
        {
            MemberOutCTOS memberOut = new MemberOutCTOS(GameGang.gangId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, memberOut.getWriteData());
        }
    }
    public void StealOrHarvest(GangRole_Struct role)
    {
        // Recorded before the branches, so it is updated even when the cooldown message is shown.
        lastStealMemberId = role.roleId;
        // Your own entry harvests. Another member can be stolen from only once their StealTime is
        // earlier than the local clock.
        if (role.roleId == Player.RoleID)
        {
            GangHarvestCTOS harvest = new GangHarvestCTOS();
            LinkWriteOnlyPacket.writePacket(Player.Ip, harvest.getWriteData());
        }
        else if (role.StealTime < System.DateTime.Now)
        {
            GangMemberStealCTOS steal = new GangMemberStealCTOS(role.roleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, steal.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("当前处于冷却时间！", MessageBoxWnd.Style.OK);
        }
    }

    public void ChangeSetting(int level)
    {
        this.level = level;
        SetGangCTOS setGang = new SetGangCTOS(GameGang.gangId, level);
        LinkWriteOnlyPacket.writePacket(Player.Ip, setGang.getWriteData());
    }

    public void SetFounder(GangRole_Struct gangRole)
    {
        // A null role sends nothing and leaves nextRole unchanged.
        if(gangRole!=null){
            nextRole = gangRole;
            UpdateGangPresidentCTOS updateGangPresident = new UpdateGangPresidentCTOS(gangRole.roleId, GameGang.gangId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, updateGangPresident.getWriteData());
        }
    }
    public void ExpelMember(GangRole_Struct gang)
    {
        nextMember = gang;
        ExpelGangCTOS expelGang = new ExpelGangCTOS(gang.roleId, GameGang.gangId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, expelGang.getWriteData());
    }
    public void HelpMember(long roleId)
    {
        // Helping yourself is refused before GangPlayer is read. GangPlayer throws if you are not
        // in gangRoleList.
        if (roleId == Player.RoleID)
        {
            Window<MessageBoxWnd>.Instance.Show("不能帮助自己！", MessageBoxWnd.StyleExt.Alpha);
            return;
        }
        if (GangPlayer.roleHelpCount > 0)
        {
            lastHelpMemberId = roleId;
            GangMemberHelpCTOS gangMemberHelp = new GangMemberHelpCTOS(roleId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, gangMemberHelp.getWriteData());
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("抱歉，您当前的互助次数不足！", MessageBoxWnd.StyleExt.Alpha);
        }
    }
    public void HelpMember(sbyte typeNum)
    {
        // Code 1 means success: your own help count drops and the helped member's surplus rises by
        // 1. Either member missing from the list only shows a message, and the other update still
        // happens.
        if (typeNum == 1)
        {
            GangRole_Struct gang = gangRoleList.Find(p => p.roleId == lastHelpMemberId);
            GangRole_Struct plgang = gangRoleList.Find(p => p.roleId == Player.RoleID);
            if (plgang != null)
            {
                plgang.CutHelpCount();
            }else{
                Window<MessageBoxWnd>.Instance.Show("本玩家不在社团玩家列表中：" , MessageBoxWnd.StyleExt.Alpha);
            }
            if (gang != null)
                gang.AddSurplus(1);
            else
                Window<MessageBoxWnd>.Instance.Show("该玩家不在社团玩家列表中：" + lastHelpMemberId, MessageBoxWnd.StyleExt.Alpha);

            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.TeamHelp(gangRoleList);
            }
        }
        else
        {
            // Code 2 and code 3 have their own messages; any other failure code shows the generic
            // one.
            string msg = "帮助失败";
            switch (typeNum)
            {
                case 2: msg = "帮助的次数达到上限"; break;
                case 3: msg = "和帮助的玩家不在同一个公会"; break;
            }
            Window<MessageBoxWnd>.Instance.Show(msg, MessageBoxWnd.StyleExt.Alpha);
        }
    }

    public bool IsFounder()
    {
        // Reads GameGang, so it needs gang data loaded before it is called.
        return GameGang.presidentId == Player.RoleID;
    }
    public bool IsFounder(long roleId)
    {
        return GameGang.presidentId == roleId;
    }
    GangRole_Struct gangPlayer;
    public GangRole_Struct GangPlayer
    {
        get
        {
            // Searches the list again on every read, so the cached field always reflects the
            // current gangRoleList.
            gangPlayer = gangRoleList.Find(p => p.roleId == Player.RoleID);
            if (gangPlayer == null)
            {
                Log4NetUitl.unityLogError("获取社团中本玩家时，出错，请查找：TeamManager==211行");
                throw new System.NullReferenceException();
            }
            return gangPlayer;
        }
    }
    public void SetText(int type)
    {
        if (Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.SetText(type);
        }
    }
    public void SetFounder(bool isSuccess)
    {
        if (isSuccess)
        {
            // Uses nextRole stashed by SetFounder(GangRole_Struct), so that request must have been
            // sent first.
            GameGang.presidentName = nextRole.roleName;
            GameGang.presidentId = nextRole.roleId;

            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.UpdateFounder();
            }

        }
    }
    public void ChangeSetting(bool isSuccess)
    {
        if (isSuccess)
        {
            // Applies the level stashed by ChangeSetting(int) only after the server confirms it.
            GameGang.injoinLevel = level;
        }
    }

    public void SQList()
    {
        GetApplyAllRoleCTOS getAllApply = new GetApplyAllRoleCTOS(Player.RoleID);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getAllApply.getWriteData());
    }
    public void SQList(List<ApplyRole_Struct> sqRoleList)
    {
        if (Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.SQList(sqRoleList);
        }
    }

    public void AgreeApply(long roleId, string name, sbyte level, bool isAgree)
    {
        // The same pending applicant is either accepted, with name and level forwarded, or
        // refused, both in the current gang.
        if (isAgree)
        {
            AgreeApplyCTOS agree = new AgreeApplyCTOS(roleId, name, level, GameGang.gangId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, agree.getWriteData());
        }
        else
        {
            RefuseApplyCTOS refuse = new RefuseApplyCTOS(roleId, GameGang.gangId);
            LinkWriteOnlyPacket.writePacket(Player.Ip, refuse.getWriteData());
        }
    }
    public void AgreeApply(GangRole_Struct gangRole)
    {
        // Adds the new member only if Contains does not already find it in the list.
        if (!gangRoleList.Contains(gangRole))
            gangRoleList.Add(gangRole);
    }

    public void Upgrade(long gangId, int level, long exp)
    {
        // Upgrade notices for any gang other than the cached one are ignored.
        if (gangId == GameGang.gangId)
        {
            // The level is narrowed to sbyte to match the field.
            GameGang.gangLevel = (sbyte)level;
            GameGang.gangExp = exp;
            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.Upgrade(level, exp);
            }
        }
    }

    public void KaiChu(bool isSuccess)
    {
        if (isSuccess)
        {
            // Removes the member stashed by ExpelMember; if that member is no longer in the list,
            // only the window is refreshed.
            GangRole_Struct gang = nextMember;
            if (gang != null&&gangRoleList.Contains(gang))
            {
                gangRoleList.Remove(gang);
            }
            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.RemoveRole();
            }
        }

    }

    public void TeamHelp()
    {
        GetGangHelpAllCTOS getAll = new GetGangHelpAllCTOS(GameGang.gangId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, getAll.getWriteData());
    }
    /// <summary>
    /// 剩余几次帮助
    /// </summary>
    /// <param name="helpStructList"></param>
    public void TeamHelp(List<GangHelp_Struct> helpStructList)
    {
        // Each help record is offered to members in list order until one's SetSurplus returns
        // true; a record no member accepts is dropped.
        for (int i = 0; i < helpStructList.Count; i++)
        {
            for (int j = 0; j < gangRoleList.Count; j++)
            {
                if (gangRoleList[j].SetSurplus(helpStructList[i]))
                    break;
            }
        }
        if (Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.TeamHelp(Singleton<TeamManager>.Instance.gangRoleList);
        }
    }



    public void Clear()
    {
        // Unlike TuiChu, GameStartWnd is shown only when TeamWnd was open.
        this.GameGang = null;
        this.gangRoleList = null;
        Player.TeamId = 0;

        if (Window<TeamWnd>.Exist)
        {
            Window<TeamWnd>.Instance.Close(true);
            Window<GameStartWnd>.Instance.Show();
        }
    }

    public void AddGang(bool isSuccess, long gangId)
    {
        if (isSuccess)
        {
            // On joining, TeamWnd is closed and reopened so that it requests the new gang through
            // OpenTeamWnd's TeamId check.
            Player.TeamId = gangId;
            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.Close(true);
            }
            Window<TeamWnd>.Instance.Open();
        }
    }

    public void TuiChu(bool isSuccess)
    {
        if (isSuccess)
        {
            // Drops the cached gang and resets TeamId so the next OpenTeamWnd() requests the gang
            // list; GameStartWnd is shown whether or not TeamWnd was open.
            this.GameGang = null;
            this.gangRoleList = null;
            Player.TeamId = 0;
            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.Close(true);
            }
            Window<GameStartWnd>.Instance.Show();
        }
    }

    public void OnCloseWnd()
    {
        // Clears the cache but keeps Player.TeamId, so reopening requests the same gang again.
        this.GameGang = null;
        this.gangRoleList = null;
    }

    public void GangHarvest()
    {
        // Requests the gang's help data again through TeamHelp.
        TeamHelp();
    }
    public void GangHarvest(bool isSteal)
    {
        // A successful steal lowers the stolen-from member's surplus by 1; false changes nothing.
        if (isSteal)
        {
            GangRole_Struct gang = gangRoleList.Find(p => p.roleId == lastStealMemberId);
            if (gang != null)
            {
                gang.AddSurplus(-1);
            }

            if (Window<TeamWnd>.Exist)
            {
                Window<TeamWnd>.Instance.TeamHelp(gangRoleList);
            }
        }
        else
        {
        }
    }
}
