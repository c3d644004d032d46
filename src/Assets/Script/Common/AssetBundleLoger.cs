/*
 * Loads asset bundles from a folder that depends on the platform, and queues image downloads on a
 * shared helper object. Load builds a file path from ApplicationPersistentAssets and GetPathGap.
 * It opens each bundle once per path, caches it in a static dictionary, and loads from it the
 * asset named by that same path. UwwwLoad and IDwwwLoad both make sure the target folder exists
 * and create the shared helper object on first use. They then append a URL or an id to the lists
 * on its CWWWTest component, which does the work from there.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

namespace Assets.Script.Common
{
    public class AssetBundleLoger
    {
        /// <summary>
        /// Segment placed after the base folder on devices; in the Windows editor GetPathGap
        /// returns "/" instead.
        /// </summary>
        private const string StreamingAssetPath = "/StreamingAssets/";
        

        public static GameObject Uwwwloadobj;
        public List<string> UwwwAssetBundle = new List<string>();

        public AssetBundleLoger()
        {

        }

        /// <summary>
        /// Example: on Android, Load("ui") opens persistentDataPath +
        /// "/StreamingAssets/ui.assetbundle", while in the Windows editor it opens
        /// streamingAssetsPath + "/ui.assetbundle".
        /// </summary>
        public static string GetPathGap()
        {
            var streamingAssetPath = StreamingAssetPath;
            if (Application.platform == RuntimePlatform.WindowsEditor)
                streamingAssetPath = "/";
            return streamingAssetPath;
        }

        //Unity 4.3.4 以上API
        static AssetBundle LoadAssetBundle(string path)
        {
            return AssetBundle.LoadFromFile(path);
        }

        private static string _ApplicationStreamingAssets = Application.streamingAssetsPath; 
        public static string ApplicationDataPath = Application.dataPath;
        /// <summary>
        /// Persistent data folder on Android and iOS, streaming assets folder elsewhere. Static
        /// initializers run in textual order, so _ApplicationStreamingAssets is already set when
        /// this line reads it.
        /// </summary>
        public static string ApplicationPersistentAssets = (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) ? Application.persistentDataPath : _ApplicationStreamingAssets;
        
       
        public static UnityEngine.Object Load(string path, Type loadType)
        {
            try
            {
                AssetBundle assetBundle = null;
                UnityEngine.Object obj = null;
                Stopwatch StopwatchLoad = new Stopwatch();
                StopwatchLoad.Start();
                // The bundle file is opened only on the first request for a path; later calls
                // reuse the cached bundle instead of opening the file again.
                if (!AssetBundleArray.ContainsKey(path))
                {
                    //这里注意 AssetBundle.LoadFromFile 只支持Unity 4.3及以上
                    AssetBundle assetItem = LoadAssetBundle(ApplicationPersistentAssets + GetPathGap() + path + ".assetbundle");
                    AssetBundleArray.Add(path, assetItem);
                    assetBundle = assetItem;
                }
                else
                {
                    assetBundle = AssetBundleArray[path];
                }
                // The asset name inside the bundle is the same string as the cache key. If
                // LoadFromFile returned null, the cached value is null, this call throws, and the
                // catch passes the exception on unchanged.
                obj = assetBundle.LoadAsset(path, loadType);
                StopwatchLoad.Stop();
                Log4NetUitl.unityLog("耗时" + StopwatchLoad.ElapsedMilliseconds);
                return obj;
            }
            catch (Exception)
            {
                throw;
            }
        }

        //这使用WWW加载
        public static bool UwwwLoad(string url)
        {

            try
            {
                // The key taken from the URL names the local .png. If that file already exists,
                // nothing is queued and true is returned.
                string Key = U.GetFileName(url, false);
                string path = ApplicationPersistentAssets + GetPathGap();
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                if (System.IO.File.Exists(path + Key + ".png"))
                {
                    return true;
                }
                // The helper is created on demand and shared through this static field. Unity's
                // null comparison is also true for a destroyed object, so a helper that destroyed
                // itself is replaced on the next call.
                if (Uwwwloadobj == null)
                {
                    Uwwwloadobj = U.LoadGameObject();
                }
                CWWWTest obj = Uwwwloadobj.GetComponent<CWWWTest>();
                obj.ArrUrl.Add(url);
            }
            catch (System.Exception e)
            {
                // The error is shown to the user and then rethrown. IDwwwLoad, by contrast, shows
                // the message, swallows the exception and still returns true.
                Window<MessageBoxWnd>.Instance.Show(e.Message);
                throw;
            }
            return true;

        }

        /// <summary>
        /// Queues an image id for the packet-based download in CWWWTest. Unlike UwwwLoad, it does
        /// not check for an existing local file first.
        /// </summary>
        public static bool IDwwwLoad(int id)
        {

            try
            {
                string path = ApplicationPersistentAssets + GetPathGap();
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                if (Uwwwloadobj == null)
                {
                    Uwwwloadobj = U.LoadGameObject();
                }
                CWWWTest obj = Uwwwloadobj.GetComponent<CWWWTest>();
                obj.ArrUrlid.Add(id);
            }
            catch (System.Exception e)
            {
                Window<MessageBoxWnd>.Instance.Show(e.Message);
            }
            return true;

        }

        /// <summary>
        /// Opened bundles, keyed by the path passed to Load. Nothing here ever removes an entry.
        /// </summary>
        static Dictionary<string, AssetBundle> AssetBundleArray = new Dictionary<string, AssetBundle>();
        static Dictionary<string, object> _ObjectMemory = new Dictionary<string, object>();
    }
}
