/*
 * Email send request under opcode 905; the constructor writes the recipient role id, then the
 * title and the text through writeUTF.
 */
using System.IO;
using UnityEngine;

public class SendEmailCTOS : LinkWriteOnlyPacket
{
    private long acceptRoleId;
    private string emailTitle;
    private string emailText;

    public SendEmailCTOS(long acceptRoleIds,string emailTitles,string emailTexts) : base(905)
    {
        acceptRoleId = acceptRoleIds;
        emailTitle = emailTitles;
        emailText = emailTexts;
        logic();
    }

    private void logic()
    {
        // The write order of long, title and text must match the order in which the server reads
        // them.
        try
        {
            writeLong(acceptRoleId);
            writeUTF(emailTitle);
            writeUTF(emailText);

        }
        catch (IOException e)
        {

        }

    }
}
