/*
 * Reads one login result byte and stores it in the login window's getServerError when the byte is
 * one of the listed codes.
 */
using UnityEngine;

public class LoginsSTOC : LinkReadAndWritePacket
{
    private sbyte error;


    public LoginsSTOC(int code, byte[] readData) : base(code, readData)
    {

    }

    public override void process()
    {
        // The byte is signed, so negative codes such as -2 are read as negative values.
        error = readByte();
        logic();

    }

    public void logic()
    {
        // Only -2, -1, 0, 2, 3, 4 and 5 are copied; any other value, such as 1, leaves
        // getServerError as it was.
        if (error == -2)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;
        }
        if (error == -1)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }
        if (error == 0)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }
        if (error == 2)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }
        if (error == 3)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }
        if (error == 4)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }
        if (error == 5)
        {
            Window<GameLoginWnd>.Instance.getServerError = error;

        }



    }



}
