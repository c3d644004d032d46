/*
 * Reads a success flag; on success it shows a confirmation box and closes the write-message panel
 * by calling that panel's close-button handler.
 */
using UnityEngine;

public class SendEmailSTOC : LinkReadAndWritePacket
{
    private bool isSuccess;

    public SendEmailSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isSuccess = readBoolean();
        logic();
    }

    private void logic()
    {
        // A false flag leaves every window unchanged.
        if (isSuccess)
        {
            Window<MessageBoxWnd>.Instance.Show("发送成功！", MessageBoxWnd.StyleExt.Alpha);
            Window<EmailWnd>.Instance.mWriteMessageCloseBtnClick(Window<EmailWnd>.Instance.mWriteMessageCloseBtn);
        }
    }
}
