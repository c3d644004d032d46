using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Copies the asset bundles shipped with the application (streaming assets) into the bundle cache
/// (Player.ASSET_BUNDLE_PATH), leaving bundles already there, then calls back.
/// </summary>
public class BundleExtractor
{
    public const string BUNDLE_EXTENSION = ".assetbundle";

    public void StartLoading(Action callback)
    {
        try
        {
            string source = Application.streamingAssetsPath;
            string target = Player.ASSET_BUNDLE_PATH;
            if (!Directory.Exists(target))
            {
                Directory.CreateDirectory(target);
            }
            if (!string.IsNullOrEmpty(source) && Directory.Exists(source))
            {
                foreach (string file in Directory.GetFiles(source, "*" + BUNDLE_EXTENSION))
                {
                    string copy = Path.Combine(target, Path.GetFileName(file));
                    if (!File.Exists(copy))
                    {
                        File.Copy(file, copy);
                    }
                }
            }
        }
        catch (Exception e)
        {
            Log4NetUitl.unityLogError("bundle copy error " + e.Message);
        }
        if (callback != null)
        {
            callback();
        }
    }
}
