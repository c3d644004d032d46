/*
 * Handles a head image reply. process reads a short type, a long roleId, an int length and that
 * many image bytes, and logic routes the image by type. Most cases hand roleId and image to one
 * window's method only while that window is open; a few store the image in User or Player instead.
 * After the switch, every reply, whatever its type, also goes to the ladder view manager.
 */
using System;
using UnityEngine;
public class GetOpenHeadSTOC : LinkReadAndWritePacket
{
    private short type;
    private Int64 roleId;
    private int headerArrayLentch;
    private byte[] headerArray;
    public GetOpenHeadSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        type = readShort();
        roleId = readLong();
        headerArrayLentch = readInt();
        // The length has to be read before getByteData, which takes it as the byte count.
        headerArray = getByteData(headerArrayLentch);
        logic();
    }
    private void logic()
    {

        // Values with no case, such as 3 or 5, only reach AddPlayerIcon after the switch.
        switch (type)
        {
            // Type 4 copies the length and image into User when UserinformationWnd or
            // NewFriendsWnd is open, and writes them twice if both are open; no window method is
            // called.
            case 4://别人
                if (Window<UserinformationWnd>.Exist)
                {
                    User.Photofeiendsize = headerArrayLentch;
                    User.Photofriend = headerArray;
                }
                if (Window<NewFriendsWnd>.Exist)
                {
                    User.Photofeiendsize = headerArrayLentch;
                    User.Photofriend = headerArray;
                }
                break;
            // Type 0 overwrites Player.VoiceArrays, the same field GetHeadDataSTOC fills.
            case 0://自己
                Player.VoiceArrays = headerArray;
                break;
            // Type 1 stores into User, then calls Get_Avatar through
            // Window<SeePersonalWnd>.Instance without testing Exist first.
            case 1:
                User.Photofeiendsize = headerArrayLentch;
                User.Photofriend = headerArray;
                Window<SeePersonalWnd>.Instance.Get_Avatar();
                break;
            case 2:
                if (Window<RankingListWnd>.Exist)
                {

                }
                break;
            // Types 6, 7, 20 and 21 each target one window; 21 passes roleId as text.
            case 6:
                if (Window<EmailWnd>.Exist)
                {
                    Window<EmailWnd>.Instance.SetHead(roleId, headerArray);
                }
                break;
            case 7:
                if (Window<UploadPrintXinWnd>.Exist)
                {
                    Window<UploadPrintXinWnd>.Instance.PlayerIDIconInit(roleId, headerArray);
                }
                break;
            // Types 8, 9, 10 and 19 share RankingListWnd.setHead, which also receives the type;
            // roleId is turned into a string, e.g. 1001 becomes "1001".
            case 8:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.setHead(type, roleId + "", headerArray);
                }
                break;
            case 9:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.setHead(type, roleId + "", headerArray);
                }
                break;
            case 10:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.setHead(type, roleId + "", headerArray);
                }
                break;
            // Type 11 updates User and calls head_UploadGame only while UploadGameRunWnd is open;
            // otherwise User is left as it was.
            case 11:
                if (Window<UploadGameRunWnd>.Exist)
                {
                    User.Photofeiendsize = headerArrayLentch;
                    User.Photofriend = headerArray;
                    Window<UploadGameRunWnd>.Instance.head_UploadGame();
                }
                break;
            // Type 12 calls U.addRoleIcon whatever windows are open.
            case 12:
                U.addRoleIcon(roleId,headerArray);
                break;
            // Types 13, 14, 17 and 18 go to the NewFriendsWnd methods GetFell, GetFans, Getfriend
            // and SetHead respectively.
            case 13://粉丝
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.GetFell(roleId, headerArray);
                }
                break;
            case 14://关注
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.GetFans(roleId, headerArray);
                }
                break;
            case 15:
                if (Window<UserinformationWnd>.Exist)
                {
                    Window<UserinformationWnd>.Instance.GetMessTexture(roleId, headerArray);
                }
                break;
            case 16:
                if (Window<SeePersonalWnd>.Exist)
                {
                    Window<SeePersonalWnd>.Instance.GetMessTexture(roleId, headerArray);
                }
                break;
            case 17:
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.Getfriend(roleId, headerArray);
                }
                break;
            case 18:
                if (Window<NewFriendsWnd>.Exist)
                {
                    Window<NewFriendsWnd>.Instance.SetHead(roleId, headerArray);
                }
                break;
            case 19:
                if (Window<RankingListWnd>.Exist)
                {
                    Window<RankingListWnd>.Instance.setHead(type, roleId + "", headerArray);
                }
                break;
            case 20:
                if (Window<UploadHistoryWnd>.Exist)
                {
                    Window<UploadHistoryWnd>.Instance.PlayerIDIconInit(roleId, headerArray);
                }
                break;
            case 21:
                if (Window<UploadRankingWnd>.Exist)
                {
                    Window<UploadRankingWnd>.Instance.setHead(roleId + "", headerArray);
                }
                break;
       }
        Player.getLadderViewManager().AddPlayerIcon(roleId, headerArray);
    }
}
