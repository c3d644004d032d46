/*
 * Wraps one player slot of a waiting screen. The constructor caches the slot's child controls,
 * with AddFollow and Suo treated as optional. waiting fills the slot from a MatchPlayer_Struct, or
 * resets it to the empty look for null. changeProgress, Same and the icon callback fun all work
 * against the player stored there. waitForStart fills a still-empty slot from LadderDataManager's
 * list without storing a player, and updateLockUI toggles the lock overlay where one exists.
 */
using UnityEngine;
using System;

public class singleWaitingUI
{
    public GameObject gameObject;
    UILabel mNameLabel;
    UILabel mShengliLabel;
    GameObject mHeadBG;
    UILabel mWaitLabel;
    public UITexture mHead;
    UISprite mItemBg;
    Transform mORLabel;
    Transform mAddFollow;
    GameObject mSuo;
    GameObject mQuestionList;
    UILabel ScheduleLabel;
    /// <summary>
    /// The slot's occupant, where null means empty. fun, Same and changeProgress all return false
    /// while it is null.
    /// </summary>
    private MatchPlayer_Struct mPlayer;
    public singleWaitingUI(Transform transform)
    {
        gameObject = transform.gameObject;
        mNameLabel = transform.FindChild("NameLabel").GetComponent<UILabel>();
        mShengliLabel = transform.FindChild("ShengliLabel").GetComponent<UILabel>();
        mHeadBG = transform.FindChild("HeadBG").gameObject;
        mWaitLabel = transform.FindChild("WaitLabel").GetComponent<UILabel>();
        mHead = transform.FindChild("HeadBG/Head").GetComponent<UITexture>();
        mItemBg = transform.GetComponent<UISprite>();
        // Slots without these children leave the fields null. That skips the follow-button code
        // and turns updateLockUI into a no-op.
        if (transform.FindChild("HeadBG/AddFollow") != null)
        {
            mAddFollow = transform.FindChild("HeadBG/AddFollow");
            mORLabel = transform.FindChild("HeadBG/AddFollow/ORLabel");
        }
        if (transform.FindChild("Suo") != null)
        {
            mSuo = transform.FindChild("Suo").gameObject;
        }
        mQuestionList = transform.FindChild("QuestionList").gameObject;
        ScheduleLabel = transform.FindChild("ScheduleLabel").GetComponent<UILabel>();
    }

    public void waitingIcon() 
    {
        mItemBg.spriteName = "dengdai_06";
    }
    public void waiting(MatchPlayer_Struct player) 
    {
        mPlayer = player;
        // Occupied slots show the name, wins, head and progress; empty slots show the wait label
        // and question list instead.
        mNameLabel.gameObject.SetActive(player != null);
        mShengliLabel.gameObject.SetActive(player != null);
        mHeadBG.SetActive(player != null);
        mWaitLabel.gameObject.SetActive(player == null);
        mQuestionList.SetActive(player == null);
        ScheduleLabel.gameObject.SetActive(player!=null);
        if (player != null)
        {
            ScheduleLabel.text = string.Format("{0}%",mPlayer.Progress);
            // The local player's icon is applied immediately through fun, with the dengdai_07
            // background. Other players get their default header icon and the dengdai_06
            // background, and fun is passed as the callback for their icon.
            if (player.RoleId == Player.RoleID)
            {
                fun(player.RoleId, U.getPlayerIcon());

                mItemBg.spriteName = "dengdai_07";
            }
            else
            {
                updateIconDel updateIcon = fun;
                U.getRoleIcon(player.RoleId, updateIcon);

                mHead.mainTexture = U.getDefaultIcon(player.HeaderId);
                waitingIcon();
                mItemBg.spriteName = "dengdai_06";
            }

            mNameLabel.text = player.Name;
            string GLHLabelStr = "本周胜利  ";
            GLHLabelStr = LocalizationUtil.getKey(GLHLabelStr);
            string GLHLabelSt = "  次";
            GLHLabelSt = LocalizationUtil.getKey(GLHLabelSt);
            mShengliLabel.text = GLHLabelStr + player.MatchCount.ToString() + GLHLabelSt;
           
            mItemBg.color = new Color(1, 1, 1, 1);

            if (mORLabel != null && mAddFollow != null)
            {
                // The handler reads mPlayer at click time, so it follows the current occupant. If
                // the slot has been emptied, it logs instead of sending.
                UIEventListener.Get(mAddFollow.gameObject).onClick = (go) => 
                {
                    if (mPlayer!=null)
                    {
                        AddFollowCTOS data = new AddFollowCTOS(mPlayer.RoleId);
                        LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
                    }
                    else
                    {
                        Log4NetUitl.unityLog("当前等待玩家是空对象，你不能添加关注",null);
                    }
                };
                mORLabel.parent.gameObject.SetActive(true);
                mORLabel.GetComponent<UILabel>().text = U.getFollow(player.RoleId, 0) ? "已关注" : "未关注";
                // The follow button is shown only when getFollow returns false for this role.
                mAddFollow.gameObject.SetActive(!U.getFollow(player.RoleId, 0));
            }
           
        }
        else
        {
            // An empty slot resets its background to dengdai_07, at full alpha and in white.
            mItemBg.spriteName = "dengdai_07";
            mItemBg.alpha = 1f;
            mItemBg.color = new Color(1,1,1);
        }
    }

