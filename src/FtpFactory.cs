/*
 * Moves single files between the local disk and an FTP server and makes remote folders. Every
 * remote address is built by DirUri from the root, the optional dir and an optional folder, and
 * every request is set up by Request with the stored credentials, binary passive mode, no
 * keep-alive and the timeout. Downloads are written to a per-thread part file that replaces the
 * target only after the whole copy. Failures are logged and turned into false or into no new file,
 * never thrown to the caller.
 */
using System;
using System.IO;
using System.Net;

/// <summary>
/// FTP client for the picture server: remote files live in url/dir/file/ (e.g.
/// ftp://host:port/UploadPoint/500/501.png).
/// </summary>
public class FtpFactory
{
    /// <summary>
    /// In milliseconds, as FtpWebRequest.Timeout takes it: 30 s per request.
    /// </summary>
    private const int TIMEOUT = 30000;

    private readonly string mUrl;
    private readonly string mDir;
    private readonly string mFile;
    private readonly string mUser;
    private readonly string mPwd;

    /// <param name="url">server root, e.g. ftp://host:port/</param>
    /// <param name="dir">folder under the root</param>
    /// <param name="file">folder under dir that uploads go to</param>
    public FtpFactory(string url, string dir, string file, string user, string pwd)
    {
        // A trailing slash lets DirUri append parts as path segments; a null url becomes an empty
        // root.
        mUrl = url == null ? string.Empty : (url.EndsWith("/") ? url : url + "/");
        mDir = dir;
        mFile = file;
        mUser = user;
        mPwd = pwd;
    }

    private string DirUri(string folder)
    {
        string uri = mUrl;
        if (!string.IsNullOrEmpty(mDir))
        {
            uri += mDir + "/";
        }
        if (!string.IsNullOrEmpty(folder))
        {
            uri += folder + "/";
        }
        return uri;
    }

    private FtpWebRequest Request(string uri, string method)
    {
        FtpWebRequest request = (FtpWebRequest)WebRequest.Create(uri);
        request.Credentials = new NetworkCredential(mUser, mPwd);
        request.Method = method;
        request.UseBinary = true;
        request.UsePassive = true;
        // Each request closes its connection after its response.
        request.KeepAlive = false;
        request.Timeout = TIMEOUT;
        return request;
    }

    /// <summary>
    /// Downloads remoteDir/name to localDir + name. A failed download leaves no file behind.
    /// </summary>
    public void GetSingleFiles(string localDir, string name, string remoteDir)
    {
        // Plain concatenation, so localDir must end in a separator.
        string localFile = localDir + name;
        // One part file per thread: the same picture may be fetched by several threads at once.
        string partFile = localFile + "." + System.Threading.Thread.CurrentThread.ManagedThreadId + ".part";
        try
        {
            string folder = Path.GetDirectoryName(localFile);
            if (!string.IsNullOrEmpty(folder) && !Directory.Exists(folder))
            {
                Directory.CreateDirectory(folder);
            }
            FtpWebRequest request = Request(DirUri(remoteDir) + name, WebRequestMethods.Ftp.DownloadFile);
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            using (Stream input = response.GetResponseStream())
            using (FileStream output = new FileStream(partFile, FileMode.Create, FileAccess.Write))
            {
                input.CopyTo(output);
            }
            // File.Move throws when the target exists, so an older copy is removed first.
            if (File.Exists(localFile))
            {
                File.Delete(localFile);
            }
            File.Move(partFile, localFile);
        }
        catch (Exception e)
        {
            // Any exception, including from making the local folder, lands here; only this
            // thread's part file is removed.
            if (File.Exists(partFile))
            {
                File.Delete(partFile);
            }
            Log4NetUitl.unityLog("ftp download failed: " + name + " " + e.Message);
        }
    }

    /// <summary>
    /// Uploads localFile as file/name; false when it fails.
    /// </summary>
    public bool PutSingleFiles(string localFile, string name)
    {
        try
        {
            // Uploads always go to the folder given as file at construction.
            FtpWebRequest request = Request(DirUri(mFile) + name, WebRequestMethods.Ftp.UploadFile);
            using (FileStream input = new FileStream(localFile, FileMode.Open, FileAccess.Read))
            {
                // The length is set before the request stream is opened.
                request.ContentLength = input.Length;
                using (Stream output = request.GetRequestStream())
                {
                    input.CopyTo(output);
                }
            }
            // The upload counts as done only when the server's response arrives; a failing FTP
            // status makes GetResponse throw into the catch.
            using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog("ftp upload failed: " + localFile + " " + e.Message);
            return false;
        }
    }

    /// <summary>
    /// Makes the folder dirName under dir (and dir itself when missing); true when it exists
    /// afterwards.
    /// </summary>
    public bool MakeDir(string dirName)
    {
        // The result of making dir is not checked; the Exists and Make below decide the return
        // value.
        if (!string.IsNullOrEmpty(mDir) && !Exists(DirUri(null)))
        {
            Make(DirUri(null));
        }
        string uri = DirUri(dirName);
        if (Exists(uri))
        {
            return true;
        }
        return Make(uri);
    }

    private bool Exists(string uri)
    {
        try
        {
            // Existence is probed by listing the folder, so a missing folder, a refusal or a
            // timeout all read as false.
            using (FtpWebResponse response = (FtpWebResponse)Request(uri, WebRequestMethods.Ftp.ListDirectory).GetResponse())
            {
                return true;
            }
        }
        catch (Exception)
        {
            return false;
        }
    }

    private bool Make(string uri)
    {
        try
        {
            using (FtpWebResponse response = (FtpWebResponse)Request(uri, WebRequestMethods.Ftp.MakeDirectory).GetResponse())
            {
                return true;
            }
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLog("ftp mkdir failed: " + uri + " " + e.Message);
            return false;
        }
    }
}
