/*
 * Reads a bundle file into memory. On Android, iPhone and Windows players it looks under
 * Application.persistentDataPath. Everywhere else it looks under the project's dataPath plus
 * "/assetBundles/". The ".bytes" suffix is always appended. Preferences only carries a static
 * flag.
 */
using System.IO;
using UnityEngine;

public class Preferences
{
    public static bool isOnlyName = true;
}
public class ResourceCommon
{
    public static string assetFilePath = "/assetBundles";
    public static string assetBundleFilePath = Application.dataPath + "/assetBundles/";
    public static string assetBundleFileSuffix = ".bytes";
    public ResourceCommon()
    {
    }

    public static byte[] getAssetBundleFileBytes(string path, ref int size)
    {
        string abPath;
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer ||
            Application.platform == RuntimePlatform.WindowsPlayer)
        {
            // For example, the path "ui/main" on Android becomes persistentDataPath +
            // "/ui/main.bytes".
            abPath = string.Format(
                    "{0}/{1}", Application.persistentDataPath, path + assetBundleFileSuffix);

        }
        else
        {
            abPath = assetBundleFilePath + path + assetBundleFileSuffix;
        }
        // A missing file returns null and leaves the caller's size untouched, so callers must
        // check for null before using size.
        if (File.Exists(abPath))
        {
            try
            {
                FileStream abFileKeys = File.Open(abPath, FileMode.Open, FileAccess.Read);
                byte[] abFileBytes = new byte[abFileKeys.Length];
                abFileKeys.Read(abFileBytes, 0, (int)(abFileKeys.Length));
                size = (int)(abFileKeys.Length);
                abFileKeys.Close();
                return abFileBytes;
            }
            catch (System.Exception e)
            {
                // The message is logged, and the bare throw then rethrows the original exception
                // with its stack intact.
                Log4NetUitl.unityLogError(e.Message);

                throw;
            }
        }
        return null;
    }
}
