/*
 * Reads one UTF string into Player.Autograph and, only if UserinformationWnd is open, calls its
 * GetAuto; otherwise the value is just stored.
 */
using UnityEngine;
public class GetAutographDataSTOC : LinkReadAndWritePacket
{
    private string autograph;
    public GetAutographDataSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        autograph = readUTF();
        logic();

    }
    private void logic()
    {
        Player.Autograph = autograph;
        if (Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.GetAuto();
        }
    }
}
