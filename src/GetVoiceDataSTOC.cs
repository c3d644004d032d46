/*
 * Reads the voice bytes with getByteData and stores them in Player.Voice_audio, with no window
 * refresh.
 */
using UnityEngine;
public class GetVoiceDataSTOC : LinkReadAndWritePacket
{
    private byte[] voiceArray;
    public GetVoiceDataSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        voiceArray = getByteData();
        logic();
    }
    private void logic()
    {
        
        Player.Voice_audio = voiceArray;
    }

}
