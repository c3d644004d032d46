/*
 * Turns one spot entry, looked up by id in DisIDManager, into a rectangle in screen pixels. The
 * constructor fetches the item, and initPos scales its size and centre-relative position from a
 * 1080 by 1920 layout to the current Screen size. Callers then read PosX, PosY, Width and Height,
 * and IsClick marks the spot as already chosen.
 */
using UnityEngine;

public class DisIdBean
{

    public DisIdBean(int id)
    {
        disID = id;
        DisIdItem item = DisIDManager.Instance.GetItem(id);
        initPos(item.X, item.Y, item.Width, item.Height);
    }

    /// <summary>
    /// x and y are the item's offset from the layout centre, with y growing upward; the result is a
    /// top-left corner with y growing downward. On a 540 by 960 screen with x 100, y 0, width 200
    /// and height 100: Width is 100, pageDisPX is 540 + 100 - 100 = 540 so posX is 270, and
    /// pageDisPY is 960 - 0 - 50 + 58 = 968 so posY is 484.
    /// </summary>
    private void initPos(float x, float y, float width, float height)
    {
        Width = (width / 1080f) * Screen.width;
        Height = (height / 1920f) * Screen.height;
        float pageRefX = 540;
        float pageRefY = 960;

        float pageDisPX = pageRefX + x - width / 2;
        float pageDisPY = pageRefY - y - height / 2 + 58;

        posX = (pageDisPX / 1080f) * Screen.width;
        posY = (pageDisPY / 1920f) * Screen.height;

    }

    private int disID;
    public int DisID
    {
        get { return disID; }
        set { disID = value; }
    }
    private float width;
    public float Width
    {
        get { return width; }
        set { width = value; }
    }
    private float height;
    public float Height
    {
        get { return height; }
        set { height = value; }
    }

    private float posX;
    public float PosX
    {
        get { return posX; }
        set
        { posX = value; }
    }

    private float posY;
    public float PosY
    {
        get { return posY; }
        set { posY = value; }
    }

    private bool isClick;
    public bool IsClick
    {
        get { return isClick; }
        set { isClick = value; }
    }

    public override string ToString()
    {
        return string.Format("==id=={0}==PosX=={1}==PosY=={2}==Width=={3}==Height=={4}==isClick=={5}", disID, posX, posY, width, height, isClick);
    }
}
