/*
 * Parses a named-image reply: a short type, a long roleId, an int count, then for each image a UTF
 * name, an int length and the bytes. logic publishes only the count and map on User, and refreshes
 * SeePersonalWnd through GetSeeLife if it is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class GetOpenLifeAccordingSTOC : LinkReadAndWritePacket
{
    private short type;
    private Int64 roleId;
    private int photoMapSize;
    private Dictionary<string, byte[]> photoMap = new Dictionary<string, byte[]>();

    public GetOpenLifeAccordingSTOC(int code, byte[] readData) : base(code, readData) { }

    public override void process()
    {
        type = readShort();
        roleId = readLong();
        photoMapSize = readInt();
        for (int i = 0; i < photoMapSize; ++i)
        {
            string imageName = readUTF();
            int imageLen = readInt();
            byte[] imageBytes = getByteData(imageLen);
            // A repeated image name makes Dictionary.Add throw, which ends the parse.
            photoMap.Add(imageName, imageBytes);
        }
        logic();
    }
    private void logic()
    {
        User.PhotoMapSize = photoMapSize;
        User.PhotoMap = photoMap;
        if (Window<SeePersonalWnd>.Exist)
        {
            Window<SeePersonalWnd>.Instance.GetSeeLife();
        }
    }
}
