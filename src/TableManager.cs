using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A table of rows with int keys, read once when the manager is first used.
/// </summary>
public abstract class TableManager<T, U> : Singleton<U>, ITableManagers
where T : ITableItem
{
	/// <summary>
    /// 表名
    /// </summary>
    /// <returns></returns>  
    public abstract string TableName();

    /// <summary>
    /// Key -> item index map
    /// </summary>
    private Dictionary<int, int> mKeyItemMap = new Dictionary<int, int>();

    /// <summary>
    /// Configuration table item array
    /// </summary>
    private T[] mItemArray;

    internal TableManager()
    {
        // Rows are parsed once when the singleton is constructed.
        mItemArray = TableParser.Parse<T>(TableName());

        for (int i = 0; i < mItemArray.Length; i++)
        {
            // Each key maps to its row index. If a key is duplicated, the later row replaces the
            // earlier one in the map.
            mKeyItemMap[mItemArray[i].Key()] = i;
        }
    }

    public object TableData
    {
        get { return mItemArray; }
    }

    public void Reset(string name)
    {
        // The old array is cleared and the map emptied before reparsing. Otherwise stale keys
        // would still point into the new array.
        Array.Clear(mItemArray, 0, mItemArray.Length);
        mKeyItemMap.Clear();

        mItemArray = TableParser.Parse<T>(name);
        for (int i = 0; i < mItemArray.Length; i++)
        {
            mKeyItemMap[mItemArray[i].Key()] = i;
        }
    }



    /// <summary>
    /// 获取一项
    /// </summary>
    /// <param name="key"></param>
    /// <returns></returns>
    public T GetItem(int key)
    {
        int idx;
        if (mKeyItemMap.TryGetValue(key, out idx))
            return mItemArray[idx];

        // A missing key returns default(T), which is null for class rows.
        return default(T);
    }
    /// <summary>
    /// 获取全部项
    /// </summary>
    /// <returns></returns>
    public T[] GetAllItem()
    {
        return mItemArray;
    }
}
