/*
 * Reads a single error byte into errorCode; logic has an empty body, so nothing else happens.
 */
using UnityEngine;

public class GeneralErrorSTOC : LinkReadAndWritePacket
{
    private sbyte errorCode;

    public GeneralErrorSTOC(int code, byte[] readData) : base(code, readData)
    {
    }

    public override void process()
    {
        errorCode = readByte();
        logic();
    }

    public void logic()
    {
        
    }
}
