/*
 * Request under opcode 107; the constructor writes a sex byte followed by a localization byte.
 */
using System.IO;

public class NameSetCTOS : LinkWriteOnlyPacket
{
    private byte sex;

    private  sbyte localizationType;

    public NameSetCTOS(byte sex,sbyte loc) : base(107)
    {
        this.sex = sex;
        localizationType = loc;
        toDo();
    }

    public void toDo()
    {
        try
        {
            writeByte(sex);
            writeByte(localizationType);
        }
        catch (IOException e)
        {

        }

    }
}
