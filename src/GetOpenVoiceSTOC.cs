/*
 * Parses a voice reply made of a short type, a long roleId, an int size and that many bytes, then
 * routes the bytes by type.
 */
using System;
using UnityEngine;
public class GetOpenVoiceSTOC : LinkReadAndWritePacket
{
    private short type;
    private Int64 roleId;
    private int voiceRedisSize;
    private byte[] voiceRedis;
    public GetOpenVoiceSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        type = readShort();
        roleId = readLong();
        voiceRedisSize = readInt();
        voiceRedis = getByteData(voiceRedisSize);
        logic();
    }
    private void logic()
    {
        // Type 1 stores the size and bytes in User only while SeePersonalWnd is open. Types 2 and
        // 3 pass roleId, type and bytes to setVoice on LadderWnd or UploadGameRunWnd when that
        // window is open. Any other type is read and dropped.
        switch (type)
        {
            case 1:
                if (Window<SeePersonalWnd>.Exist)
                {
                    User.VoiceRedisSize = voiceRedisSize;
                    User.VoiceRedis = voiceRedis;
                }
                break;
            case 2:
                if (Window<LadderWnd>.Exist)
                {
                    Window<LadderWnd>.Instance.setVoice(roleId, type, voiceRedis);
                }
                break;
            case 3:
                if (Window<UploadGameRunWnd>.Exist)
                {
                    Window<UploadGameRunWnd>.Instance.setVoice(roleId, type, voiceRedis);
                }
                break;
        }
    }
}
