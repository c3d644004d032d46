/*
 * Holds a chat line and reads the name, the text and a long time, in that order.
 */
using System;

public class Chat_Struct
{
  String name;
  String chat;
  long time;

    public Chat_Struct() { }
    public void toRead(LinkReadAndWritePacket r) 
    {
        name = r.readUTF();
        chat = r.readUTF();
        time = r.readLong();
    } 
}
