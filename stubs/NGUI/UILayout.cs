// Stand-in for the UI toolkit (NGUI): layouts that place children (UIGrid, UITable) and the recycling list (UIWrapContent).
using System.Collections.Generic;
using UnityEngine;

// What the grid and the table share: the children they lay out, when they lay them out.
public abstract class UIWidgetContainer : MonoBehaviour
{
    // Inactive children take no cell and are left out of GetChildList.
    public bool hideInactive = true;
    // Set to lay the children out on the next Update.
    public bool repositionNow = false;

    // Lays out on start and whenever the container is enabled again; afterwards it switches itself off.
    protected virtual void Start()
    {
        Reposition();
        enabled = false;
    }

    protected virtual void OnEnable()
    {
        repositionNow = true;
    }

    protected virtual void Update()
    {
        if (repositionNow)
        {
            Reposition();
        }
        enabled = false;
    }

    public abstract void Reposition();

    // The children in layout order.
    public virtual List<Transform> GetChildList()
    {
        List<Transform> list = new List<Transform>();
        Transform t = transform;
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            if (!hideInactive || child.gameObject.activeSelf)
            {
                list.Add(child);
            }
        }
        return list;
    }
}

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public enum Sorting
    {
        None,
        Alphabetic,
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    // Above 0, the most cells on one line before the next line starts.
    public int maxPerLine = 0;
    public float cellWidth = 200f;
    public float cellHeight = 200f;

    // The children in layout order, sorted as the grid sorts them.
    public override List<Transform> GetChildList()
    {
        List<Transform> list = base.GetChildList();
        if (sorting == Sorting.Alphabetic)
        {
            StableSort(list, (a, b) => string.CompareOrdinal(a.name, b.name));
        }
        else if (sorting == Sorting.Horizontal)
        {
            StableSort(list, (a, b) => a.localPosition.x.CompareTo(b.localPosition.x));
        }
        else if (sorting == Sorting.Vertical)
        {
            StableSort(list, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        }
        return list;
    }

    public Transform GetChild(int index)
    {
        List<Transform> list = GetChildList();
        return index >= 0 && index < list.Count ? list[index] : null;
    }

    // Puts each child of GetChildList in its cell: along x (or y) by cell size, maxPerLine to a line.
    public override void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int x = 0;
        int y = 0;
        foreach (Transform child in list)
        {
            float z = child.localPosition.z;
            child.localPosition = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * x, -cellHeight * y, z)
                : new Vector3(cellWidth * y, -cellHeight * x, z);
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }
    }

    internal static void StableSort(List<Transform> list, System.Comparison<Transform> compare)
    {
        // Insertion sort keeps equal children in their sibling order.
        for (int i = 1; i < list.Count; i++)
        {
            Transform item = list[i];
            int j = i - 1;
            while (j >= 0 && compare(list[j], item) > 0)
            {
                list[j + 1] = list[j];
                j--;
            }
            list[j + 1] = item;
        }
    }
}

public class UITable : UIWidgetContainer
{
    // Above 0, the number of columns; 0 puts every child on one row.
    public int columns = 0;
    public Vector2 padding = Vector2.zero;

    // Places the children in rows and columns: each column as wide as its widest child, each row as high as its highest, plus padding.
    public override void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        int cols = columns > 0 ? columns : Mathf.Max(list.Count, 1);
        int rows = (list.Count + cols - 1) / cols;
        float[] colWidth = new float[cols];
        float[] rowHeight = new float[Mathf.Max(rows, 1)];
        for (int i = 0; i < list.Count; i++)
        {
            Vector2 size = SizeOf(list[i]);
            colWidth[i % cols] = Mathf.Max(colWidth[i % cols], size.x);
            rowHeight[i / cols] = Mathf.Max(rowHeight[i / cols], size.y);
        }
        for (int i = 0; i < list.Count; i++)
        {
            int c = i % cols;
            int r = i / cols;
            float x = padding.x;
            for (int k = 0; k < c; k++)
            {
                x += colWidth[k] + padding.x * 2f;
            }
            float y = -padding.y;
            for (int k = 0; k < r; k++)
            {
                y -= rowHeight[k] + padding.y * 2f;
            }
            list[i].localPosition = new Vector3(x, y, list[i].localPosition.z);
        }
    }

    // The size of a child: its widget's, scaled, or nothing when it carries no widget.
    private static Vector2 SizeOf(Transform child)
    {
        UIWidget w = child.GetComponent<UIWidget>();
        if (w == null)
        {
            return Vector2.zero;
        }
        Vector3 s = child.localScale;
        return new Vector2(w.width * s.x, w.height * s.y);
    }
}

