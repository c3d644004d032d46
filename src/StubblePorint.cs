/*
 * Holds a settable pair of float coordinates; its string helper formats two separate integer
 * arguments rather than the stored floats.
 */
using UnityEngine;

public class StubblePorint
{
    public StubblePorint(float xporint, float yporint)
    {
        xPorint = xporint;
        yPorint = yporint;
    }

    private float xPorint;

    public float Xpoint
    {
        get { return xPorint;}
        set { xPorint = value;}
    }

    private float yPorint;

    public float YPorint
    {
        get { return yPorint; }
        set { yPorint = value; }
    }

    /// <summary>
    /// Joins the two integers with a vertical bar without reading xPorint or yPorint, so (3, 7)
    /// returns "3|7".
    /// </summary>
    public string gety_yPoint(int xporint, int yporint)
    {
        string x =xporint.ToString();
        string y = yporint.ToString();
        string vec = x + "|" + y;
        return vec;

    }
}
