/// <summary>
/// Carries a contestant id and an integral point count. toRead reads the long id before the int
/// count, and that order must match the packet.
/// </summary>
public class ChangeAtlas_Struct
{
    long contestantId;

    public long ContestantId
    {
        get
        {
            return contestantId;
        }

        set
        {
            contestantId = value;
        }
    }

    public int IntegralPointNum
    {
        get
        {
            return integralPointNum;
        }

        set
        {
            integralPointNum = value;
        }
    }

    int integralPointNum;
    public void toRead(LinkReadAndWritePacket r)
    {
        contestantId = r.readLong();
        integralPointNum = r.readInt();
    }
}
