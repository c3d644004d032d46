/*
 * Defines Upload rows keyed by id and UploadManager, which serves them under the table name
 * Upload. Besides picture, name, time, reward and praise, each row holds disnum and ten fixed
 * disid/disxy pairs.
 */
using ProtoBuf;
[ProtoContract(ImplicitFields = ImplicitFields.AllFields)]
public class Upload : ITableItem
{
    public int id;
    public string picture;
    public string name;
     
    public int time;
    public string reward;
    public string praise;
    
    public int disnum;
    /// <summary>
    /// Each pair is its own field, so code must address disid1 through disid10 and disxy1 through
    /// disxy10 by name rather than by index.
    /// </summary>
    public int disid1;
    public string disxy1;
    public int disid2;
    public string disxy2;
    public int disid3;
    public string disxy3;
    public int disid4;
    public string disxy4;
    public int disid5;
    public string disxy5;
    public int disid6;
    public string disxy6;
    public int disid7;
    public string disxy7;
    public int disid8;
    public string disxy8;
    public int disid9;
    public string disxy9;
    public int disid10;
    public string disxy10;

    


    public int Key()
    {
        return id;
    }
}

public class UploadManager : TableManager<Upload, UploadManager>
{
    public UploadManager()
        : base()
    { 
    }

    public override string TableName()
    {
        return "Upload";
    }

}
