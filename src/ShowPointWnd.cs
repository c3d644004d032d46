/*
 * Picker window that lists point textures as tiles under ShowPointGrid, each tile toggling its
 * selection when clicked. On open it registers ShowPointWnd with the self-point manager, and tiles
 * are then added one at a time through AddPoint2View. A tile's GameObject name holds its point id
 * string, which pointChangeClick parses back to a long for SelectPoint. The confirm button commits
 * through CommitPointList and then closes; the close button closes first and then calls CloseWnd.
 */
using UnityEngine;

public class ShowPointWnd : Window<ShowPointWnd>
{
    /// <summary>
    /// 补丁预设
    /// </summary>
    GameObject PointTexture_2;
    /// <summary>
    /// 补丁宫格
    /// </summary>
    UIGrid ShowPointGrid;
    /// <summary>
    /// 关闭按钮
    /// </summary>
    GameObject ShowClose;
    /// <summary>
    /// 确定按钮
    /// </summary>
    GameObject SureBtn;
    public override string PrefabName
    {
        get
        {
            return "UploadPoint/ShowPointWnd";
        }
    }
    protected override bool OnOpen()
    {
        initTransform();
        initClick();
        Player.getPlayerSelfPointManager().open(SelfPointEnum.ShowPointWnd);
        return base.OnOpen();
    }
    /// <summary>
    /// 初始化按钮
    /// </summary>
    void initTransform()
    {
        PointTexture_2 = Resources.Load<GameObject>("PointTexture_2");
        ShowPointGrid = Control("ShowPointGrid").GetComponent<UIGrid>();
        ShowClose = Control("ShowClose");
        SureBtn = Control("SureBtn");
    }
    /// <summary>
    /// 按钮点击事件
    /// </summary>
    void initClick()
    {
        UIEventListener.Get(ShowClose).onClick = ShowCloseClick;
        UIEventListener.Get(SureBtn).onClick = SureClick;
    }
    /// <summary>
    /// 往宫格添加补丁
    /// </summary>
    /// <param name="pointIdStr">补丁idstring</param>
    /// <param name="pointTexture">贴图</param>
    /// <param name="isSelect">是否选中</param>
    public void AddPoint2View(string pointIdStr, Texture2D pointTexture, bool isSelect, SEL sel)
    {
        // Each call makes a new tile from the PointTexture_2 resource. The id string becomes its
        // name so the click handler can recover the id.
        GameObject go = GameObject.Instantiate(PointTexture_2) as GameObject;
        go.name = pointIdStr;
        U.setInitPostion(go.transform, ShowPointGrid.transform);
        go.GetComponent<UITexture>().mainTexture = pointTexture;
        go.transform.FindChild("ID").GetComponent<UILabel>().text = pointIdStr;
        GameObject selected = go.transform.FindChild("TypeSprite").gameObject;
        selected.SetActive(isSelect);
        UISprite selSpr = selected.GetComponent<UISprite>();
        // ADD and DELETE set the TypeSprite marker to localized images 28 and 29, passing the
        // current sprite name along; other SEL values leave the sprite as it is.
        if (sel == SEL.ADD)
        {
            selSpr.spriteName = LocalizationUtil.GetLocalizationIMG(28, selSpr.spriteName);
        }
        else if (sel == SEL.DELETE)
        {
            selSpr.spriteName = LocalizationUtil.GetLocalizationIMG(29, selSpr.spriteName);
        }
        UIEventListener.Get(go).onClick = pointChangeClick;
    }
    /// <summary>
    /// 选中补丁图点击
    /// </summary>
    /// <param name="go"></param>
    void pointChangeClick(GameObject go)
    {
        // long.Parse throws on a non-numeric name, so tile names must stay plain id strings. The
        // marker then follows the selection state returned by the manager.
        bool isSelect = Player.getPlayerSelfPointManager().SelectPoint(long.Parse(go.name));
        go.transform.FindChild("TypeSprite").gameObject.SetActive(isSelect);
    }
    /// <summary>
    /// 关闭
    /// </summary>
    /// <param name="go"></param>
    void ShowCloseClick(GameObject go)
    {
        Close(true);
        Player.getPlayerSelfPointManager().CloseWnd();
    }
    /// <summary>
    /// 确认
    /// </summary>
    /// <param name="go"></param>
    void SureClick(GameObject go)
    {
        Player.getPlayerSelfPointManager().CommitPointList();
        Close(true);
    }
}
