/// <summary>
/// Base packet holding the opcode given to the constructor or to setOpcode; subclasses implement
/// destroy.
/// </summary>
public abstract class Packet
{
    protected int opcode = -1;

    public Packet(int opcode)
    {
        this.opcode = opcode;
    }

    public void setOpcode(int opcode)
    {
        this.opcode = opcode;
    }

    public int getOpcode()
    {
        return opcode;
    }

    public abstract void destroy();
}
