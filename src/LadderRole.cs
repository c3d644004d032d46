/*
 * Holds a ladder entry's ID and name together with two lists: points built from x and y floats,
 * and props built from an item ID and a remaining time. Each add method wraps its arguments in the
 * element type and appends it, returning true, or false if construction or appending throws. The
 * list properties hand out and replace the lists themselves, so callers share them with this
 * object.
 */
using System;
using System.Collections.Generic;

public class LadderRole
{
    private long ladderID;
    private string ladderName;
    private List<StubblePorint> ladderDisId_list = new List<StubblePorint>();
    private List<LadderHighProp> ladderProp_list = new List<LadderHighProp>();

    public LadderRole(long ladderID, string ladderName)
    {
        this.ladderID = ladderID;
        this.ladderName = ladderName;
    }

    public List<StubblePorint> LadderDisId_list
    {
        get
        {
            return ladderDisId_list;
        }
        // Assigning replaces the list that addDisPorint appends to; after assigning null, adds
        // throw inside the try and return false.
        set {
            this.ladderDisId_list = value;
        }
    }

    public List<LadderHighProp> LadderProp_list
    {
        get
        {
            return ladderProp_list;
        }
        set {
            this.ladderProp_list = value;
        }
    }



    public long LadderID
    {
        get
        {
            return ladderID;
        }
        set {
            this.ladderID = value;
        }
    }

    public String LadderName
    {
        get
        {
            return ladderName;
        }
        set {
            this.ladderName = value;
        }
    }


    public bool addDisPorint(float xPorint,float yPorint)
    {
        try
        {
            StubblePorint stubblePorint = new StubblePorint(xPorint, yPorint);
            ladderDisId_list.Add(stubblePorint);
            return true;
        }
        catch (Exception e) {
            return false;
        }
    }


    public bool addProp(Int32 itemId, Int32 surplusTime)
    {
        try
        {
            LadderHighProp ladderProp = new LadderHighProp(itemId, surplusTime);
            ladderProp_list.Add(ladderProp);
            return true;
        }
        catch (Exception e) {
            return false;
        }
    }


}
