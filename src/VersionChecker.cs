/*
 * Compares version listings on the server with copies saved under the app's persistent data path,
 * and turns a server listing into download entries. Each check fetches the server text only when
 * none is passed and compares it with the local file. CheckVersion and CheckSmallVersion also
 * remember that text, which SaveVersion later writes as Version.txt and v.txt, so saving should
 * follow the checks it records. CheckResourceBeanList builds a ResourceBean for each non-blank
 * relative line.
 */
using UnityEngine;
using System.Net;
using System.IO;
using System.Collections.Generic;
using System;

public class VersionChecker{

    private string serverUrl = Global.ResourceUrl;
    private string savePath = Application.persistentDataPath + "/";

    /// <summary>
    /// Written by SaveVersion as Version.txt, and replaced by the last content CheckVersion
    /// compared.
    /// </summary>
    private string bigVersionContent = "0.0.0";

    private string smallVersionContent = "1.zip\n2.png";

    public bool CheckVersion(string fileName,string serverContent){

        if(serverContent == null){
            serverContent = getTextForServer(serverUrl + fileName);
        }
        bool result = CheckServerContent(fileName,serverContent);
        // Keeps the server content (fetched when null) so SaveVersion can later write it as Version.txt.
        bigVersionContent = serverContent;
        return result;
    }

    public bool CheckSmallVersion(string fileName,string serverContent){

        if(serverContent == null){
            serverContent = getTextForServer(serverUrl + fileName);
        }
        bool result = CheckServerContent(fileName,serverContent);
        smallVersionContent = serverContent;
        return result;
    }

    public bool CheckServerContent(string fileName,string serverContent){

        if(serverContent == null){
            serverContent = getTextForServer(serverUrl + fileName);
        }
        string localContent = getTextForLocal( savePath + fileName);

        // A failed fetch yields an empty string, which equals the local text when the local file
        // is also missing, so both failing counts as a match.
        return serverContent == localContent;
    }

    public List<ResourceBean> CheckResourceBeanList(string serverContent,string fileName){

        if(serverContent == null){
            serverContent = getTextForServer(serverUrl + fileName);
        }
        // Example: "a.zip\n\nb/c.png" yields two beans, because getSourceBean skips the empty
        // middle line.
        string[] strArray = serverContent.Split('\n');
        List<ResourceBean> list = new List<ResourceBean>();
        for(int i = 0 ; i < strArray.Length ; i++){
            ResourceBean bean = getSourceBean(strArray[i]);
            if(bean == null)
                continue;
            list.Add(bean);
        }
        return list;
    }

    private string getTextForServer(string url){
        string result = null;
        try{
            HttpWebRequest webRequest = WebRequest.Create(url) as HttpWebRequest;
            using(HttpWebResponse webResponse = webRequest.GetResponse() as HttpWebResponse){
                using(StreamReader streamReader = new StreamReader(webResponse.GetResponseStream())){
                    result = streamReader.ReadToEnd();
                }
            }
        }catch(Exception){
            result = string.Empty;
        }

        return result;
    }

    private string getTextForLocal(string filePath){
        string result = null;
        if(File.Exists(filePath)){
           result =  File.ReadAllText(filePath);
        } else {
            result = string.Empty;
        }

        return result;
    }

    private ResourceBean getSourceBean(string resource){

        if(string.IsNullOrEmpty(resource) || resource.Trim().Length == 0)
            return null;
        if(!IsRelativeResourceName(resource))
            return null;
        ResourceBean bean = new ResourceBean(resource,serverUrl + resource,savePath);
        return bean;
    }

    private static bool IsRelativeResourceName(string resource){
        string name = resource.Trim();
        // Rooted names, names containing ':' and any ".." segment are dropped, so "../x.zip", "/x"
        // and "C:x" give no bean while "pack/x.zip" is kept.
        if(name.StartsWith("/") || name.StartsWith("\\") || name.IndexOf(':') >= 0)
            return false;
        foreach(string part in name.Split('/','\\')){
            if(part.Trim() == "..")
                return false;
        }
        return true;
    }

    public void SaveVersion(){
        SaveContent("Version.txt",bigVersionContent);
        SaveContent("v.txt",smallVersionContent);
    }

    private void SaveContent(string fileName,string fileContent){

        string filePath = savePath + fileName;
        File.WriteAllText(filePath,fileContent);
    }
}
