using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Downloads asset bundles from the resource server (Global.ServerUrl + name) into the bundle
/// cache (Player.ASSET_BUNDLE_PATH), one after the other. itemComplete reports the progress after
/// each file, allComplete the end of the list.
/// </summary>
public class BundleManager
{
    public static BundleManager Instance = new BundleManager();

    public event ItemDelegate itemComplete;

    public event AllDelegate allComplete;

    private readonly List<string> mLoadList = new List<string>();

    private bool mLoading;

    /// <summary>
    /// Raised by stopDown; the running download ends after its current file.
    /// </summary>
    private bool mStop;

    /// <summary>
    /// Queues the names and starts downloading; false when there is nothing to load or no
    /// coroutine runner yet.
    /// </summary>
    public bool SetLoadList(List<string> list)
    {
        if (list == null || list.Count == 0 || CoroutinesManager.Instance == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; i++)
        {
            string name = list[i] == null ? null : list[i].Trim();
            if (!string.IsNullOrEmpty(name) && !mLoadList.Contains(name))
            {
                mLoadList.Add(name);
            }
        }
        mStop = false;
        if (!mLoading)
        {
            mLoading = true;
            CoroutinesManager.Instance.StartCoroutine(Load());
        }
        return true;
    }

    public void stopDown()
    {
        mStop = true;
        mLoadList.Clear();
    }

    private IEnumerator Load()
    {
        int done = 0;
        while (mLoadList.Count > 0 && !mStop)
        {
            string name = mLoadList[0];
            WWW www = new WWW(Global.ServerUrl + name);
            yield return www;
            if (www.error == null)
            {
                string path = Player.ASSET_BUNDLE_PATH + name;
                string folder = Path.GetDirectoryName(path);
                if (!Directory.Exists(folder))
                {
                    Directory.CreateDirectory(folder);
                }
                File.WriteAllBytes(path, www.bytes);
            }
            else
            {
                Log4NetUitl.unityLogError("bundle load error " + name + " " + www.error);
            }
            mLoadList.Remove(name);
            done++;
            if (itemComplete != null)
            {
                itemComplete(done, done + mLoadList.Count);
            }
        }
        mLoading = false;
        if (!mStop && allComplete != null)
        {
            allComplete();
        }
    }
}
