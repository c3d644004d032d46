/*
 * Reads the PNG at Player.FilePath as raw bytes or as a texture, round-trips a sample
 * uploadSeralizer through a BinaryFormatter file when the component starts, and wraps
 * FtpWebRequest for uploading, downloading, listing, renaming and directory changes. Every FTP
 * member builds its request through GetRequest, so each operation gets a fresh request with
 * KeepAlive off. UploadFile and DownloadFile both transfer under a GUID name first and move the
 * data to its final name only after the transfer completes.
 */
using UnityEngine;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using System;
using System.Collections.Generic;
using System.Net.Cache;
using System.Net;

public class UploadImg : AbsBehaviour<UploadImg>
{

  
    private List<uploadSeralizer> upload;
    /// <summary>
    /// Filled in Start with ten copies of the image bytes and passed to the uploadSeralizer as its
    /// list argument.
    /// </summary>
    private List<byte[]> bytes;
    //上传图片

    public Texture2D getUploadImg()
    {
        // LoadImage replaces the 400x600 RGB24 starting size and format with those of the decoded
        // PNG, so these numbers do not limit the result.
        Texture2D texture = new Texture2D(400, 600, TextureFormat.RGB24, false);
        byte[] data = U.ReadPNG(Player.FilePath);
        texture.LoadImage(data);
        texture.name = getRandom().ToString();
        return texture;
    }

    private int getRandom()
        {
            System.Random ran = new System.Random();
           // Next excludes its upper bound, so the texture names run from 1000 to 999999.
           int  RandKey = ran.Next(1000, 1000000);
           return RandKey;
        }

    /// <summary>
    /// Returns the file bytes undecoded; Start calls it once per list entry and once more for the
    /// single array, reading the file each time.
    /// </summary>
    public byte[] getUploadByte()
    {
        Texture2D texture = new Texture2D(400, 600, TextureFormat.RGB24, false);
        byte[] data = U.ReadPNG(Player.FilePath);
        return data;
    }

    // Use this for initialization
    void Start()
    {
        upload = new List<uploadSeralizer>();
        bytes = new List<byte[]>();
        uploadSeralizer seralizer = null;
        for (int i = 0; i < 10; i++)
        {
            bytes.Add(getUploadByte());
        }

        // One uploadSeralizer built from 10001, one extra copy of the image and the ten-entry
        // list; it is the only object written to the file.
        seralizer = new uploadSeralizer(10001, getUploadByte(), bytes);

        //序列化的指定路径
        string filePath = Application.dataPath + "/StreamingAssets/seralizer.txt";
        // The path depends on the platform: persistentDataPath on iOS and Android,
        // dataPath/StreamingAssets elsewhere.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            filePath = Application.persistentDataPath + "/seralizer.txt";//for iOS
        }
        else if (Application.platform == RuntimePlatform.Android)
        {//for Android
            filePath = Application.persistentDataPath + "/seralizer.txt";
        }
        else
            filePath = Application.dataPath + "/StreamingAssets/seralizer.txt";//for mac
        string persitentPath = Application.persistentDataPath + "/seralizer.txt";



        Log4NetUitl.unityLog("hah" + filePath);
        // FileMode.Create truncates an existing seralizer.txt, so the file holds only this run's
        // object.
        FileStream fs = new FileStream(filePath, FileMode.Create);
        BinaryFormatter bf = new BinaryFormatter();
        bf.Serialize(fs, seralizer);
        fs.Close();


        FileStream fileStream = new FileStream(filePath, FileMode.Open);
        // The binder applies only to this read and fails it with SerializationException for any
        // type SeralizerBinder does not accept.
        bf.Binder = new SeralizerBinder();
        uploadSeralizer newSerali = (uploadSeralizer)bf.Deserialize(fileStream);
        fileStream.Close();
        Log4NetUitl.unityLog(""+newSerali.Roleid+"d"+newSerali.Cover.Length+"s"+newSerali.Points.Count);

