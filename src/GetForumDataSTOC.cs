/*
 * Parses a forum list reply and publishes it on Player. process reads roleId, roleName, a short
 * count, that many Forum_Struct entries and a trailing int, in that order. logic then replaces
 * Player's forum data and refreshes UserinformationWnd, or opens it if it is not open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GetForumDataSTOC : LinkReadAndWritePacket
{
    private Int64 roleId;
    private string roleName;
    private short funumSize;
    private int header;
    private List<Forum_Struct> contentList = new List<Forum_Struct>();
    public GetForumDataSTOC(int code, byte[] readData) : base(code, readData){}

    public override void process()
    {
        roleId = readLong();
        roleName = readUTF();
        funumSize = readShort();
        for (int i = 0; i < funumSize; i++)
        {
            Forum_Struct temC = new Forum_Struct();
            temC.toRead(this);
            contentList.Add(temC);
        }
        header = readInt();
        logic();

    }
    private void logic()
    {
        // Clear empties the old list object before the reference is replaced, so anything still
        // holding that list sees it empty.
        Player.ContentList.Clear();
        Player.RoleName = roleName;
        Player.FunumSize = funumSize;
        Player.ContentList = contentList;
        if (Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.Get_Forum();
        }
        else
        {
            Window<UserinformationWnd>.Instance.Open();
        }
    }
}
