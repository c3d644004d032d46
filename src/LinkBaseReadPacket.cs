/// <summary>
/// Concrete reader with code 0 and an empty process, used to parse raw byte arrays.
/// </summary>
class LinkBaseReadPacket : LinkReadAndWritePacket
{
    public  LinkBaseReadPacket(byte[] message) : base(0, message) { }

    public override void process(){}
}
