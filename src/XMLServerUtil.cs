/*
 * Parses server-list XML held in a string and extracts fields for one item. GetDocument parses the
 * text with external resolution disabled and returns null for invalid XML. ReadXML reads the
 * userline attribute of the first server element, then scans its item elements. When "id" is among
 * the requested fields, only items whose id text equals userline are used.
 */
using System;
using System.Collections.Generic;
using System.Xml;

/// <summary>
/// 生成xml文档,和删除单据数据使用
/// </summary>
public class XMLServerUtil {

    /// <summary>
    /// 移动端比较带扩展名称xmlName
    /// </summary>
    /// <param name="xmlName"></param>
    /// <returns></returns>
    public static XmlRWObject GetDocument(string xmlName)
    {
        XmlRWObject xmlDoc = null;
        try
        {
            xmlDoc = new XmlRWObject();
            xmlDoc.XmlResolver = null;
            xmlDoc.LoadXml(xmlName);
            return xmlDoc;
        }
        catch (Exception ex)
        {
            // Parse errors are discarded; null tells the caller the text was not valid XML.
            xmlDoc = null;
        }
        return xmlDoc;
    }

    
   

    /// <summary>
    /// 读取xml文件 节点信息
    /// </summary>
    /// <param name="xmlName">xml内容</param>
    /// <returns></returns>
    public static Dictionary<string, string> ReadXML(string xmlName, params string[] nodeArray)
    {
        if (nodeArray == null || nodeArray.Length < 1)
        {
            return null;
        }

        XmlRWObject doc = XMLServerUtil.GetDocument(xmlName);
        if (doc == null)
        {
            return null;
        }
        Dictionary<string, string> backDic = new Dictionary<string, string>();

        XmlNode serverNode = doc.SelectSingleNode("//server");
        // A missing server element or userline attribute throws to the caller.
        string lineAttr = serverNode.Attributes["userline"].Value;

        XmlNodeList itemnodeList = doc.SelectNodes("//server//item");

        for (int i = 0; i < itemnodeList.Count; i++)   //循环遍历server 下的所有item节点，只取在线服务号对应的数据
        {
            XmlNode node = itemnodeList[i];
            // Items whose id does not match are skipped before any value is stored.
            XmlNode idNode = node.SelectSingleNode("id");
            // When "id" is not requested, every item qualifies. Example: with userline="2", items
            // with ids 1 and 2, and fields {"id","ip"}, the result holds id "2" and the second
            // item's ip.
            if (Array.IndexOf(nodeArray, "id") >= 0 && (idNode == null || idNode.InnerText != lineAttr))
            {
                continue;
            }
            for (int j = 0; j < nodeArray.Length; j++)
            {
                // The first value found for a field is kept. A missing child is skipped, so that
                // field is absent from the result rather than causing a throw.
                if (backDic.ContainsKey(nodeArray[j]))
                {
                    continue;
                }
                XmlNode xmlsomeone = node.SelectSingleNode(nodeArray[j]);  //遍历item下的节点名字
                if (xmlsomeone == null)
                {
                    continue;
                }
                backDic.Add(nodeArray[j], xmlsomeone.InnerText);
                


            }

        }
        return backDic;

    }

  
    
}
