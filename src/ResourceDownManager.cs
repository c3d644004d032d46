/*
 * Connects a VersionChecker to a DownLoader. Version text is turned into a resource list, the list
 * is downloaded, and on completion the checker saves the version, while download errors are only
 * logged.
 */
using UnityEngine;
using System.Collections.Generic;

public class ResourceDownManager
{
    string serverUrl = "http://192.168.1.108:8080/";
    string downUrl = "http://192.168.1.108:8080/";

    public DownLoader downLoader = new DownLoader();
    VersionChecker versionChecker = new VersionChecker();
    public ResourceDownManager()
    {
    }
    /// <summary>
    /// isBig chooses between the full check and the small-version check.
    /// </summary>
    public bool CheckVersion(string fileName, string serverContent,bool isBig)
    {
        if (isBig)
        {
            return versionChecker.CheckVersion(fileName, serverContent);
        }
        return versionChecker.CheckSmallVersion(fileName, serverContent);
    }
    public List<ResourceBean> CheckResourceBeanList(string resourceList,string fileName)
    {
        return versionChecker.CheckResourceBeanList(resourceList,fileName);
    }
    public void DownAllResource(string versionText, string fileName="version.txt")
    {
        List<ResourceBean> resourceBeanList = CheckResourceBeanList(versionText, fileName);
        downLoader.DownAll(resourceBeanList, DownComplete,DownError);
    }
    public void DownError(string errorMessage)
    {
        Log4NetUitl.unityLogError("    downError===" + errorMessage);
    }
    /// <summary>
    /// For a non-empty list this runs on the download thread after every item has been tried,
    /// including items that failed.
    /// </summary>
    public void DownComplete()
    {
        versionChecker.SaveVersion();
    }
    /// <summary>
    /// Only stops the current and later chunk reads.
    /// </summary>
    public void OnClose()
    {
        downLoader.OnClose();
    }
    public DownLoader GetDownLoader()
    {
        return downLoader;
    }
    public VersionChecker GetVersionChecker()
    {
        return versionChecker;
    }
}
