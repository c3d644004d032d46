/*
 * Serializable data holder that pairs a roleid with a cover byte array and a list of point byte
 * arrays. The constructor and setters keep the caller's array and list references instead of
 * copying them.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class uploadSeralizer {
    private int roleid;
    private byte[] cover;
    private List<byte[]> points;
    public uploadSeralizer(int roleid,byte[] cover,List<byte[]> points)
    {
        this.roleid = roleid;
        this.cover = cover;
        this.points = points;
    }
    public int Roleid
    {
        set { this.roleid = value; }
        get { return this.roleid; }
    }
    public byte[] Cover
    {
        set { this.cover = value; }
        get { return this.cover; }
    }
    public List<byte[]> Points
    {
        set { this.points = value; }
        get { return this.points; }
    }
}
