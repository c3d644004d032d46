/*
 * Stores and reads small flat records in XML files under the persistent data folder. GetDocument
 * resolves a name to a path and loads the file, or creates an empty document with a root element.
 * It can also parse the string itself as XML. The other methods all go through GetDocument. Each
 * record is a style element whose child elements are its fields. WriteXML appends a record,
 * DeleteNode removes records whose id field matches, ReadXML and ReadOrderXML read fields back,
 * and UpdateXML rewrites getToken on matching records.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using System.IO;
using System.Reflection;
using UnityEngine;
/// <summary>
/// 生成xml文档,和删除单据数据使用
/// </summary>
public class XMLDataUtil
{

    /// <summary>
    /// Base folder ending in "/". DeleteFile prefixes names with it directly, while GetDocument
    /// joins it through XmlRWObject.appendName.
    /// </summary>
    private static string xmlPath = Application.persistentDataPath + "/";
    /// <summary>
    /// 移动端比较带扩展名称xmlName
    /// </summary>
    /// <param name="xmlName"></param>
    /// <returns></returns>
    public static XmlRWObject GetDocument(string xmlName, bool isCreate, bool isWholeName = true)// isCreate 是否创建
    {
        XmlRWObject xmlDoc = null;
        string strPathName = string.Empty;
        // With isWholeName false, xmlName is treated as XML text rather than a file name. The
        // resulting document has no pathName set, so it can only be read.
        if (isWholeName)
        {
            strPathName = XmlRWObject.appendName(xmlPath, xmlName);
        }
        else
        {
            strPathName = xmlName;
        }
        try
        {

            // With isCreate false, a missing file leaves xmlDoc null; with isCreate true, a new
            // file is written at once.
            if (isWholeName)
            {
                //如果文件存在则加载
                if (File.Exists(strPathName))
                {
                    xmlDoc = new XmlRWObject();
                    xmlDoc.pathName = strPathName;
                    // A null resolver stops loading from fetching external entities or DTDs that
                    // the file refers to.
                    xmlDoc.XmlResolver = null;
                    xmlDoc.Load(strPathName);
                    return xmlDoc;
                }
                else if (isCreate)
                {
                    //否则就去重新按照标准格式进行创建
                    xmlDoc = CreateXmlDocument(strPathName);
                }
            }
            else
            {
                xmlDoc = new XmlRWObject();
                xmlDoc.XmlResolver = null;
                xmlDoc.LoadXml(strPathName);
                return xmlDoc;
            }
        }
        catch (Exception ex)
        {
        }
        // Null means the file was missing and creation was off, creation failed, or parsing threw;
        // the catch discards the error.
        return xmlDoc;
    }

    /// <summary>
    /// 按照标准格式创建一个XmlDocument
    /// </summary>

    /// <returns></returns>
    private static XmlRWObject CreateXmlDocument(string xmlName)
    {
        // Writes <?xml version="1.0" encoding="utf-8"?><root/> to disk right away. pathName is set
        // only after that save succeeds; on failure the error is logged and null is returned.
        XmlRWObject doc = new XmlRWObject();
        XmlNode xmldec = doc.CreateXmlDeclaration("1.0", "utf-8", String.Empty);
        doc.AppendChild(xmldec);
        XmlNode root = doc.CreateElement("root");//创建一个根节点
        doc.AppendChild(root);
        try
        {
            doc.Save(xmlName);
            doc.pathName = xmlName;
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLog(ex.Message);
            return null;
        }
        return doc;
    }

    /// <summary>
    /// Setting InnerText escapes the value, so "&lt;" is stored as text rather than markup.
    /// </summary>
    public static void CreateNode(XmlDocument xmlDoc, XmlNode parentNode, string name, string value)
    {
        XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, name, null);
        node.InnerText = value;
        parentNode.AppendChild(node);
    }
    /// <summary>
    /// 将元素写入文档中
    /// </summary>
    /// <param name="elementDic"></param>
    public static void WriteXML(string xmlName, Dictionary<string, string> elementDic)
    {
        // A null or empty dictionary neither writes nor creates the file.
        if (elementDic == null || elementDic.Count < 1)
        {
            return;
        }

        XmlRWObject doc = XMLDataUtil.GetDocument(xmlName, true);
        if (doc == null)
        {
            return;
        }
        XmlElement root = doc.DocumentElement;    //获取到xml文档上的根节点root
        // One new style element holds every dictionary entry as a child, in enumeration order. For
        // example, {getOrderId:"7", getToken:"a"} becomes
        // <style><getOrderId>7</getOrderId><getToken>a</getToken></style>.
        XmlNode node = doc.CreateNode("element", "style", String.Empty);
        foreach(string key in elementDic.Keys)
        {
            string element = elementDic[key];
            XmlElement element1 = doc.CreateElement(key);
            XmlText text = doc.CreateTextNode(element);//内容
            node.AppendChild(element1);
            node.LastChild.AppendChild(text);
            // Appending a node that is already a child first detaches it, so repeated calls keep
            // one style element as the last child of root.
            root.AppendChild(node);     //永远追加到root节点下面，然后就保存到xml文档中单据的根节点下
        }
        doc.Save(doc.pathName);  //保存到xml文档中
        Log4NetUitl.Logs(LevelLog.Debug, " WriteXML" + doc.pathName);
    }

    /// <summary>
    /// 删除Xml文件里的一条节点信息
    /// </summary>
    /// <param name="id">节点下元素标签名称</param>
    /// <param name="orderIdlist">要删除的节点</param>
    public static void DeleteNode(string xmlName, string id, params string[] orderIdlist)
    {

        // isCreate is false, so a missing file means there is nothing to delete.
        XmlRWObject doc = XMLDataUtil.GetDocument(xmlName, false);
        if (doc == null)
        {
            return;
        }
        try
        {
            XmlNodeList nodeList = doc.SelectNodes("//style");//查找<style><getOrderId>,<style><getProId>定义有产品的标签

            if (nodeList != null)
            {
                for (int i = 0; i < nodeList.Count; i++)   //循环遍历style 根节点下的所有子节点，判断是不是该用户的订单数据
                {
                    XmlNode node = nodeList[i];
                    for (int j = 0; j < orderIdlist.Length; j++) // 循环所要删除的订单
                    {
                        // A record is removed if its id child's text equals any value in
                        // orderIdlist. A record without that child makes SelectSingleNode return
                        // null and throws; the empty catch then ends the scan.
                        if ((node.SelectSingleNode(id)).InnerText == orderIdlist[j])
                        {
                            node.ParentNode.RemoveChild(node);
                            break;
                        }
                    }

                }
            }
        }
        catch (Exception ex)
        { 
        }
        // Saves even when nothing matched or the scan stopped on an error, keeping any removals
        // made before that point.
        doc.Save(doc.pathName);
        Log4NetUitl.Logs(LevelLog.Debug, " Delete xml ");
    }

    /// <summary>
    /// 读取xml文件 节点信息
    /// </summary>
    /// <param name="xmlName">文件名称</param>
    /// <returns></returns>
    public static Dictionary<string, string> ReadXML(string xmlName, bool isWholeName, params string[] nodeArray)
    {
        if (nodeArray == null || nodeArray.Length < 1)
        {
            return null;
        }

        // With isWholeName false, xmlName may be raw XML text instead of a file name.
        XmlRWObject doc = XMLDataUtil.GetDocument(xmlName, false, isWholeName);
        if (doc == null)
        {
            return null;
        }
        Dictionary<string, string> backDic = new Dictionary<string, string>();

        XmlNodeList xmlnodeList = doc.SelectNodes("//style");//查找<style><getOrderId>,<style><getProId>定义有产品的标签

        for (int i = 0; i < xmlnodeList.Count; i++)   //循环遍历style 根节点下的所有子节点，判断是不是该用户的订单数据
        {
            XmlNode node = xmlnodeList[i];
            for (int j = 0; j < nodeArray.Length; j++)
            {
                // Only the first record's value is kept for each field: with two records holding
                // getOrderId 1 and 2, the result maps getOrderId to "1". A record missing a
                // requested field throws to the caller.
                if (backDic.ContainsKey(nodeArray[j]))
                {
                    continue;
                }
                XmlNode xmlsomeone = node.SelectSingleNode(nodeArray[j]);  //遍历style下的节点名字
                backDic.Add(nodeArray[j], xmlsomeone.InnerText);
                Log4NetUitl.Logs(LevelLog.Debug, "========getText======" + nodeArray[j]);
            }

        }
        return backDic;

    }


    /// <summary>
    /// 读取订单的xml文件 订单信息
    /// </summary>
    /// <param name="xmlName">文件名称</param>
    /// <returns></returns>
    public static List<XMLBaseData> ReadOrderXML(string xmlName, XMLBaseData ol, params string[] nodeArray)
    {
        if (nodeArray == null || nodeArray.Length < 1)
        {
            return null;
        }
        XmlRWObject doc = XMLDataUtil.GetDocument(xmlName, false);
        if (doc == null)
        {
            return null;
        }
        List<XMLBaseData> OLDataArray = new List<XMLBaseData>();

        XmlNodeList xmlnodeList = doc.SelectNodes("//style");//查找<style><getOrderId>,<style><getProId>定义有产品的标签

        for (int i = 0; i < xmlnodeList.Count; i++)   //循环遍历style 根节点下的所有子节点，判断是不是该用户的订单数据
        {
            XMLBaseData dic = ol.Clone();
            XmlNode node = xmlnodeList[i];
            // Fields are matched to properties by position, not by name: nodeArray[j] fills the
            // j-th property as a string. Every property filled must therefore accept a string, and
            // nodeArray must be no longer than the property list.
            PropertyInfo[] info = dic.GetType().GetProperties();
            for (int j = 0; j < nodeArray.Length; j++)
            {
                info[j].SetValue(dic, node.SelectSingleNode(nodeArray[j]).InnerText, null);
            }
            OLDataArray.Add(dic);
        }
        return OLDataArray;

    }

    //刷新重连Token
    public static void UpdateXML(string xmlName, string UserCode, string UserPassword)
    {
        // A missing file does nothing. A record lacking getOrderId or getToken throws to the
        // caller before the save.
        XmlRWObject doc = XMLDataUtil.GetDocument(xmlName, false);
        if (doc == null)
        {
            return ;
        }
        XmlNodeList nodeList = doc.SelectNodes("//style");//查找<style><getOrderId>,<style><getProId>定义有产品的标签
        if (nodeList != null)
        {
            for (int i = 0; i < nodeList.Count; i++)   //循环遍历style 根节点下的所有子节点，判断是不是该用户的订单数据
            {

                if (nodeList[i].SelectSingleNode("getOrderId").InnerText == UserCode)
                {
                    nodeList[i].SelectSingleNode("getToken").InnerText = UserPassword;

                }


            }
        }
        doc.Save(doc.pathName);
    }

    /// <summary>
    /// 删除文件
    /// </summary>
    /// <param name="xmlName"></param>
    public static void DeleteFile(string xmlName)
    {
        // Joins the folder and name by plain concatenation; a missing file is ignored.
        xmlName = xmlPath + xmlName;
        if (File.Exists(xmlName))
        {
            File.Delete(xmlName);
        }
    }
}