    public void waitingDrop()
    {
        waiting(null);
    }

    public bool Same(long roleId) 
    {
        if (mPlayer==null)
        {
            Log4NetUitl.unityLog("玩家为空",null);
            return false;
        }
        return mPlayer.RoleId == roleId;
    }

    public void updateLockUI(bool isLock) 
    {
        if (mSuo==null)
        {
            return;
        }
        mSuo.SetActive(isLock);
        // Only the label text changes here; its visibility is set by waiting.
        mWaitLabel.text = isLock ? "该位置已关闭" : "等待中...";
    }

    /// <summary>
    /// Icon callback that applies only while the slot still holds the same role id, so a reply for
    /// a previous occupant is ignored. A null icon falls back to the default for HeaderId, and the
    /// icon is also registered with the ladder view manager. Returns whether it was applied.
    /// </summary>
    private bool fun(long roleId,Texture2D icon) 
    {
        if (mPlayer==null)
        {
            return false;
        }
        if (roleId == mPlayer.RoleId)
        {
            if (icon==null)
            {
                icon = U.getDefaultIcon(mPlayer.HeaderId);
            }
            mHead.mainTexture = icon;
            Player.getLadderViewManager().AddPlayerIcon(roleId,icon);
            return true;
        }
        return false;
    }

    public bool changeProgress(long roleId,sbyte progress)
    {
        if (mPlayer == null)
        {
            return false;
        }
        if (mPlayer.RoleId != roleId)
        {
            return false;
        }
        // Progress only rises: a stored 40 with an incoming 30 stays 40, and the label shows
        // "40%". True is returned for a matching role even when the value is not raised.
        if (progress>mPlayer.Progress)
        {
            mPlayer.Progress = progress;
        }
        ScheduleLabel.text = string.Format("{0}%", mPlayer.Progress);
        return true;
    }

    internal void waitForStart(int index)
    {
        // Any exception, such as an index past the end of LadderHigh_struct_List, is caught and
        // ignored, which can leave the slot unchanged or partly filled.
        try
        {
            // Only an empty slot is filled; a slot already set by waiting is left alone.
            if (mPlayer != null)
            {
                return;
            }
            LadderHigh_Struct ladderPlayer = LadderDataManager.Instance.LadderHigh_struct_List[index];
            if (ladderPlayer == null)
            {
                return;
            }
            // ladderPlayer is non-null at this point, so each toggle takes the occupied look.
            mNameLabel.gameObject.SetActive(ladderPlayer != null);
            mShengliLabel.gameObject.SetActive(ladderPlayer != null);
            mHeadBG.SetActive(ladderPlayer != null);
            mWaitLabel.gameObject.SetActive(ladderPlayer == null);
            mQuestionList.SetActive(ladderPlayer == null);
            ScheduleLabel.gameObject.SetActive(ladderPlayer != null);

            ScheduleLabel.text = "100%";
           
            // mPlayer stays null in this method, so fun returns false for this callback and the
            // slot keeps the default icon set below.
            U.getRoleIcon(ladderPlayer.ContestantId, fun);

            waitingIcon();
            mHead.mainTexture = U.getDefaultIcon(ladderPlayer.HeaderId);

            mNameLabel.text = ladderPlayer.Name;
            string GLHLabelStr = "本周胜利  ";
            GLHLabelStr = LocalizationUtil.getKey(GLHLabelStr);
            string GLHLabelSt = "  次";
            GLHLabelSt = LocalizationUtil.getKey(GLHLabelSt);
            // Random.Range with int arguments excludes the maximum, so the shown wins count is
            // between 1 and 9.
            mShengliLabel.text = GLHLabelStr +UnityEngine.Random.Range(1,10)+ GLHLabelSt;

            mItemBg.color = new Color(1, 1, 1, 1);

            if (Player.RoleID == ladderPlayer.ContestantId)
            {
                mItemBg.spriteName = "dengdai_07";
            }
            else
            {
                mItemBg.spriteName = "dengdai_06";
            }

            if (mORLabel != null && mAddFollow != null)
            {
                // Unlike the handler in waiting, this one captures ladderPlayer rather than
                // reading mPlayer.
                UIEventListener.Get(mAddFollow.gameObject).onClick = (go) =>
                {
                    if (ladderPlayer != null)
                    {
                        AddFollowCTOS data = new AddFollowCTOS(ladderPlayer.ContestantId);
                        LinkWriteOnlyPacket.writePacket(Player.Ip, data.getWriteData());
                    }
                    else
                    {
                        Log4NetUitl.unityLog("当前等待玩家是空对象，你不能添加关注",null);
                    }
                };
                mORLabel.parent.gameObject.SetActive(true);
                mORLabel.GetComponent<UILabel>().text = U.getFollow(ladderPlayer.ContestantId, 0) ? "已关注" : "未关注";
                mAddFollow.gameObject.SetActive(!U.getFollow(ladderPlayer.ContestantId, 0));
            }
        }
        catch (Exception)
        { }
    }
}
