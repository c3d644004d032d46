/*
 * Generic singleton manager for tables whose rows have 64-bit keys. The constructor loads the rows
 * for TableName() and builds a map from key to array index; after that, GetItem finds a row by key
 * and GetAllItem returns the loaded array.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class TableManagerlong<T, U> : Singleton<U>, ITableManagers
where T : ITableItems
{
	/// <summary>
    /// 表名
    /// </summary>
    /// <returns></returns>  
    public abstract string TableName();

    /// <summary>
    /// Key -> item index map
    /// </summary>
    private Dictionary<long, long> mKeyItemMap = new Dictionary<long, long>();

    /// <summary>
    /// Configuration table item array
    /// </summary>
    private T[] mItemArray;

    /// <summary>
    /// Internal, so only subclasses in the same assembly can construct it.
    /// </summary>
    internal TableManagerlong()
    {
        // Calls the subclass's TableName() during base construction, so the override must not rely
        // on state set in the subclass constructor body.
        mItemArray = TableParserlong.Parse<T>(TableName());

        for (int i = 0; i < mItemArray.Length; i++)
        {
            // A repeated key overwrites the entry, so GetItem returns the last row with that key.
            mKeyItemMap[mItemArray[i].Key()] = i;
        }
    }

    public object TableData
    {
        get { return mItemArray; }
    }

    public void Reset(string name)
    {
        // Clears the old array in place, so any array obtained earlier from GetAllItem or
        // TableData now holds default values.
        Array.Clear(mItemArray, 0, mItemArray.Length);
        mKeyItemMap.Clear();

        // Reloads through TableParser from the table named by the argument, not from TableName().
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
    public T GetItem(long key)
    {
        long idx;
        if (mKeyItemMap.TryGetValue(key, out idx))
            return mItemArray[idx];

        // A missing key gives default(T), which is null for class rows.
        return default(T);
    }
    /// <summary>
    /// 获取全部项
    /// </summary>
    /// <returns></returns>
    public T[] GetAllItem()
    {
        // Hands out the internal array itself, so a caller's edits change the table.
        return mItemArray;
    }
}
