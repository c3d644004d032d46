using System;
using System.Collections.Generic;
using ProtoBuf;
using System.IO;
using System.Linq.Expressions;
using ProtoBuf.Meta;
using UnityEngine;

/// <summary>
/// 表对象, 每一个 Xxx.xml.bytes 都对应这个一个对象
/// </summary>
class TableParserlong
{
    /// <summary>
    /// 表名, 比如 TableItem, TableSkill
    /// </summary>
    public string Name { get; set; }
    /// <summary>
    /// Xml文件列表，每一个表可能由多个 Xml 组成
    /// </summary>
    public List<string> XmlFiles { get; set; }

    /// <summary>
    /// 解析
    /// </summary>
    /// <typeparam name="ValueT"></typeparam>
    /// <param name="name"></param>
    /// <returns></returns>
    public static ValueT[] Parse<ValueT>(string name)
        where ValueT : ITableItems
    {
        // Loads Resources/Binary/<name> as raw bytes. For example, the name "Package" loads
        // "Binary/Package".
        byte[] data = Resources.Load<TextAsset>("Binary/" + name).bytes;
        MemoryStream stream = new MemoryStream(data);
        // The whole stream is deserialized as a single protobuf-net object.
        System.Object obj = ProtoBuf.Serializer.NonGeneric.Deserialize(typeof(ValueT[]), stream);

        return (ValueT[])obj;
    }
}
