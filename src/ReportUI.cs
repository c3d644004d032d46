/*
 * A report window: on each open it looks up its input, two buttons and a grid, and wires click
 * handlers to the buttons and to every child of the grid. Clicking a grid child reads its ID label
 * into reportType and restyles the children. The report button sends type, id, the typed text,
 * reportType and EnemyId to Player.Ip as one packet. ShowThis closes the window with a thank-you
 * message, but only when told the report succeeded.
 */
using UnityEngine;
using System.Collections.Generic;

public class ReportUI : Window<ReportUI>
{
    UIInput mReportInput;

    GameObject mReportBtn;
    GameObject mReportCloseBtn;

    UIGrid mReportTypeList;

    List<Transform> ReportTypeList = new List<Transform>();
    /// <summary>
    /// Stays 1 until a grid child is clicked; SelectReportType treats it as a 1-based index into
    /// ReportTypeList.
    /// </summary>
    int reportType = 1;

    Color btnBrown = new Color(137f / 255f, 87f / 255f, 30f / 255f, 1f);
    Color btnBlue = new Color(16f / 255f, 83f / 255f, 169f / 255f, 1f);

    public override string PrefabName
    {
        get { return "ReportUI"; }
    }

    protected override bool OnOpen()
    {
        Init();
        // Init runs before base.OnOpen, so the controls and handlers are in place by the time the
        // window counts as open.
        return base.OnOpen();
    }

    void Init()
    {

        mReportInput = Control("ReportInput").GetComponent<UIInput>();
        mReportCloseBtn = Control("ReportCloseBtn");
        mReportBtn = Control("ReportBtn");
        mReportTypeList = Control("ReportTypeList").GetComponent<UIGrid>();

        UIEventListener.Get(mReportBtn).onClick = Report_Click;
        UIEventListener.Get(mReportCloseBtn).onClick = ReportClose_Click;

        // Taken from the grid on every open; SelectReportType looks up entries in this list by
        // index.
        ReportTypeList = mReportTypeList.GetChildList();

        for (int i = 0; i < ReportTypeList.Count; i++)
        {
            UIEventListener.Get(ReportTypeList[i].gameObject).onClick = SelectReportType;
        }

    }

    /// <summary>
    /// Nothing in this class assigns these three; Report_Click copies whatever the caller set into
    /// the packet as they are.
    /// </summary>
    public long id;
    public sbyte type;
    public long EnemyId ;

    void Report_Click(GameObject go)
    {
        GetReportCTOS packet = new GetReportCTOS(type, id, mReportInput.value, (sbyte)reportType, EnemyId);
        LinkWriteOnlyPacket.writePacket(Player.Ip, packet.getWriteData());
    }

    void ReportClose_Click(GameObject go)
    {
        Close(true);
    }

    void SelectReportType(GameObject go)
    {
        // The ID label must hold an integer, or int.Parse throws. ID n is taken to be the nth
        // child: for ID 3, index 2 is skipped by the loop and indices 0, 1 and 3 onward get the
        // blue style.
        reportType = int.Parse(go.transform.FindChild("ID").GetComponent<UILabel>().text);
        go.GetComponent<UISprite>().spriteName = "bianji_08";
        go.transform.FindChild("ReportTypeLabel").GetComponent<UILabel>().color = btnBrown;
        for (int i = 0; i < ReportTypeList.Count; i++)
        {
            if (i != (reportType - 1))
            {
                ReportTypeList[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                ReportTypeList[i].FindChild("ReportTypeLabel").GetComponent<UILabel>().color = btnBlue;
            }
        }
    }
    public void ShowThis(bool isSuccess)
    {
        // On failure nothing happens, and the window stays open with its input intact.
        if (isSuccess)
        {
            Window<MessageBoxWnd>.Instance.Show("感谢您的举报，我们将在24小时内核实并处理。", MessageBoxWnd.StyleExt.Alpha);

            Close(true);
        }
    }

}
