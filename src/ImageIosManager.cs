/*
 * Decodes a base64 image string and writes it as a PNG file, named by the current millisecond
 * timestamp, in the app's persistent data folder.
 */
using UnityEngine;

public class ImageIosManager{

    public ImageIosManager()
    {}

    /// <summary>
    /// base64String转byte[]
    /// </summary>
    /// <param name="base64">字符串</param>
    /// <returns></returns>
    private static byte[] Base64StringToByte(string base64)
    {
        byte[] result = null;
        // Null or empty input returns null; malformed base64 is logged and also returns null.
        if (base64 == null || base64.Length < 1)
        {
            return result;
        }

        try
        {
            result = System.Convert.FromBase64String(base64);
        }
        catch (System.Exception e)
        {
            Log4NetUitl.unityLogError("IOSAlbumCamera====" + e.Message);
        }
        return result;
    }

    /// <summary>
    /// IOS把图片储存到本地
    /// </summary>
    /// <param name="imageBase64"></param>
    /// <returns></returns>
    public static string saveImageDisk(string imageBase64)
    {
        byte[] imageBytes = Base64StringToByte(imageBase64);//把头像转换为byte

        if (imageBytes == null)
        {
            return null;
        }

        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append(Application.persistentDataPath);
        sb.Append("/");
        long timeLong = TimeUtil.GetTimeStamp();
        sb.Append(timeLong);
        sb.Append(".png");

        // Player.FilePath receives the full path, while only the file name is returned, such as
        // "123.png" for stamp 123.
        System.IO.File.WriteAllBytes(Player.FilePath = sb.ToString(), imageBytes);
        return timeLong + ".png";
    }

}
