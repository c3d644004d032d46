/*
 * Reads a type, a role id and the signature text in that order, stores the text in
 * User.Autographnew and forwards it to each open window that shows signatures.
 */
using UnityEngine;

public class GetOpenAutographSTOC : LinkReadAndWritePacket
{
    private short type;
    private long roleId;
    private string autograph;

    public GetOpenAutographSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        type = readShort();
        roleId = readLong();
        autograph = readUTF();
        logic();
    }

    private void logic()
    {
        // User.Autographnew is set even when no window is open; the team window is given its value
        // from there.
        User.Autographnew = autograph;
        if (Window<TeamWnd>.Exist) { Window<TeamWnd>.Instance.ShowManageQian(User.Autographnew);}
        if (Window<EmailWnd>.Exist) { Window<EmailWnd>.Instance.SetAu(roleId,autograph);}
        if (Window<NewFriendsWnd>.Exist) { Window<NewFriendsWnd>.Instance.SetAu(roleId,autograph);}
        if (Window<UploadGameRunWnd>.Exist) { Window<UploadGameRunWnd>.Instance.ShowQianMing(autograph);}
    }
}
