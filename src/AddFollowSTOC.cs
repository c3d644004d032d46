/*
 * Handles the reply to a follow request by reading a status byte and a follow record, then
 * updating whichever windows are open.
 */
using UnityEngine;

public class AddFollowSTOC : LinkReadAndWritePacket
{
    private sbyte type;
    private Follow_Struct follow;

    public AddFollowSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        // The status byte comes before the Follow_Struct record in the stream, so it must be read
        // first.
        type = readByte();
        var follow_Struct = new Follow_Struct();
        follow_Struct.toRead(this);
        follow = follow_Struct;
        logic();
    }

    public void logic()
    {
        // SeePanelWnd gets the status before the success check, so it also receives 0 when the
        // follow fails.
        if (Window<SeePanelWnd>.Exist) Window<SeePanelWnd>.Instance.type = type;
        // A status of 0 shows the failure box; any other value takes the success path below.
        if (type == 0) Window<MessageBoxWnd>.Instance.Show("关注失败！");
        else
        {
            if (Window<NewFriendsWnd>.Exist)
            {
                // FollowName comes from the record read in process.
                Window<MessageBoxWnd>.Instance.Show("成功关注" + follow.FollowName, MessageBoxWnd.StyleExt.Alpha);
                AbsBehaviour<NewFriends>.Instance.type_follow = type;
            }
            if (Window<UploadGameRunWnd>.Exist) Window<UploadGameRunWnd>.Instance.foll_type = type;
            if (Window<SeePersonalWnd>.Exist) Window<SeePersonalWnd>.Instance.type_follow = type;
            if (Window<LevelSucceedWnd>.Exist)
            {
                Window<LevelSucceedWnd>.Instance.type = type;
                Window<LevelSucceedWnd>.Instance.AddFriends();
            }
            if (Window<TeamWnd>.Exist)
            {
                Window<MessageBoxWnd>.Instance.Show("关注成功！");
            }
            if (Window<FlowersWnd>.Exist)
            {
                Window<FlowersWnd>.Instance.ShowFollow(true);
            }
        }
    }
}
