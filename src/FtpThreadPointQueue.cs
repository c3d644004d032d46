/// <summary>
/// 上传或者下载茬点
/// </summary>
public class FtpThreadPointQueue : IThreadQueue
{
    //上传FTPInfo
    private int style;
    private string picNames;
    private string uri;
    /** 茬点ID*/
    private long picName;
    private PointBean pointBean;

    private AtlasBean atlasBean;
    private long atlasIds;
    private sbyte uploadNums;
    private string atlasName;
    private bool isUpload;
    private string url;
    private string atlasID;

    /// <summary>
    /// Download result: picNames is the file name under directory uri, picName is the numeric id it
    /// is stored under, and the upload fields stay at their defaults.
    /// </summary>
    public FtpThreadPointQueue(int style,string picNames,long picName,string uri,PointBean pointBean)
    {
        this.style = style;
        this.picNames = picNames;
        this.uri = uri;
        this.picName = picName;
        this.pointBean = pointBean;
    }

    /// <summary>
    /// Upload result: isUpload carries the outcome of FtpThreadPointRun.uploadPointFtp, and
    /// uploadNums carries the point count, already cast to sbyte.
    /// </summary>
    public FtpThreadPointQueue(int style,bool isUpload,long atlasIds,sbyte uploadNums,string atlasName)
    {
        this.style = style;
        this.isUpload = isUpload;
        this.atlasIds = atlasIds;
        this.uploadNums = uploadNums;
        this.atlasName = atlasName;
    }
    public void execute()
    {
        switch (style)
        {
            // Style 1 either tells the server about the finished upload or, on failure, shows a
            // message and closes the loading window opened by addSelfPointPacket.
            case 1:
                if (isUpload)
                {
                    UploadAtlasCTOS uploadAtlasCTOS = new UploadAtlasCTOS(atlasIds, uploadNums, atlasName);
                    LinkWriteOnlyPacket.writePacket(Player.Ip, uploadAtlasCTOS.getWriteData());
                }
                else
                {
                    Window<MessageBoxWnd>.Instance.Show("上传失败", MessageBoxWnd.Style.OK);
                    if (Window<LoadingWnd>.Exist)
                    {
                        Window<LoadingWnd>.Instance.Close(true);
                    }
                }
                break;
            case 2:
                byte[] pic = U.ReadPNG(uri + "/" + picNames);
                // A missing or empty file is dropped silently, so that id never reaches the view.
                if (pic == null || pic.Length < 1)
                {
                    return;
                }
                // LoadImage resizes the texture to the PNG's own dimensions, so 400x600 is only a
                // starting size.
                UnityEngine.Texture2D texture = new UnityEngine.Texture2D(400, 600, UnityEngine.TextureFormat.RGB24, false);
                texture.LoadImage(pic);
                Player.getPlayerSelfPointManager().getViewManager().addpointTextureDic(picName, pointBean, texture);
                break;

        }
    }
}
