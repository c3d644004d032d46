/*
 * Builds report request 1349 during construction. It writes a type byte, a long id, a UTF reason,
 * a report-type byte and a long enemy id, in that order; this order is the payload layout.
 */
using System.IO;

public class GetReportCTOS : LinkWriteOnlyPacket
{
    private sbyte type;

    private long id;

    private string reportReason;

    private sbyte reportType;

    private long EnemyId;
    public GetReportCTOS(sbyte types, long ids, string reportReasons, sbyte reportTypes, long EnemyIds)
        : base(1349)
    {
        type = types;
        id = ids;
        reportReason = reportReasons;
        reportType = reportTypes;
        EnemyId = EnemyIds;
        logic();
    }

    private void logic()
    {
        try
        {
            writeByte(type);
            writeLong(id);
            writeUTF(reportReason);
            writeByte(reportType);
            writeLong(EnemyId);
        }
        catch (IOException e)
        {
        }
    }
}
