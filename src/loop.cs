/*
 * Shows a list of 100 generated labels in two alternating columns. Awake builds the strings, hides
 * every grid child and caches the UIWrapContent. Start then fills the children directly when there
 * are enough of them. Otherwise it hands item updates to the wrap component, which calls back with
 * negative real indices.
 */
using UnityEngine;
using System.Collections.Generic;

public class loop : MonoBehaviour {

    UIWrapContent _wrapScript;
    public Transform grid;
    List<string> data;

    void Awake()
    {
        data = new List<string>();//data 拿到数据
        for (int i = 0; i < 100; i++)
        {
            data.Add(i + "WMJ");
        }

        foreach (Transform t in grid)
        {
            t.gameObject.SetActive(false);
        }

        _wrapScript = GetComponent<UIWrapContent>();
    }
    void Start()
    {
        InitData(data);
    }
    int k;
    int l;
    void InitData(List<string> data)
    {
        // Enough children for every item means no recycling is needed.
        if (data.Count <= grid.childCount)
        {
            for (int i = 0; i < data.Count; i++)
            {
                GameObject go = grid.transform.GetChild(i).gameObject;
                SetData(i, go);
            }
        }
        else
        {
            _wrapScript.onInitializeItem = OnUpdateItem;
            // For 100 items this is -99, so realIndex runs from 0 down to -99, and Abs maps it
            // back to data 0 through 99.
            _wrapScript.minIndex = -data.Count + 1;
            _wrapScript.cullContent = true;
            _wrapScript.enabled = true;
        }
    }

    void SetData(int i, GameObject obj)
    {
        obj.transform.FindChild("Sprite_1").FindChild("Label").GetComponent<UILabel>().text = data[i];

        obj.SetActive(true);
        if (i % 2 != 0)
        {
            // Odd items go to the right column at x 333, and each index steps 85 down, so item 3
            // lands at y -255.
            obj.transform.localPosition = new Vector3(333, -i * 85, 0);
            k++;
        }
        else
        {
            obj.transform.localPosition = new Vector3(0, -i * 85);
            l++;
        }
    }

    void OnUpdateItem(GameObject go, int index, int realIndex)
    {
        int rtIndex = Mathf.Abs(realIndex);
        SetData(rtIndex, go);

        Log4NetUitl.unityLog("realIndex = " + realIndex + "ID" + rtIndex);
    }
    void SetTwo() 
    {

}
}