        Log4NetUitl.unityLog("函数被执行");
    }

    /// <summary>
    /// Accepts a type only if it resolves and comes from uploadSeralizer's assembly, is primitive,
    /// or is exactly string, byte[], byte[][] or List&lt;byte[]&gt;; every other name, including
    /// one that cannot be loaded, throws SerializationException.
    /// </summary>
    private sealed class SeralizerBinder : SerializationBinder
    {
        public override Type BindToType(string assemblyName, string typeName)
        {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type != null && (type.Assembly == typeof(uploadSeralizer).Assembly || type.IsPrimitive || type == typeof(string)
                || type == typeof(byte[]) || type == typeof(byte[][]) || type == typeof(List<byte[]>)))
            {
                return type;
            }
            throw new SerializationException("Unexpected type: " + typeName);
        }
    }


    /// <summary>
    /// Sends the file as targetDir/&lt;new GUID&gt;, then asks the server to rename it to
    /// fileinfo.Name; when the rename throws, the GUID file is deleted and the exception rethrown.
    /// A targetDir that trims to empty returns at once with no request made.
    /// </summary>
    public static void UploadFile(FileInfo fileinfo, string targetDir, string hostname, string username, string password)
    {
        if (targetDir.Trim() == string.Empty)
        {
            return;
            
        }

        string uri = "FTP://" + hostname + "/" + targetDir + "/" + System.Guid.NewGuid().ToString();
        FtpWebRequest reqFTP = GetRequest(uri, username, password);
        reqFTP.Method = WebRequestMethods.Ftp.UploadFile;
        reqFTP.UseBinary = true;
        reqFTP.UsePassive = true;
        reqFTP.ContentLength = fileinfo.Length;
        // The loop stops after the first read shorter than 2048 bytes, so a 5000-byte file goes
        // out as 2048, 2048 and 904 bytes.
        int buffLength = 2048;
        byte[] buff = new byte[buffLength];
        int contentLen;
        using (FileStream fs = fileinfo.OpenRead())
        {
            // Errors while sending leave the method, so the rename below does not run.
            try
            {
                using (Stream strm = reqFTP.GetRequestStream())
                {
                    do
                    {
                        contentLen = fs.Read(buff, 0, buffLength);
                        strm.Write(buff, 0, contentLen);
                    } while (contentLen >= buffLength);
                    strm.Close();
                }
            }
            finally
            {
                fs.Close();
            }
        }

        reqFTP = null;

        // An FtpWebRequest serves one operation, so the rename needs a new request aimed at the
        // same GUID uri.
        reqFTP = GetRequest(uri, username, password);
        reqFTP.Method = WebRequestMethods.Ftp.Rename;
        reqFTP.RenameTo = fileinfo.Name;
        try
        {
            
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();

        }
        catch (Exception ex)
        {
            // If this cleanup delete also throws, its exception propagates in place of the rename
            // error.
            reqFTP = GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            throw ex;
        }
        reqFTP = null;
    }

    /// <summary>
    /// Downloads to a GUID-named temp file in localDir, replaces FtpFile in localDir with it, then
    /// deletes the remote file.
    /// </summary>
    public static void DownloadFile(string localDir, string FtpDir, string FtpFile, string hostname, string username, string password)
    {
        string uri = "FTP://" + hostname + "/" + FtpDir + "/" + FtpFile;



        string tempfile = System.Guid.NewGuid().ToString();
        string targetSavePath = Path.Combine(localDir, tempfile);

        FtpWebRequest reqFTP = GetRequest(uri, username, password);
        reqFTP.Method = WebRequestMethods.Ftp.DownloadFile;
        reqFTP.UseBinary = true;
        reqFTP.UsePassive = false;

        using (FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse())
        {
            using (Stream ftpStream = response.GetResponseStream())
            {
                // CreateNew throws if the temp name already exists, so nothing local is
                // overwritten before the download is complete.
                using (FileStream outputStream = new FileStream(targetSavePath, FileMode.CreateNew))
                {

                    try
                    {
                        byte[] buffer = new byte[2048];
                        int readCount = 0;
                        do
                        {
                            readCount = ftpStream.Read(buffer, 0, buffer.Length);
                            outputStream.Write(buffer, 0, readCount);
                        } while (readCount != 0);
                        ftpStream.Close();
                        outputStream.Flush();
                        outputStream.Close();
                    }
                    catch (Exception)
                    {
                        // The temp file is closed before deletion so its handle is released; the
                        // exception is then rethrown and the local FtpFile is left as it was.
                        outputStream.Close();
                        File.Delete(targetSavePath);
                        throw;
                    }
                }
                ftpStream.Close();
            }
            response.Close();
        }

        try
        {
            // File.Move will not overwrite an existing destination, so the old local copy is
            // deleted first; File.Delete does not throw when that file is absent, as on a first
            // download.
            File.Delete(Path.Combine(localDir, FtpFile));
            File.Move(targetSavePath, Path.Combine(localDir, FtpFile));
            reqFTP = null;
            // The remote copy is removed only after the local move succeeded; if that delete
            // throws, the catch's File.Delete finds the temp path already moved away and the new
            // local file stays.
            reqFTP = GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.DeleteFile;
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
        }
        catch (Exception ex)
        {
            File.Delete(targetSavePath);
            throw ex;
        }
        reqFTP = null;
    }
    /// <summary>
    /// Lists targetDir/SearchPattern and returns one entry per line of the server's reply; an empty
    /// reply yields an empty list, and any exception yields null.
    /// </summary>
    public static List<string> ListDirectory(string targetDir, string hostname, string username, string password, string SearchPattern)
    {
        List<string> filenames = new List<string>();

        try
        {
            string uri = "FTP://" + hostname + "/" + targetDir + "/" + SearchPattern;
            FtpWebRequest reqFTP = GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
            reqFTP.UsePassive = true;
            reqFTP.UseBinary = true;

            string reslut = GetStringResponse(reqFTP);
            // Line ends are normalized before splitting: "a\r\nb\r\n" becomes "a\rb" after the
            // replace and trim, which splits into a and b.
            reslut = reslut.Replace("\r\n", "\r").TrimEnd('\r');
            reslut = reslut.Replace("\n", "\r");
            if (reslut != string.Empty)
            {
                filenames.AddRange((reslut.Split('\r')));
            }
            return filenames;
        }
        catch (Exception)
        {
        }

        return null;



    }
    /// <summary>
    /// Sends the request and returns the whole response body as text decoded with Encoding.Default.
    /// </summary>
    private static string GetStringResponse(FtpWebRequest ftp)
    {
        string result = string.Empty;
        using (FtpWebResponse response = (FtpWebResponse)ftp.GetResponse())
        {
            long size = response.ContentLength;
            using (Stream datastream = response.GetResponseStream())
            {
                using (StreamReader sr = new StreamReader(datastream, System.Text.Encoding.Default))
                {
                    result = sr.ReadToEnd();
                    sr.Close();
                }
                datastream.Close();
            }
            response.Close();
        }
        return result;

    }
    /// <summary>
    /// Creates dirName on the host; failures are logged through Log4NetUitl and not rethrown, as in
    /// delDir and Rename.
    /// </summary>
    public void MakeDir(string dirName, string ftpHostIP, string username, string password)
    {
        try
        {
            //创建文件夹  

            string uri = "ftp://" + ftpHostIP + "/" + dirName;
            FtpWebRequest reqFTP = UploadImg.GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.MakeDirectory;

            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            response.Close();
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLog(ex.Message);
        }
    }


    public void delDir(string dirName, string ftpHostIP, string username, string password)
    {
        try
        {
            string uri = "ftp://" + ftpHostIP + "/" + dirName;
            var reqFTP = UploadImg.GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.RemoveDirectory;
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            response.Close();
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLog(ex.Message);
        }
    }

    public void Rename(string currentFilename, string newFilename, string ftpServerIP, string username, string password)
    {
        try
        {
            FileInfo fileInf = new FileInfo(currentFilename);
            string uri = "ftp://" + ftpServerIP + "/" + fileInf.Name;
            FtpWebRequest reqFTP = UploadImg.GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.Rename;
            reqFTP.RenameTo = newFilename;
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            response.Close();
        }
        catch (Exception ex)
        {
            Log4NetUitl.unityLog(ex.Message);
        }
    }


    private static FtpWebRequest GetRequest(string URI, string username, string password)
    {
        //根据服务器信息FtpWebRequest创建类的对象
        FtpWebRequest result = (FtpWebRequest)WebRequest.Create(URI);
        //提供身份验证信息
        result.Credentials = new NetworkCredential(username, password);
        //设置请求完成之后是否保持到FTP服务器的控制连接，默认值为true
        result.KeepAlive = false;
        return result;
    }

    /// <summary>
    /// Returns false for any exception from listing dirName, so a login or network failure reads
    /// the same as a missing file.
    /// </summary>
    private bool ftpIsExistsFile(string dirName, string ftpHostIP, string username, string password)
    {
        bool result = true;
        try
        {
            //判断文件是否存在  

            string uri = "ftp://" + ftpHostIP + "/" + dirName;
            FtpWebRequest reqFTP = GetRequest(uri, username, password);
            reqFTP.Method = WebRequestMethods.Ftp.ListDirectory;
            FtpWebResponse response = (FtpWebResponse)reqFTP.GetResponse();
            response.Close();
        }
        catch (Exception)
        {
            result = false;
        }
        return result;
    }
}
