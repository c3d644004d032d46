/*
 * Parses a list of named images: an sbyte count, then for each image a UTF name, an int length and
 * that many bytes. logic stores the count and map on Player and asks an open UserinformationWnd to
 * show the image for Player.Lifeid.
 */
using System.Collections.Generic;
using UnityEngine;
public class GetLifeAccordingSTOC : LinkReadAndWritePacket
{
    private sbyte imageNum;
    private Dictionary<string, byte[]> lifesMap = new Dictionary<string, byte[]>();

    public GetLifeAccordingSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        imageNum = readByte();
        for (int i = 0; i < imageNum; ++i)
        {
            string imageName = readUTF();
            int imageLen = readInt();
            byte[] imageBytes = getByteData(imageLen);
            // Dictionary.Add throws on a repeated name, so duplicate names in one reply stop the
            // parse.
            lifesMap.Add(imageName, imageBytes);
        }
        logic();
    }
    private void logic()
    {
        Log4NetUitl.unityLog(imageNum+"数量");
        Player.ImageNum = imageNum;
        Player.LifesMap = lifesMap;
        if (Window<UserinformationWnd>.Exist)
        {
            Window<UserinformationWnd>.Instance.GetLifeImage(Player.Lifeid);
        }
    }
}
