/*
 * Drives the resource update start-up and forwards bundle download requests to BundleManager.
 * DownVTxt first probes the server with a blocking HTTP request and creates the bundle folder. It
 * then starts the BundleExtractor with OnCopyToCacheEnd as its callback. That callback runs
 * HashCodeCheck as a coroutine, which downloads v.txt and stores its entries in loadList.
 * DownResource attaches optional callbacks to BundleManager events before handing it the list, and
 * StopDownLoad forwards the stop.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
using System.Net;
using System.Collections.Generic;

public class ResourceDownLoader : Singleton<ResourceDownLoader>
{

    BundleExtractor bet;

    List<string> loadList = new List<string>();

    /// <summary>
    /// Created on first access and reused afterwards, so every call to DownVTxt shares one
    /// extractor.
    /// </summary>
    BundleExtractor bundleExtractor
    {
        get
        {
            if (bet == null)
                bet = new BundleExtractor();
            return bet;
        }
    }
    public void DownVTxt()
    {
        if (CheckNetWork())
        {
            if (!Directory.Exists(Player.ASSET_BUNDLE_PATH))
                Directory.CreateDirectory(Player.ASSET_BUNDLE_PATH);
            bundleExtractor.StartLoading(OnCopyToCacheEnd);
            return;
        }
        // Only reached when the probe fails; a message box reports that the resource server could
        // not be reached.
        Window<MessageBoxWnd>.Instance.Show("资源服务器连接失败");
    }

    private void OnCopyToCacheEnd()
    {
        CoroutinesManager.Instance.StartCoroutine(HashCodeCheck());
    }
    private IEnumerator HashCodeCheck()
    {
        WWW versionLoader = new WWW(Global.ServerUrl + "v.txt");
        yield return versionLoader;
        if (versionLoader.error == null && versionLoader.isDone)
        {
            // The text is split on '\n' alone, so a '\r' from CRLF line endings stays at the end
            // of each entry. Entries that IsNull treats as empty (null, "" or "null") are skipped.
            string[] ss = versionLoader.text.Split('\n');
            for (int i = 0; i < ss.Length; i++)
                if (!StringUtil.IsNull(ss[i]))
                    loadList.Add(ss[i]);
        }
        else
            Log4NetUitl.unityLogError("v.txt load error " + versionLoader.error);


    }

    private List<string> getLadderList(List<int> ladderidList)
    {
        List<string> list = new List<string>();

        for (int i = 0; i < ladderidList.Count; i++)
        {
        }
        return list;
    }

    /// <summary>
    /// Sends a synchronous request to Global.ServerUrl. Only a 200 response gives true. GetResponse
    /// throws for error statuses and connection failures, and those are logged and give false.
    /// </summary>
    bool CheckNetWork()
    {
        HttpWebRequest webRequest = (HttpWebRequest)WebRequest.Create(Global.ServerUrl);
        try
        {
            using (HttpWebResponse webResponse = (HttpWebResponse)webRequest.GetResponse())
            {
                if (webResponse.StatusCode == HttpStatusCode.OK)
                    return true;
            }
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLogError("Net Error:" + e.Message);
        }
        return false;
    }

    public bool DownResource(List<int> idList, ItemDelegate item = null, AllDelegate all = null)
    {
        return DownResource(getLadderList(idList), item, all);
    }
    /// <summary>
    /// Handlers are added with +=, so passing the same delegate on several calls subscribes it
    /// several times. The result is whatever SetLoadList reports.
    /// </summary>
    public bool DownResource(List<string> resourceList, ItemDelegate item = null, AllDelegate all = null)
    {
        if (item != null)
            BundleManager.Instance.itemComplete += item;
        if (all != null)
            BundleManager.Instance.allComplete += all;
        return BundleManager.Instance.SetLoadList(resourceList);
    }

    public void StopDownLoad()
    {
        BundleManager.Instance.stopDown();
    }
}
