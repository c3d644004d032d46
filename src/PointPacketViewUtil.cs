/*
 * Sets the grid to vertical sorting and returns an offset of 200 per child, negative unless isTop:
 * 3 children give -600 or 600.
 */
using UnityEngine;

public class PointPacketViewUtil
{
    public static float setPointToTop(Transform child, UIGrid parent, bool isTop)
    {
        float hight = 1f;
        parent.sorting = UIGrid.Sorting.Vertical;
        U.setInitPostion(child, parent.transform);
        hight = parent.transform.childCount * -200;
        if (isTop)
        {
            hight = Mathf.Abs(hight);
        }

        return hight;
    }
}