// Recycles a few row objects for a long list: rows are spaced itemSize apart down the y axis, and a row scrolled more than
// half the rows' span away from the middle of the view moves to the other end; onInitializeItem(row, rowIndex, realIndex)
// fills it, realIndex being its y / itemSize (0, -1, -2 ... going down). The view starts centred on the rows as laid out.
public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);

    public int itemSize = 100;
    // Hides rows outside the clipped panel area (when the panel clips).
    public bool cullContent = true;
    // The range of realIndex rows may move to; equal values mean no limit.
    public int minIndex = 0;
    public int maxIndex = 0;
    // A flag this project's toolkit has; kept.
    public bool CzalviNoDing;
    public OnInitializeItem onInitializeItem;

    protected UIPanel mPanel;
    protected List<Transform> mChildren = new List<Transform>();
    // The middle of the view in the rows' space is this plus the panel's clip offset.
    protected float mViewBase;

    protected virtual void Start()
    {
        SortBasedOnScrollMovement();
        WrapContent();
        if (mPanel != null)
        {
            mPanel.onClipMove += OnMove;
        }
    }

    protected virtual void OnDestroy()
    {
        if (mPanel != null)
        {
            mPanel.onClipMove -= OnMove;
        }
    }

    protected virtual void OnMove(UIPanel panel)
    {
        if (enabled)
        {
            WrapContent();
        }
    }

    private UIPanel FindPanel()
    {
        if (mPanel == null)
        {
            mPanel = GetComponentInParent<UIPanel>();
        }
        return mPanel;
    }

    // Takes the children in their order down the list and lays them out again.
    public void SortBasedOnScrollMovement()
    {
        CollectChildren();
        UIGrid.StableSort(mChildren, (a, b) => b.localPosition.y.CompareTo(a.localPosition.y));
        ResetChildPositions();
    }

    // Takes the children by name and lays them out again.
    public void SortAlphabetically()
    {
        CollectChildren();
        UIGrid.StableSort(mChildren, (a, b) => string.CompareOrdinal(a.name, b.name));
        ResetChildPositions();
    }

    private void CollectChildren()
    {
        mChildren.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            mChildren.Add(transform.GetChild(i));
        }
    }

    private void ResetChildPositions()
    {
        UIPanel panel = FindPanel();
        mViewBase = -(mChildren.Count - 1) * itemSize * 0.5f - (panel != null ? panel.clipOffset.y : 0f);
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            t.localPosition = new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }
    }

    // Moves each row that is more than half the rows' span from the middle of the view to the other end, when its new
    // realIndex is in range, and fills it again.
    public virtual void WrapContent()
    {
        UIPanel panel = FindPanel();
        if (panel == null || itemSize == 0 || mChildren.Count == 0)
        {
            return;
        }
        float extents = itemSize * mChildren.Count * 0.5f;
        float center = mViewBase + panel.clipOffset.y;
        float halfView = panel.baseClipRegion.w * 0.5f;
        bool noLimit = minIndex == maxIndex;
        for (int i = 0; i < mChildren.Count; i++)
        {
            Transform t = mChildren[i];
            if (t == null)
            {
                continue;
            }
            float distance = t.localPosition.y - center;
            if (distance < -extents || distance > extents)
            {
                Vector3 pos = t.localPosition;
                pos.y += distance < 0f ? extents * 2f : -extents * 2f;
                int realIndex = Mathf.RoundToInt(pos.y / itemSize);
                if (noLimit || (minIndex <= realIndex && realIndex <= maxIndex))
                {
                    t.localPosition = pos;
                    UpdateItem(t, i);
                }
            }
            if (cullContent && panel.clipping != UIDrawCall.Clipping.None)
            {
                bool visible = Mathf.Abs(t.localPosition.y - center) < halfView + itemSize;
                if (t.gameObject.activeSelf != visible)
                {
                    t.gameObject.SetActive(visible);
                }
            }
        }
    }

    protected virtual void UpdateItem(Transform item, int index)
    {
        if (onInitializeItem != null)
        {
            int realIndex = Mathf.RoundToInt(item.localPosition.y / itemSize);
            onInitializeItem(item.gameObject, index, realIndex);
        }
    }
}
