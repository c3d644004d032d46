/*
 * Decodes a player's profile (role id, sex, autograph, follow flag and name) and hands it to
 * SeePanelWnd. process reads the fields in that fixed order, and logic then pushes them onto the
 * window and opens it.
 */
using System;

public class GetPlayerInfoByIdSTOC : LinkReadAndWritePacket
{
    Int64 roleId;
    sbyte sex;
    String autograph;
    sbyte isFollow;
    string selName;
    public GetPlayerInfoByIdSTOC(int code, byte[] readData) : base(code, readData) { }
    public override void process()
    {
        roleId = readLong();
        sex = readByte();
        autograph = readUTF();
        isFollow = readByte();
        selName = readUTF();
        
        logic();
    }
    private void logic()
    {
        // An already open panel is closed first, so that Open runs again with the newly set
        // values.
        if (Window<SeePanelWnd>.Exist)
        {
            Window<SeePanelWnd>.Instance.Close(true);
        }
        Window<SeePanelWnd>.Instance.roleId = roleId;
        Window<SeePanelWnd>.Instance.sex = sex;
        Window<SeePanelWnd>.Instance.autograph = autograph;
        Window<SeePanelWnd>.Instance.isFollow = isFollow;
        Window<SeePanelWnd>.Instance.selName = selName;
        Window<SeePanelWnd>.Instance.Open();
    }
}
