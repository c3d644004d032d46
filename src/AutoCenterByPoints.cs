/*
 * Snaps this object to the nearest of a set of preset local positions, springing it there whenever
 * the component is enabled and whenever the assigned UIScrollView finishes a drag.
 */
using UnityEngine;

/// <summary>
/// 根据Points定点移动，将最近点定为中心点
/// </summary>
public class AutoCenterByPoints : MonoBehaviour
{
    public Vector3[] points;

    public UIScrollView mDrag;

    private void Awake()
    {
        
        // Assignment replaces any handler already set on the scroll view instead of adding to it.
        mDrag.onDragFinished = OnDragFinished;//开启松开回调
    }

    private void OnEnable() { Recenter(); }

    private void OnDragFinished()
    {
        if (enabled) Recenter();
    }

    public void Recenter()
    {
        if (mDrag == null || mDrag.panel == null)
        {
            return;
        }
        Vector3 target = Vector3.zero;

        float target_distance = 100000f;
        foreach (Vector3 point in points)
        {
            float temp_distance = Vector3.Distance(point, transform.localPosition);
            // With <=, ties go to the later point in the array; an empty array leaves the target
            // at the origin.
            if (temp_distance<=target_distance)
            {
                target_distance = temp_distance;
                target = point;
            }
        }
        SpringPanel.Begin(gameObject, target, 8f);
    }
}
