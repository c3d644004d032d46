/*
 * Builds a delete request for named images: an sbyte type, an sbyte imageNum, then each name in
 * lifeList as UTF.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
public class delLifeAccordingCTOS : LinkWriteOnlyPacket
{
    private sbyte type;
    private sbyte imageNum;
    private List<string> lifeList=new List<string>();

    public delLifeAccordingCTOS(sbyte type, sbyte imageNum, List<string> lifeList) : base(137)
    {
        this.type = type;
        this.imageNum = imageNum;
        this.lifeList = lifeList;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
            // imageNum is written as passed, not from lifeList.Count: a value of 2 with three
            // names writes 2 and then three strings.
            writeByte(imageNum);
            foreach (string imageName in lifeList)
                writeUTF(imageName);
        }
        catch (Exception e)
        {
            throw;
        }
    }
}
