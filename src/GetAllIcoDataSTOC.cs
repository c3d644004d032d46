/*
 * Parses the player's full map list and loads it into the card manager, along with the allowed
 * upload count, an upload type and a label. Fields are read in wire order: type byte, short record
 * count, the records, count byte, int upload type, then a UTF label.
 */
using System.Collections.Generic;

/// <summary>
/// 全部地图
/// </summary>
public class GetAllIcoDataSTOC : LinkReadAndWritePacket
{
    sbyte type;

    short icoSize;

    sbyte count;

    int uploadType;

    private string uploadLabel;

    private List<UploadFlower_Struct> icoList = new List<UploadFlower_Struct>();
    public GetAllIcoDataSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        type = readByte();
        icoSize = readShort();
        for (int i = 0; i < icoSize; i++)
        {
            UploadFlower_Struct uploadFlower_Struct = new UploadFlower_Struct();
            uploadFlower_Struct.toRead(this);
            icoList.Add(uploadFlower_Struct);
        }
        count = readByte();
        uploadType = readInt();
        uploadLabel = readUTF();
        logic();
    }

    private void logic()
    {
        Player.getPlayerSelfCardManager().loadCardList(icoList);
        Player.getPlayerSelfCardManager().allowUploadNum = count;
        // A null or empty label falls back to the player's name plus the localized text for the
        // key. For a player named Lee, the label becomes Lee followed by that text.
        if (uploadLabel == null || uploadLabel == string.Empty)
        {
            string name = "的关卡";
            name = LocalizationUtil.getKey(name);
            Player.getPlayerSelfCardManager().UploadLable = Player.Name+name;
        }
        else 
        {
            Player.getPlayerSelfCardManager().UploadLable = uploadLabel;
        }
        Player.getPlayerSelfCardManager().SelfCardType = uploadType;

    }
}
