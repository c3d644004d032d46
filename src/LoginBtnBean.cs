/*
 * Lays out the login buttons that the configuration enables. The constructor stores preset
 * positions for one, two and three buttons in a row at y -830. loginBtnDic, filled from outside
 * this class, maps login ids to button objects. SelectLoginBtn reads the ids from
 * Global.login_type and shows mLoginBtn when id 0 is listed. It then picks the layout for the
 * remaining count and places each button it finds in the next slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LoginBtnBean
{

    private Dictionary<int, List<Vector3>> loginBtnPositionDic = new Dictionary<int, List<Vector3>>();

    public Dictionary<int, GameObject> loginBtnDic = new Dictionary<int, GameObject>();

    public LoginBtnBean()
    {
        var vList = AddBtnPositionList(CreateV(0, -830));
        loginBtnPositionDic.Add(1, vList);
        vList = AddBtnPositionList(CreateV(-200, -830), CreateV(200, -830));
        loginBtnPositionDic.Add(2, vList);
        vList = AddBtnPositionList(CreateV(-330, -830), CreateV(0, -830), CreateV(330, -830));
        loginBtnPositionDic.Add(3, vList);
    }

    public GameObject GetloginButton(int key)
    {
        if (loginBtnDic.ContainsKey(key))
        {
            return loginBtnDic[key];
        }
        return null;
    }

    private Vector3 CreateV(int x, int y)
    {
        var v = new Vector3(x, y);
        return v;
    }

    private List<Vector3> AddBtnPositionList(params Vector3[] v)
    {
        var list = new List<Vector3>();
        for (int i = 0; i < v.Length; i++)
        {
            list.Add(v[i]);
        }
        return list;
    }

    private void AddDic(int index, List<Vector3> vList)
    {
        loginBtnPositionDic.Add(index, vList);
    }

    public List<Vector3> GetBtnPosition(int key)
    {
        if (loginBtnPositionDic.ContainsKey(key))
        {
            return loginBtnPositionDic[key];
        }
        return null;
    }

    public void SelectLoginBtn(GameObject mLoginBtn)
    {
        int[][] loginIds = StringTools.getIntConversion(Global.login_type, "#");
        int[] loginArray = StringTools.integrationArray(loginIds);
        int count = loginArray.Length;
        List<Vector3> vList;
        if (loginArray.Contains(0))
        {
            mLoginBtn.SetActive(true);
            // Id 0 is shown through mLoginBtn and does not count toward the layout. For ids 0, 1
            // and 2 the count drops from 3 to 2, so the two-button positions at x -200 and 200 are
            // used.
            count--;
        }
        // Only counts 1 to 3 have layouts; any other count gives null, and the method logs and
        // returns.
        vList = GetBtnPosition(count);
        if (loginArray == null || vList == null)
        {
            Log4NetUitl.unityLog("配置表的ID有错误");
            return;
        }

        int positionIndex = 0;

        for (int i = 0; i < loginArray.Length; i++)
        {
            GameObject go = GetloginButton(loginArray[i]);
            // Ids with no button object are skipped and do not use up a position slot.
            if (go == null)
            {
                continue;
            }
            go.SetActive(true);
            go.transform.localPosition = vList[positionIndex];
            positionIndex++;
        }
    }
}
