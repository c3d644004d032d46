/*
 * Lists achievements, one row per task type, and lets the player claim finished ones. OnOpen gates
 * the window on open level 45; when the level is reached it caches controls, sends
 * GetAchievementCTOS and wires the close button. SetData picks the achievement to show for one
 * task type and hands it to ShowAchievement. ShowAchievement instantiates an AchievementItem row
 * under the list and keeps the row's task type and id in labels. OKBtnClick reads those labels
 * back from the clicked row to send the claim, and ShowAward handles the claim result.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;

public class AchievementWnd : Window<AchievementWnd>
{
    private GameObject mCloseBtn;
    private GameObject mAchievementList;
    public GameObject mAchievementItem;
    public UISprite mAwardShowIcon;
    public UILabel mAwardShowLabel;
    public UILabel mAchievementDes;
    public UISlider mProgressBar;
    public UILabel mProgressBarNumber;
    public GameObject mOKBtn;
    public GameObject mMaskBG1;
    public GameObject mMaskBG2;
    public UILabel mTaskTypeLabel;
    public UILabel mCJBLabel;
    public UILabel mCjID;
    public override string PrefabName
    {
        get
        {
            return "AchievementWnd";
        }
    }

    protected override bool OnOpen()
    {
        // When the level check fails, the window closes itself, shows a message with the required
        // level and shows GameStartWnd. base.OnOpen is still called on both paths.
        if (!OpenLevelManager.Instance.OpenLevel(45))
        {
            string mOpenLevel = string.Format("成就将于Lv.{0}开放", OpenLevelManager.Instance.GetOpenLevel(45));
            MessageBoxWnd.Instance.Show(mOpenLevel, MessageBoxWnd.StyleExt.Alpha);
            this.Close(true);
            GameStartWnd.Instance.Show();
            return base.OnOpen();
        }
        else
        {
            InitTrans();
            BtnInit();
        }
        return base.OnOpen();
    }
    private void InitTrans()
    {
        mCloseBtn = Control("CloseBtn");
        mCloseBtn.SetActive(false);
        mAchievementList = Control("AchievementList");

        mMaskBG1 = Control("MaskBG");
        // Only sends the request; no row is built here, since rows come from SetData.
        GetAchievementCTOS cts = new GetAchievementCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip, cts.getWriteData());
    }

    /// <summary>
    /// Only achievementIDArray[index], scheduleArray[index] and taskType are read. The shown entry
    /// is chosen among the config entries of taskType, in GetAllItem order.
    /// </summary>
    public void SetData(int achievementArraySize, int[] achievementIDArray, int scheduleArraySize, int[] scheduleArray, int index, int taskType)
    {
        List<Achievement> Achievement_once = Singleton<AchievementManager>.Instance.GetAllItem().ToList<Achievement>();
        List<Achievement> temp = new List<Achievement>();

        // An id of 0 shows the first entry of this task type with flag 0. If the type has no
        // entries, nothing is shown.
        if (achievementIDArray[index] == 0)
        {
            for (int i = 0; i < Achievement_once.Count; i++)
            {
                if (Achievement_once[i].TaskType == taskType)
                {
                    temp.Add(Achievement_once[i]);
                }
            }
            if (temp.Count != 0)
            {
                string data = temp[0].Items;
                string[] awardArray = data.Split('#');
                string AwardIcon = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(awardArray[0])).Icon;
                string AwardNum = "×" + awardArray[1];
                string AchievementName = temp[0].Desc;
                float NowNum = scheduleArray[index];
                // MaxNum is the entry's Schedule target, and the progress bar divides NowNum by
                // it.
                float MaxNum = temp[0].Schedule;
                ShowAchievement(AwardIcon, AwardNum, AchievementName, NowNum, MaxNum, temp[0].TaskType, temp[0].CJB, temp[0].Id, 0);
            }
        }
        else
        {
            for (int i = 0; i < Achievement_once.Count; i++)
            {
                if (Achievement_once[i].TaskType == taskType)
                {
                    temp.Add(Achievement_once[i]);
                }
            }
            // Take a type with entries 5, 6 and 7. An id of 7 matches the last entry and shows 7
            // with flag 1; an id of 6 shows 6 + 1 = 7 with flag 0. This relies on consecutive ids
            // within a type and expects the type to have at least one entry.
            if (temp[temp.Count - 1].Id == achievementIDArray[index])
            {
                Achievement tempAchievement = Singleton<AchievementManager>.Instance.GetItem(achievementIDArray[index]);
                string data = tempAchievement.Items;
                string[] awardArray = data.Split('#');
                string AwardIcon = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(awardArray[0])).Icon;
                string AwardNum = "×" + awardArray[1];
                string AchievementName = tempAchievement.Desc;
                float NowNum = scheduleArray[index];
                float MaxNum = tempAchievement.Schedule;
                ShowAchievement(AwardIcon, AwardNum, AchievementName, NowNum, MaxNum, tempAchievement.TaskType, tempAchievement.CJB, tempAchievement.Id, 1);
            }
            else
            {
                Achievement tempAchievement = Singleton<AchievementManager>.Instance.GetItem(achievementIDArray[index] + 1);
                string data = tempAchievement.Items;
                string[] awardArray = data.Split('#');
                string AwardIcon = Singleton<ItemBaseManager>.Instance.GetItem(int.Parse(awardArray[0])).Icon;
                string AwardNum = "×" + awardArray[1];
                string AchievementName = tempAchievement.Desc;
                float NowNum = scheduleArray[index];
                float MaxNum = tempAchievement.Schedule;
                ShowAchievement(AwardIcon, AwardNum, AchievementName, NowNum, MaxNum, tempAchievement.TaskType, tempAchievement.CJB, tempAchievement.Id, 0);
            }
        }
    }
    private void BtnInit()
    {
        PublicMethod.Instance.StartCoroutine(PublicMethod.Instance.Delay(mCloseBtn, 1f));

        UIEventListener.Get(mCloseBtn).onClick = CloseBtnClick;
    }

    private void CloseBtnClick(GameObject go)
    {
        this.Close(true);
        GameStartWnd.Instance.Show();
    }

    /// <summary>
    /// Builds one row per call. The public control fields are overwritten each time, so they refer
    /// to the most recently built row, and clicks read their state from the clicked row instead. A
    /// wancheng value of 1 forces the claimed look.
    /// </summary>
    private void ShowAchievement(string SpriteName, string AwardNum, string AchievementName, float NowNum, float MaxNum, int TaskType, int CJB, int id, int wancheng)
    {
        mAchievementItem = Object.Instantiate(Resources.Load("AchievementItem")) as GameObject;
        SetObjectPos(mAchievementItem, mAchievementList);
        mAwardShowIcon = mAchievementItem.transform.FindChild("AwardShowIcon").GetComponent<UISprite>();
        mAwardShowLabel = mAchievementItem.transform.FindChild("AwardShowLabel").GetComponent<UILabel>();
        mAchievementDes = mAchievementItem.transform.FindChild("AchievementDes").GetComponent<UILabel>();
        mTaskTypeLabel = mAchievementItem.transform.FindChild("TaskTypeLabel").GetComponent<UILabel>(); 
        mCjID = mAchievementItem.transform.FindChild("CjID").GetComponent<UILabel>(); 
        mCJBLabel = mAchievementItem.transform.FindChild("CJBLabel").GetComponent<UILabel>();
        mProgressBar = mAchievementItem.transform.FindChild("ProgressBar").GetComponent<UISlider>();
        mProgressBarNumber = mAchievementItem.transform.FindChild("ProgressBarNumber").GetComponent<UILabel>();
        mOKBtn = mAchievementItem.transform.FindChild("OKBtn").gameObject;
        mMaskBG1 = mAchievementItem.transform.FindChild("OKBGs1").gameObject;
        mMaskBG2 = mAchievementItem.transform.FindChild("OKBGs2").gameObject;
        mMaskBG1.GetComponent<UISprite>().spriteName = LocalizationUtil.GetLocalizationIMG(4, mMaskBG1.GetComponent<UISprite>().spriteName);
        mMaskBG2.GetComponent<UISprite>().spriteName = LocalizationUtil.GetLocalizationIMG(3, mMaskBG2.GetComponent<UISprite>().spriteName);
        UIEventListener.Get(mOKBtn).onClick = OKBtnClick;


        mAwardShowIcon.spriteName = SpriteName;
        mAwardShowLabel.text = AwardNum;
        mAchievementDes.text = AchievementName;
        // NowNum 3 with MaxNum 10 gives a value of 0.3 and the text "3/10".
        mProgressBar.value = NowNum / MaxNum;
        mProgressBarNumber.text = NowNum + "/" + MaxNum;
        // TaskType and id are kept as label text because OKBtnClick parses them back with
        // sbyte.Parse and int.Parse, so TaskType must fit in an sbyte.
        mTaskTypeLabel.text =TaskType.ToString();
        mCjID.text = id.ToString();
        mCJBLabel.text = CJB.ToString();

        // Unfinished rows get a localized in-progress label in blue: a single key when
        // localizationType is 2, otherwise a two-line form. Their collider is disabled, so they
        // cannot be clicked.
        if (NowNum < MaxNum)
        {
            if (Global.localizationType == 2)
            {
                string BtnStr = "正在进行";
                BtnStr = LocalizationUtil.getKey(BtnStr);
                mOKBtn.GetComponentInChildren<UILabel>().text = BtnStr;
            }
            else
            {
                string BtnStr = "进行";
                BtnStr = LocalizationUtil.getKey(BtnStr);
                mOKBtn.GetComponentInChildren<UILabel>().text = "正在\n" + BtnStr;
            }
            
            mOKBtn.GetComponentInChildren<UILabel>().color = new Color(16 / 255f, 83 / 255f, 169 / 255f, 1);
            mOKBtn.GetComponent<BoxCollider>().enabled = false;
        }
        else
        {
            // Finished rows get the bianji_08 sprite and an orange label, and the collider stays
            // enabled so OKBtnClick can fire.
            mOKBtn.GetComponent<UISprite>().spriteName = "bianji_08";
            mOKBtn.GetComponentInChildren<UILabel>().color = new Color(184 / 255f, 84 / 255f, 10 / 255f, 1);
        }
        // Flag 1 overrides the finished look with the OKBGs2 overlay plus the same sprite and
        // colour that OKBtnClick sets after a claim.
        if (wancheng == 1)
        {
            GameObject mOBtn = mAchievementItem.transform.Find("OKBGs2").gameObject;
            mOBtn.SetActive(true);
            mOKBtn.GetComponent<UISprite>().spriteName = "haoyou_07";
            mOKBtn.GetComponentInChildren<UILabel>().color = new Color(16 / 255f, 83 / 255f, 169 / 255f, 1);
        }
    }

    private void OKBtnClick(GameObject go)
    {
        // The clicked button's parent is the row, so its TaskTypeLabel and CjID siblings return
        // the values written in ShowAchievement.
        sbyte TaskType = sbyte.Parse(go.transform.parent.transform.Find("TaskTypeLabel").GetComponent<UILabel>().text);
        int id =int.Parse( go.transform.parent.transform.Find("CjID").GetComponent<UILabel>().text);
        CompleteAchievementCOTS cts = new CompleteAchievementCOTS(TaskType, id);
        LinkWriteOnlyPacket.writePacket(Player.Ip, cts.getWriteData());
        // The row switches to the claimed look as soon as the packet is written, without waiting
        // for ShowAward.
        GameObject mOBtn = go.transform.parent.transform.Find("OKBGs2").gameObject;
        mOBtn.SetActive(true);
        go.GetComponent<UISprite>().spriteName = "haoyou_07";
        go.GetComponentInChildren<UILabel>().color = new Color(16 / 255f, 83 / 255f, 169 / 255f, 1);
    }
    private void SetObjectPos(GameObject child, GameObject parent)
    {
        // Scale and position are reset after parenting, so the row sits at the list's origin at
        // unit scale.
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }

    public void ShowAward(sbyte type, List<GoodsList_Struct> goodsList)
    {
        // Type 1 passes the goods to HintAwardWnd for display; any other value only logs a
        // message.
        if (type == 1)
        {
            HintAwardWnd.Instance.RewardShow(goodsList);
        }
        else
        {
            Log4NetUitl.unityLog("你没有满足成就奖励领取条件", null);
        }
    }
}
