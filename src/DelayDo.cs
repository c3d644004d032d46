/*
 * Keeps a static table of delayed actions keyed by generated ids, and steps them each time
 * DoDelayDo is called. DelayDoWithTime registers an entry stamped with the current real time.
 * DeleteDelayDo only marks an entry. DoDelayDo first drops the entries it collected on its
 * previous call. It then calls Do on each live entry and collects completed or deleted ones to
 * drop next time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DelayDo
{
    private static long _identity = 0;
    static Dictionary<string, DelayDoInfo> _nameAndInfoMapping = new Dictionary<string, DelayDoInfo>();
    static List<string> _delList = new List<string>();

    public static string DelayDoWithTime(string name, Action handler, float time)
    {
        // The counter suffix keeps ids unique when the same name is reused: "fade" gives "fade0",
        // then "fade1". Callers must keep the returned id if they want to cancel.
        string id = name + _identity;
        _identity++;
        _nameAndInfoMapping.Add(id,
            new DelayDoInfo(name, handler, time, Time.realtimeSinceStartup, 1));
        return id;
    }

    /// <summary>
    /// Expects the id returned by DelayDoWithTime, not the plain name. Unknown ids are ignored.
    /// </summary>
    public static void DeleteDelayDo(string name)
    {
        if (_nameAndInfoMapping.ContainsKey(name))
        {
            _nameAndInfoMapping[name].IsDelete = true;
        }
    }

    public static void DoDelayDo()
    {
        // Removal lags by one call, so a finished or deleted entry stays in the table until the
        // next DoDelayDo.
        foreach (string name in _delList)
        {
            _nameAndInfoMapping.Remove(name);
        }
        _delList.Clear();

        // Looping over a snapshot of the keys lets entries be added while the loop runs. New
        // entries are first stepped on the next call.
        List<string> keys = new List<string>(_nameAndInfoMapping.Keys);
        for (int i = 0; i < keys.Count; i++)
        {
            string key = keys[i];
            DelayDoInfo info = _nameAndInfoMapping[key];
            if (!info.IsComplete && !info.IsDelete)
            {
                info.Do();
            }
            else
            {
                _delList.Add(key);
            }
        }
    }
}
