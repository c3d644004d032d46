/*
 * Shows a level-up window that steps through each gained level one click at a time, from the
 * player's recorded level up to the static newLevel target. OnOpen saves Player.NewLevel as
 * oldLevel and calls showFixUI at once. Each later button click calls showFixUI again, which
 * raises oldLevel by one, shows that level's text and unlocked modules, and closes the window once
 * oldLevel reaches newLevel. OnClose writes the static targets into Player and then zeroes them.
 */
using System;
using System.Collections.Generic;
using Assets.Script.IO.Event;
using UnityEngine;


public class UpdateNewExpWnd : Window<UpdateNewExpWnd>
{
    private UITexture Icon;
    private UILabel UpdateLabel;
    private GameObject NextLevelBtn;
    public Transform OpenModuleList;
    public Transform NextOpenList;
    public UILabel OpenModuleLabel;
    public UILabel NextOpenLabel;
    public List<Transform> OpenModuleItemList = new List<Transform>();
    public List<Transform> NextOpenItemList = new List<Transform>();
    private int oldLevel;
    public static int newLevel=0;
    public static int newExp;
    private int oldExp;

    private UISprite mUpExpSprite;
    private UISprite mGongXISprite;

    public override string PrefabName
    {
        get
        {
            return "UpdateNewExpWnd";
        }
    }

    protected override bool OnOpen()
    {
        Icon = Control("Icon").GetComponent<UITexture>();
        UpdateLabel = Control("UpdateLabel").GetComponent<UILabel>();
        NextLevelBtn = Control("NextLevelBtn");
        OpenModuleList = Control("OpenModuleList").transform;
        OpenModuleItemList.Clear();
        for (int i = 0; i < OpenModuleList.childCount; i++)
        {
            OpenModuleItemList.Add(OpenModuleList.GetChild(i));
        }
            NextOpenList= Control("NextOpenList").transform;
            OpenModuleLabel = Control("OpenModuleLabel").GetComponent<UILabel>();

        UIEventListener.Get(NextLevelBtn).onClick = NextLevelBtnClick;
        // Starting from the recorded level, the first step shows the level just above it. For
        // example, with Player.NewLevel 3 and newLevel 5, opening shows Lv.4, one click shows
        // Lv.5, and the next click closes.
        oldLevel = Player.NewLevel;
        oldExp = Player.NewExp;
        mUpExpSprite = Control("UpExpSprite").GetComponent<UISprite>();
        mGongXISprite= Control("GongXISprite").GetComponent<UISprite>();
        mUpExpSprite.spriteName = LocalizationUtil.GetLocalizationIMG(5, mUpExpSprite.spriteName);
        mGongXISprite.spriteName = LocalizationUtil.GetLocalizationIMG(6, mGongXISprite.spriteName);
        // Called here so the first gained level shows on open. If newLevel is not above oldLevel,
        // the window closes right away.
        showFixUI();

        return base.OnOpen();
    }
    /// <summary>
    /// Opens only if a level was gained and the window is not open; an open window steps up to
    /// the newest level itself. The handler then unsubscribes itself from go.
    /// </summary>
    public static void OpenWnd(GameObject go)
    {
        if (newLevel > Player.NewLevel)
        {
            if(!Exist)
                Instance.Open();
        }
        else
        {
            Log4NetUitl.unityLog("当前不升级");
        }
        if (go != null) { 
        UIEventListener.Get(go).onClick -= OpenWnd;
        }
    }

    public void NextLevelBtnClick(GameObject go)
    {
            showFixUI();
    }


    private void showFixUI()
    {
        if (newLevel > oldLevel)
        {
            oldLevel++;
            Icon.mainTexture = U.getPlayerIcon();
            string tip = "等级提升为Lv.";
            tip = LocalizationUtil.getKey(tip);
            UpdateLabel.text = tip + oldLevel;

            // A null result means nothing unlocks at this level; UpdateItemModule then hides every
            // slot.
            Dictionary<string, string> dataDic = OpenLevelManager.Instance.GetOpenInfo(oldLevel);
            UpdateItemModule(dataDic, OpenModuleItemList, OpenModuleLabel,"解锁");
        }
        else
        {
            //最后一级
            Close();
        }
        // Runs on every step, including the one that closes the window.
        if (GameStartWnd.Exist)
        {
            GameStartWnd.Instance.ShowRankIntegral();
            GameStartWnd.Instance.RefreshOpenModelList();
        }
    }
    /// <summary>
    /// The list must hold at least dataDic.Count slots, because slots are indexed directly in the
    /// dictionary's enumeration order. Slots past the count stay inactive.
    /// </summary>
    private void UpdateItemModule(Dictionary<string, string> dataDic, List<Transform> moduleList, UILabel showLabel, string content)
    {
        int index = 0;
        if (dataDic == null)
        {

            showLabel.text = string.Empty;
            for (int i = 0; i < moduleList.Count; i++)
            {
                moduleList[i].gameObject.SetActive(false);
            }
        }
        else
        {
            showLabel.text = content;
            for (int i = 0; i < moduleList.Count; i++)
            {
                moduleList[i].gameObject.SetActive(i < dataDic.Count);

            }
            foreach (KeyValuePair<string, string> pairs in dataDic)
            {
                UpdateModuleItem(moduleList[index], pairs, index, dataDic.Count);
                index++;
            }
        }
            
    }
    private void UpdateModuleItem(Transform child, KeyValuePair<string, string> data, int index, int count)
    {
        // Position is worked out again on every call because the number of shown items changes
        // from level to level.
        child.transform.localPosition = U.getCenterPosition(index, count, new Vector3(125, 0, 0), 1);
        // The entry's Value names the sprite and its Key is the label text.
        child.GetComponent<UISprite>().spriteName = data.Value;
        UILabel label = child.GetComponentInChildren<UILabel>();
        if (label != null)
        {
            label.text = data.Key;
        }
    }

    protected override bool OnClose()
    {
        // Zeroing the statics after saving them means a later OpenWnd will not open until newLevel
        // is set above Player.NewLevel again.
        Player.NewExp = newExp;
        Player.NewLevel = newLevel;
        newLevel = 0;
        newExp = 0;
        return base.OnClose();
    }
}
