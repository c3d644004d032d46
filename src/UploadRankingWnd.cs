/*
 * Shows the challenge ranking list. On open it looks up its controls, wires the close button and
 * sends a GetUploadRankCTOS request. Ranking entries arrive later through SetData, which creates
 * one BtnPersonageMessage row per entry under mPersonageMessage1 and names each row after its
 * RoleId. It then requests each row's head image with GetOpenHeadCTOS, and setHead matches each
 * reply to its row by that name. Closing shows UploadRecordWnd again if it still exists.
 */
using Assets.Script.Common;
using UnityEngine;
using System.Collections.Generic;

public class UploadRankingWnd : Window<UploadRankingWnd> {
    //父物体
    public GameObject mPersonageMessagePanel;
    // 用来跟头像坐对齐的物体
    public GameObject mPersonageMessage1;

    public GameObject mBtnClose;

    private GameObject mRankData;

    public List<Transform> mLikeHead = new List<Transform>(); 
    public override string PrefabName {
        get { return "UploadRankingWnd"; }
    }

    /// <summary>
    /// Init must run before BtnInit, because BtnInit wires the close button that Init looks up.
    /// </summary>
    protected override bool OnOpen() {
        Init();
        BtnInit();
        GetRank();
        return base.OnOpen();
    }
    
    private void Init() {
        mPersonageMessage1 = Control("PersonageMessage1");

        mBtnClose = Control("BtnClose");

        mPersonageMessagePanel = Control("PersonageMessagePanel");

        // Marks the ranking as the view being opened; UploadRecordWnd sets the same global to 2
        // when it opens FlowerWnd.
        Global.SeeOpenType = 5;
        Log4NetUitl.unityLog("您打开了挑战榜榜");
    }
    private void BtnInit()
    {
        AbsBehaviour<PublicMethod>.Instance.StartCoroutine(AbsBehaviour<PublicMethod>.Instance.Delay(mBtnClose, 1.0f));
        UIEventListener.Get(mBtnClose).onClick = BtnCloseClick;
    }
    private void GetRank()
    {
        GetUploadRankCTOS cs = new GetUploadRankCTOS();
        LinkWriteOnlyPacket.writePacket(Player.Ip,cs.getWriteData()); 
    }
    //关闭
    public void BtnCloseClick(GameObject go)
    {
        Close(true);
		// UploadRecordWnd hides itself when it opens this window, so here it is shown again rather
		// than reopened.
		if (Window<UploadRecordWnd>.Exist) {
			Window<UploadRecordWnd>.Instance.Show ();
		}
        Log4NetUitl.unityLog("按钮名称" + go.name);
    }

    /// <summary>
    /// Builds one ranking row. rank is the 1-based position passed by SetData, and the row's name
    /// holds the role id that SetData and setHead later read back.
    /// </summary>
    public void GetData(int rank, UploadRankingData_Struct rankingData)
    {
        mRankData = Instantiate((Resources.Load("BtnPersonageMessage"))) as GameObject;
        mRankData.name = rankingData.RoleId + "";
        SetObjectPos(mRankData,mPersonageMessage1);

       
        if (rankingData == null)
        {
            mRankData.SetActive(false);
        }
        else
        {
            mRankData.SetActive(true);
            RankMessageUI rmu = mRankData.GetComponent<RankMessageUI>();
            // Reuses a RankMessageUI already on the prefab, otherwise adds one, so updateUI and
            // SetPhoto always have a component to call.
            if (rmu == null)
            {
                rmu = mRankData.AddComponent<RankMessageUI>();
            }
            rmu.updateUI(rank, rankingData);
            rmu.SetPhoto(rankingData);
        }
    }    
    //设置父物体
    private void SetObjectPos(GameObject child,GameObject parent)
    {
        child.transform.parent = parent.transform;
        child.transform.localScale = Vector3.one;
        child.transform.localPosition = Vector3.zero;
    }
    
    /// <summary>
    /// Entry i of the list gets rank i + 1, so the first entry shows as rank 1. An empty list
    /// creates no rows and only shows a no-record message.
    /// </summary>
    public void SetData(List<UploadRankingData_Struct> uploadlist)
    {
        if (uploadlist.Count > 0)
        {
            for (int i = 0; i < uploadlist.Count; i++)
            {
                GetData(i + 1, uploadlist[i]);
            }
            mPersonageMessage1.GetComponentInParent<UIGrid>().enabled = true;
            // Every child in the grid's list must have a numeric name, because each one is parsed
            // as a long to request its head image. mLikeHead keeps this list for setHead.
            mLikeHead = mPersonageMessage1.GetComponentInParent<UIGrid>().GetChildList();
            if (mLikeHead != null)
            {
                for (int i = 0; i < mLikeHead.Count; i++)
                {
                    SendHead(long.Parse(mLikeHead[i].name));
                }
            }
        }
        else
        {
            Window<MessageBoxWnd>.Instance.Show("没有记录！", MessageBoxWnd.StyleExt.Alpha);        
        }
    }

    private void SendHead(long id)
    {
        GetOpenHeadCTOS cs = new GetOpenHeadCTOS(21,id);
        LinkWriteOnlyPacket.writePacket(Player.Ip,cs.getWriteData(), true);
    }

    /// <summary>
    /// Matches the reply's id string against row names and stops at the first match. A matching row
    /// without RankMessageUI is left unchanged, and an unknown id changes nothing.
    /// </summary>
    public void setHead(string id, byte[] headerArray)
    {
        for (int i = 0; i < mLikeHead.Count; i++)
        {
            if (mLikeHead[i].name == id)
            {
                RankMessageUI rmu = mLikeHead[i].GetComponent<RankMessageUI>();
                if (rmu != null)
                {
                    rmu.headerArrays = headerArray;
                    rmu.RankPhoto();
                }
                break;
            }
        }
    }


}
