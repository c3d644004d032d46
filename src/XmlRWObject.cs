/*
 * Extends XmlDocument with a path field and a helper that joins a folder and file name. The helper
 * adds ".xml" unless the name already ends with it, so "cfg/" and "a" become "cfg/a.xml" with no
 * separator inserted.
 */
using System.Security.Cryptography;
using System;
using System.Xml;
public class XmlRWObject : XmlDocument
{
    public string pathName;
    public XmlRWObject() { }
    public static string appendName(string path, string fileName)
    {
        string realPath = null;
        if (fileName.EndsWith(".xml"))
        {
            realPath = path + fileName;
        }
        else
        {
            realPath = path + fileName + ".xml";
        }
        return realPath;
    }
}
