/*
 * Lets the player pick their self-card category from the ScreensManager entries whose LeiX is 1.
 * OnOpen runs Init, InitClick, findAllbt and InitUI in that order, because InitUI needs the grid
 * children and filtered list from findAllbt and the uploadType read in Init. Each button keeps its
 * entry ID and its own index in hidden labels, and sendID parses them back into id and x to move
 * the highlight. okbtns sends the chosen id to PlayerSelfCardManager and closes the window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ClassificationUIWnd : Window<ClassificationUIWnd> {
    private List<Transform> ScreenBnts = new List<Transform>();
    public int uploadType;
    private UILabel mType;
    private UIGrid mClassificationGrid;
    private GameObject mClassificationClose;
    private GameObject mScreenOKBtn;
    public string uploadLabel;
    /// <summary>
    /// Entry ID of the currently chosen button; 0 means nothing is chosen, and okbtns rejects that.
    /// </summary>
    private int id;
    List<Screens> onelist = new List<Screens>();
    List<Screens> list = new List<Screens>();
    PlayerSelfCardManager playerSelfCardManager = Player.getPlayerSelfCardManager();
    /// <summary>
    /// Index of the highlighted button. It starts at 10000 so that, with fewer than 10000 buttons,
    /// sendID's x &lt; ScreenBnts.Count check fails and nothing is un-highlighted until InitUI or a
    /// click sets a real index.
    /// </summary>
    private int x = 10000;
    public override string PrefabName {
        get {
            return "ClassificationUIWnd";
        }
    }

    /// <summary>
    /// 窗口加载函数
    /// </summary>
    /// <returns></returns>
    protected override bool OnOpen() {
        Log4NetUitl.unityLog("  uploadType  " + uploadType);
        Init();
        InitClick();
        findAllbt();
        InitUI();
        return base.OnOpen();
    }

    private void Init() {
        mScreenOKBtn = Control("ScreenOKBtn");
        mClassificationClose = Control("ClassificationClose");
        mClassificationGrid = Control("ClassificationGrid").GetComponent<UIGrid>();
        // InitUI highlights the entry whose ID equals this value.
        uploadType = playerSelfCardManager.SelfCardType;
    }

    // 事件初始化
    private void InitClick() {
        UIEventListener.Get(mClassificationClose).onClick = ClassificationClosecClick;
        UIEventListener.Get(mScreenOKBtn).onClick = okbtns;
    }

    private void findAllbt() {
        ScreenBnts = mClassificationGrid.GetChildList();
        list = Singleton<ScreensManager>.Instance.GetAllItem().ToList();
        // onelist is cleared first, so filling it again on the same instance adds no duplicates.
        onelist.Clear();
        for(int i = 0; i < list.Count; i++) {
            if(list[i].LeiX == 1) {
                onelist.Add(list[i]);
            }
        }
    }

    /// <summary>
    /// Buttons past the end of the filtered list are hidden. Every other button i shows onelist[i]
    /// and stores its ID and index in the hidden ScreenID and id labels that sendID parses.
    /// Example: 6 buttons and 4 entries hide buttons 4 and 5.
    /// </summary>
    public void InitUI() {
        for(int i = 0; i < ScreenBnts.Count; i++) {
            if(ScreenBnts.Count > onelist.Count && i >= onelist.Count) {
                ScreenBnts[i].gameObject.SetActive(false);
            } else {
                ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().text = onelist[i].Name1;
                ScreenBnts[i].FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = onelist[i].Icon;
                ScreenBnts[i].FindChild("ScreenID").gameObject.GetComponent<UILabel>().text = onelist[i].ID.ToString();
                ScreenBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text = i.ToString();
                // Every shown button is reset to the unselected sprite first, so only the match
                // below keeps the selected look.
                ScreenBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                UIEventListener.Get(ScreenBnts[i].gameObject).onClick = sendID;
                if(onelist[i].ID == uploadType) {
                    ScreenBnts[i].GetComponent<UISprite>().spriteName = "bianji_08";
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255, 84f / 255, 10f / 255, 1);
                    // Writes the current type and its name back to the manager and records its ID
                    // and index. okbtns pressed without a new click then sees id equal to
                    // uploadType and just closes.
                    playerSelfCardManager.SelfCardType = uploadType;
                    playerSelfCardManager.CardTypeName = Singleton<ScreensManager>.Instance.GetItem(uploadType).Name1;
                    id = int.Parse(ScreenBnts[i].FindChild("ScreenID").gameObject.GetComponent<UILabel>().text);
                    x = int.Parse(ScreenBnts[i].FindChild("id").gameObject.GetComponent<UILabel>().text);
                } else {
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255, 83f / 255, 169f / 255, 1);
                }
            }
        }

    }

    /// <summary>
    /// Restores the unselected sprite and colour on the button at the previous index x. It then
    /// reads the clicked button's hidden labels into id and x and highlights that button.
    /// CardTypeName changes in the manager now, while SelfCardType is written only by okbtns.
    /// </summary>
    private void sendID(GameObject go) {
        if(x < ScreenBnts.Count) {
            for(int i = 0; i < ScreenBnts.Count; i++) {
                if(i == x) {
                    ScreenBnts[i].gameObject.GetComponent<UISprite>().spriteName = "haoyou_07";
                    ScreenBnts[i].FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(16f / 255, 83f / 255, 169f / 255, 1);
                }
            }
        }
        id = int.Parse(go.transform.FindChild("ScreenID").gameObject.GetComponent<UILabel>().text);
        x = int.Parse(go.transform.FindChild("id").gameObject.GetComponent<UILabel>().text);
        playerSelfCardManager.CardTypeName = Singleton<ScreensManager>.Instance.GetItem(id).Name1;
        go.GetComponent<UISprite>().spriteName = "bianji_08";
        go.transform.FindChild("ScreenLabel").gameObject.GetComponent<UILabel>().color = new Color(184f / 255, 84f / 255, 10f / 255, 1);
    }

    /// <summary>
    /// id 0 shows a prompt and keeps the window open, and an unchanged id just closes. Otherwise
    /// UpdateUploadType is called and isuploadtype is read right after, so the flag has to reflect
    /// this request by the time that call returns. On success the new type is stored here and in
    /// the manager and the type is fetched again; on failure a message box is shown. Both outcomes
    /// close the window.
    /// </summary>
    private void okbtns(GameObject go) {
        if(id != 0) {
            if(id != uploadType) {
                playerSelfCardManager.UpdateUploadType(1, id, string.Empty);
                if(playerSelfCardManager.isuploadtype) {
                    uploadType = id;
                    playerSelfCardManager.SelfCardType = id;
                    playerSelfCardManager.GetUploadType();
                    playerSelfCardManager.IsselfCardBeanSend = true;
                    Close();
                } else {
                    Window<MessageBoxWnd>.Instance.Show("修改失败", MessageBoxWnd.Style.OK);
                    Close();
                }
            } else {
                Close();
            }
        } else {
            Window<MessageBoxWnd>.Instance.Show("请选择你要选择的选项", MessageBoxWnd.Style.OK);
        }
    }

    private void ClassificationClosecClick(GameObject go) {
        Close();
    }
}
