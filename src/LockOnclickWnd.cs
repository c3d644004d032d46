/*
 * Lays out a random set of numbered tiles on a three-column grid and removes them one at a time.
 * The component's own object is destroyed once the id list empties. Clicks remove the clicked tile
 * only when UserType is nonzero, and OnCliickComputer removes entries in pick order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LockOnclickWnd : MonoBehaviour
{

    public int UserType = 0;
    List<int> _onclickArr = new List<int>();
    List<GameObject> _onclickObj = new List<GameObject>();


    public LockOnclickWnd()
    {

    }

    public void Init()
    {
        // The first draw sets how many distinct ids to collect; later draws add only new values,
        // so the list ends up with that many unique ids in random order.
        int _dataid = U.URandom(1, 10);
        while (_onclickArr.Count < _dataid)
        {
            int _tempdataid = U.URandom(1, 10);
            bool _bool = _onclickArr.Contains(_tempdataid);
            if (!_bool)
            {
                _onclickArr.Add(_tempdataid);
            }
        }
        for (int i = 0; i < _onclickArr.Count; i++)
        {
            OnclickObj(_onclickArr[i]);
        }
    }

    private void OnclickObj(int onclickid)
    {
        int mwidth = 0;
        int mheight = 0;
        bool mrecycle = true;
        int cz = 2;
        while (mrecycle)
        {
            // Rows of three, top row first: ids above 6 sit at y -450, above 3 at -225, and the
            // rest at 0, with x = 255 times the column. Example: id 8 gives (255, -450) and id 2
            // gives (255, 0).
            if (onclickid > (3 * cz))
            {
                mheight = (-225 * cz);
                mwidth = 255 * (onclickid - (3 * cz) - 1);
                mrecycle = false;
            }
            cz--;
        }
        GameObject onclick = Instantiate(Resources.Load("LockOnclick")) as GameObject;
        if (onclick != null)
        {
            onclick.transform.parent = this.transform;
            onclick.transform.localPosition = new Vector3(mwidth, mheight);
            onclick.transform.localScale = Vector3.one;
            onclick.name = onclickid.ToString();
            _onclickObj.Add(onclick);

            UIEventListener.Get(onclick).onClick = OnclickObj;
        }
    }
    public void OnCliickComputer()
    {
        for (int i = 0; i < _onclickObj.Count; i++)
        {
            // If no tile name matches the first id, nothing is removed.
            if (_onclickObj[i].name == _onclickArr[0].ToString())
            {
                _onclickObj.Remove(_onclickObj[i]);
                _onclickArr.Remove(_onclickArr[0]);
                if (_onclickArr.Count == 0)
                {
                    Destroy(this.gameObject);
                    return;
                }
                break;
            }
        }
    }

    private void OnclickObj(GameObject go)
    {
        if (UserType == 0)
        {
            return;
        }
        // The tile name was set from its id, so parsing it back finds the matching list entry.
        _onclickArr.Remove(Convert.ToInt16(go.name));
        _onclickObj.Remove(go);
        Destroy(go);
        if (_onclickArr.Count == 0)
        {
            Destroy(this.gameObject);
        }
    }
}
