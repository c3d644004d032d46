/*
 * Builds and serializes a forum post request as soon as it is constructed. The constructor stores
 * its five arguments, then logic writes them into the packet.
 */
using System;
using UnityEngine;
public class AddForumCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    private Int64 roleId;
    private string roleName;
    private string content;
    private int keyId;
    public AddForumCTOS(sbyte types, Int64 roleIds, string roleNames, string contents, int keyIds) : base(141)
    {
        type = types;
        roleId = roleIds;
        roleName = roleNames;
        content = contents;
        keyId = keyIds;
        logic();
    }

    private void logic()
    {
        try
        {
            // The wire order is type, roleId, roleName, content, keyId, and the receiving side has
            // to read them in that same order.
            writeByte(type);
            writeLong(roleId);
            writeUTF(roleName);
            writeUTF(content);
            writeInt(keyId);
        }
        catch (System.IO.IOException e)
        {
        }
    }

}
