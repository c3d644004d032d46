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
        // Marks U.followRoleId, not an id from this message, so that value must be set before the
        // reply arrives.
        if (isFollow) U.setFollow(U.followRoleId); 
        if (Window<FlowersWnd>.Exist)
        {
            Window<FlowersWnd>.Instance.ShowFollow(isFollow);
        }
    }
}
