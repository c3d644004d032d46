/*
 * Describes one downloadable file by name, source URL and local folder. After download,
 * DownComplete extracts any name containing ".zip" into a folder under savePath named by the text
 * before the first dot.
 */
using UnityEngine;
using System.IO;

public class ResourceBean
{
    public string name;//文件名带后缀
    public string url;//下载路径
    public string savePath;//本地保存路径
    public ResourceBean(string name, string url, string savePath)
    {
        this.name = name;
        this.url = url;
        this.savePath = savePath;
    }

    public void DownComplete()
    {
        if (name.Contains(".zip"))
        {
            UnZip(name, savePath);
        }
    }
    void UnZip(string fileName, string outPath)
    {
        // Example: "pack.v2.zip" extracts into savePath + "pack".
        string readPath = fileName.Split('.')[0];
        readPath = outPath + readPath;
        if (!Directory.Exists(readPath))
        {
            Directory.CreateDirectory(readPath);
        }
        CompressUtil.ExtractZip(outPath + fileName, readPath + "/");
    }
}
