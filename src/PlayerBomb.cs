/*
 * Runs a per-round countdown on this UILabel for one contestant. Start seeds the seconds left from
 * LadderDataManager.playerTime minus the current time. FixedUpdate subtracts each fixed step and
 * shows whole seconds while positive. CutTime adds or removes time for the contestant given to
 * InitTime, capped at the round total.
 */
using System;
using UnityEngine;


public class PlayerBomb : MonoBehaviour
{
    private UILabel nowTime;
    private UILabel changeTime;
    private LadderHigh_Struct player;

    private float allTime;//玩家总的这一轮的时间
    private float timed = 45f;

    void Start()
    {
        nowTime = GetComponent<UILabel>();
        changeTime = transform.FindChild("PlayerChangeTime").GetComponent<UILabel>();
        // Replaces the 45 default; if playerTime has already passed, timed starts negative and the
        // label is never written.
        timed = (float)(Singleton<LadderDataManager>.Instance.playerTime - System.DateTime.Now).TotalSeconds;
    }

    void FixedUpdate()
    {
        timed -= Time.fixedDeltaTime;

        if (timed > 0)
        {
            nowTime.text = timed.ToString("0");
        }
    }

    public void InitTime(LadderHigh_Struct player)
    {
        allTime =50f;
        this.player = player;
    }

    //cut玩家的time
    public bool CutTime(float time, LadderHigh_Struct player)
    {
        // InitTime must run first because this.player is read here. Any other contestant gets
        // false and no change; for example, 48 seconds left plus 5 is capped at 50.
        if (player.ContestantId != this.player.ContestantId)
        {
            return false;
        }
        ShowChange(time);
        timed += time;
        if (timed > allTime)
        {
            timed = allTime;
        }
        return true;
    }

    private void ShowChange(float time)
    {
        if (changeTime == null)
        {
            return;
        }
        if (time > 0)
        {
            changeTime.text = "+5";
        }
        else
        {
            changeTime.text = "-5";
        }
        changeTime.gameObject.SetActive(true);
        DelayDo.DelayDoWithTime("ShowNow", ShowNow, 1f);
    }

    //1秒后关闭
    private void ShowNow()
    {
        if (changeTime != null)
        {
            changeTime.gameObject.SetActive(false);
        }
    }

    void OnDestroy()
    {
    }
}
