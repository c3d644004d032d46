/*
 * Parses a short-prefixed list of upload records. For each of three windows that is open, it
 * replaces Player.EnemyCheckpointIDArr with the list and calls U.GameRunWww. The checks are
 * independent, so with two such windows open the list is replaced twice and GameRunWww is called
 * twice.
 */
using System.Collections.Generic;

public class GetUploadByRoleIdSTOC : LinkReadAndWritePacket
{
    private short icoSize;

    private List<UploadFlower_Struct> icoList = new List<UploadFlower_Struct>();
    public GetUploadByRoleIdSTOC(int code, byte[] readData)
        : base(code, readData)
    {
    }

    public override void process()
    {
        // A zero or negative count leaves the list empty.
        icoSize = readShort();
        for (int i = 0; i < icoSize; i++)
        {
            UploadFlower_Struct uploadFlower_Struct = new UploadFlower_Struct();
            uploadFlower_Struct.toRead(this);
            icoList.Add(uploadFlower_Struct);
        }
        logic();
    }

    private void logic()
    {
        if (Window<EmailTwoWnd>.Exist)
        {
            Player.EnemyCheckpointIDArr.Clear();
            // After Clear, the old list is replaced by a copy of this packet's list, so the next
            // window's Clear leaves the packet's list whole.
            Player.EnemyCheckpointIDArr = new List<UploadFlower_Struct>(icoList);
            U.GameRunWww();
        }
        if (Window<NewFriendsWnd>.Exist)
        {
            Player.EnemyCheckpointIDArr.Clear();
            Player.EnemyCheckpointIDArr = new List<UploadFlower_Struct>(icoList);
            U.GameRunWww();
        }
        if (Window<RankingListWnd>.Exist)
        {
            // Unlike the two branches above, this assigns icoList itself, so the shared field and
            // this packet's list become the same object.
            Player.EnemyCheckpointIDArr.Clear();
            Player.EnemyCheckpointIDArr = icoList;
            U.GameRunWww();
        }
    }
}
