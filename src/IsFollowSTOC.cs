using UnityEngine;

/// <summary>
/// Follow state reply, copied into each open window.
/// </summary>
public class IsFollowSTOC : LinkReadAndWritePacket
{
    private bool isFollow;


    public IsFollowSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        isFollow = readBoolean();
        logic();
    }

    private void logic()
    {
        if (Window<UploadGameRunWnd>.Exist) Window<UploadGameRunWnd>.Instance.isFoll_type_Up = isFollow;
        if (Window<SeePersonalWnd>.Exist) Window<SeePersonalWnd>.Instance.isFoll_type_Up_See = isFollow;
        if (Window<LevelSucceedWnd>.Exist) Window<LevelSucceedWnd>.Instance.isFoll_type_Up = isFollow; 
        // Marks U.followRoleId, the id getFollow asked about (this message carries no id); it is
        // cleared after every reply, so a reply to a request that set no id marks nothing.
        if (isFollow && U.followRoleId != 0) U.setFollow(U.followRoleId); 
        U.followRoleId = 0;
        if (Window<FlowersWnd>.Exist)
        {
            Window<FlowersWnd>.Instance.ShowFollow(isFollow);
        }
    }
}
