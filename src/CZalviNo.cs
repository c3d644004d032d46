/*
 * Builds a manifest of asset bundles when the component starts. It walks every file under the
 * StreamingAssets folder and keeps those with the .assetbundle extension. Each one is hashed with
 * MD5File, and one "relative/path,md5" line per bundle is written to version.txt in the same
 * folder. version.txt is a .txt file, so it never lists itself.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public class CZalviNo : MonoBehaviour {

    public static readonly string VERSION_FILE = "version.txt";

    public static readonly string LOCAL_RES_URL = Application.dataPath + "/StreamingAssets/";

    public static readonly string SERVER_RES_URL = "file:///D:/" ;

    public static readonly string LOCAL_RES_PATH = Application.dataPath + "/StreamingAssets/";


    void Start()
    {
        // The search is recursive. LOCAL_RES_PATH holds the same value as LOCAL_RES_URL; only
        // LOCAL_RES_URL is used here.
        string[] files = Directory.GetFiles(LOCAL_RES_URL, "*", SearchOption.AllDirectories);

        StringBuilder sb = new StringBuilder();
        for (int i = 0, len = files.Length; i < len; i++)
        {
            string path = files[i];

            string suffix = Path.GetExtension(path);

            if (suffix == ".assetbundle")
            {

                // Strips the folder prefix and turns backslashes into slashes. For example,
                // ".../StreamingAssets/ui\main.assetbundle" becomes "ui/main.assetbundle".
                string assetbundlesPath = path.Replace(LOCAL_RES_URL, string.Empty).Replace("\\", "/");
                string md5 = MD5File(path);

                sb.Append(assetbundlesPath).Append(",").Append(md5).Append("\n");
            }
        }


        // FileMode.Create truncates any earlier version.txt before the new list is written.
        FileStream fs = new FileStream(LOCAL_RES_URL + "version.txt", FileMode.Create);
        byte[] data = System.Text.Encoding.UTF8.GetBytes(sb.ToString());
        fs.Write(data, 0, data.Length);
        fs.Flush();
        fs.Close();
    }

    /// <summary>
    /// md5 file
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public static string MD5File(string file)
    {

        try
        {

            FileStream fs = new FileStream(file, FileMode.Open);

            MD5 md5 = new MD5CryptoServiceProvider();

            byte[] retVal = md5.ComputeHash(fs);

            fs.Close();



            StringBuilder sb = new StringBuilder();

            for (int i = 0; i < retVal.Length; i++)
            {

                // Each byte becomes two lowercase hex digits, so the 16-byte hash yields a
                // 32-character string; for example, 0x0A gives "0a".
                sb.Append(retVal[i].ToString("x2"));

            }

            return sb.ToString();

        }

        catch (Exception ex)
        {

            // Any open or read failure reaches the caller as a plain Exception whose text includes
            // the original message.
            throw new Exception("md5file() fail, error:" + ex.Message);

        }

    }
}
