/*
 * Static helpers for zero and emptiness checks, flattening a vector's height, splitting delimited
 * strings into string or integer lists, and finding or adding components on Unity objects.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通用工具类，在此类中的API均应该为静态，并不含有具体业务逻辑
/// </summary>
public class Helper
{
    public static bool IsTrue(int condition)
    {
        return condition != 0;
    }

    public static bool IsFalse(int condition)
    {
        return condition == 0;
    }

    public static bool IsEmpty(int count) { return count == 0; }

    public static bool IsEmpty<T>(List<T> list)
    {
        return list.Count == 0;
    }
    public static bool IsEmpty<K,V>(Dictionary<K,V> dict)
    {
        return dict.Count == 0;
    }
    public static bool IsEmpty<T>(T[] array)
    {
        return array.Length == 0;
    }

    public static Vector3 ZeroHeight(Vector3 pos)
    {
        return new Vector3(pos.x, 0, pos.z);
    }

    /// <summary>
    /// Splits on flag, then each piece on subFlag: "a$b|c" gives [[a,b],[c]], and an empty string
    /// gives one array holding one empty string.
    /// </summary>
    public static List<string[]> To2DStringList(string str, char flag = '|', char subFlag = '$')
    {
        string[] array = str.Split(flag);
        List<string[]> result = new List<string[]>(array.Length);
        foreach (var v in array)
        {
            result.Add(v.Split(subFlag));
        }
        return result;
    }

    /// <summary>
    /// Searches the parent itself and all descendants, inactive ones included, and returns the
    /// first whose name matches exactly, or null.
    /// </summary>
    public static GameObject FindChild(GameObject parent, string name)
    {
        Transform[] trans = parent.GetComponentsInChildren<Transform>(true);

        foreach (Transform t in trans)
        {
            if (t.name == name)
                return t.gameObject;
        }

        return null;
    }

    public static T AutoGetComponent<T>(GameObject go) where T : Component
    {
        // Adds the component only when GetComponent yields nothing, so an existing one is reused.
        T compenont = go.GetComponent<T>() ?? go.AddComponent<T>();
        return compenont;
    }

    public static List<int> ToArray(string dataList)
    {
        return ToArray(dataList, '|');
    }

    public static List<int> ToArray(string dataList, char split)
    {
        if (string.IsNullOrEmpty(dataList))
        {
            return new List<int>();
        }

        string[] array = dataList.Split(split);
        List<int> res = new List<int>(array.Length);

        foreach (string str in array)
        {
            int d = 0;
            // Pieces that don't parse as integers are dropped, so "1|x|3" gives [1, 3].
            if (int.TryParse(str, out d))
            {
                res.Add(d);
            }
        }
        return res;
    }

    public static List<List<int>> ToArray2D(string dataList)
    {
        if (string.IsNullOrEmpty(dataList))
        {
            return new List<List<int>>();
        }

        string[] array = dataList.Split('|');
        List<List<int>> res = new List<List<int>>(array.Length);

        foreach (string str in array)
        {
            // Rows are split on '|' and values on '$', so "1$2|3" gives [[1, 2], [3]].
            res.Add(ToArray(str, '$'));
        }
        return res;
    }
}
