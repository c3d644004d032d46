/*
 * Reads a count byte and an int-prefixed list of ids. Only if the upload print window is open does
 * it store both on the window and dispatch the MyUploadDate event.
 */
using System.Collections.Generic;
using Assets.Script.IO.Event;

public class GetHomemadeShutAddressAndIdSTOC : LinkReadAndWritePacket
{
    private sbyte count;

    private int num;

    private List<int> idArray = new List<int>();
    public GetHomemadeShutAddressAndIdSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        count = readByte();
        num = readInt();
        for (int i = 0; i < num; i++)
        {
            idArray.Add(readInt());
        }
        logic();
    }

    private void logic()
    {
        if (Window<UploadPrintWnd>.Exist)
        {
            Window<UploadPrintWnd>.Instance.Count = count;
            Window<UploadPrintWnd>.Instance.UploadIDArr = idArray;
            // The event is raised after both fields are assigned, so handlers read the new count
            // and ids.
            EventManager.Ins.dispatchEvent(new EventW(EventManager.MyUploadDate));
        }
    }
}
