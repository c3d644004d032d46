/*
 * Reads a '#'-separated name string and gives the role creation window all the names, with the
 * first one as the default.
 */
using System;
using UnityEngine;

public class NameSetSTOC : LinkReadAndWritePacket
{
    private string names;

    public NameSetSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        names = readUTF();
        logic();
    }

    public void logic()
    {
        // For example, "A#B" splits into two names with A as the default, while an empty string
        // gives one empty name, so index 0 always exists.
        string[] nameList= names.Split('#');
        Window<CreateRoleWnd>.Instance.NameList = nameList;
        foreach (var s in nameList)
        {
           Log4NetUitl.unityLog("d"+s);
        }
        Window<CreateRoleWnd>.Instance.NameRole = nameList[0];
        
    }
}
