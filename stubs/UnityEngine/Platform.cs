// Stand-in for the Unity engine (UnityEngine): the Android bridge (absent), asset bundles and system information.
using System;
using System.IO;

namespace UnityEngine
{
    // Not on Android: the Java side is absent, so lookups give nothing and calls do nothing.
    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return default(T);
        }

        public T Get<T>(string fieldName)
        {
            return default(T);
        }

        public void Set<T>(string fieldName, T val)
        {
        }

        public T GetStatic<T>(string fieldName)
        {
            return default(T);
        }

        public void SetStatic<T>(string fieldName, T val)
        {
        }

        public void Dispose()
        {
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }

    public class AndroidJavaProxy
    {
        public AndroidJavaProxy(string javaInterface)
        {
        }
    }

    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    public class AssetBundleRequest : AsyncOperation
    {
        public Object asset { get; internal set; }
    }

    public class AssetBundleCreateRequest : AsyncOperation
    {
        public AssetBundle assetBundle { get; internal set; }
    }

    // An asset bundle file is kept as bytes; it holds no assets the stand-in can read.
    public sealed class AssetBundle : Object
    {
        public Object mainAsset
        {
            get { return null; }
        }

        public static AssetBundle LoadFromFile(string path)
        {
            // This stub checks only whether the file exists and returns an empty bundle named
            // after any existing file, while Unity also reads the file and returns null when it is
            // not a valid asset bundle.
            if (path == null || !File.Exists(path))
            {
                Debug.LogError("Unable to open archive file: " + path);
                return null;
            }
            AssetBundle b = new AssetBundle();
            b.name = Path.GetFileName(path);
            return b;
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            // Any non-null array gives an empty bundle in this stub; Unity parses the bytes and
            // returns null when they are not a valid asset bundle.
            return binary == null ? null : new AssetBundle();
        }

        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            return LoadFromMemory(binary);
        }

        public static AssetBundleCreateRequest CreateFromMemory(byte[] binary)
        {
            AssetBundleCreateRequest r = new AssetBundleCreateRequest();
            // The bundle is set before the request is returned in this stub, while Unity loads it
            // asynchronously.
            r.assetBundle = LoadFromMemory(binary);
            return r;
        }

        public static AssetBundle CreateFromFile(string path)
        {
            return LoadFromFile(path);
        }

        public Object LoadAsset(string name)
        {
            // Every load in this stub gives null, even for a name Unity would find in the bundle,
            // because no assets are held.
            return null;
        }

        public Object LoadAsset(string name, Type type)
        {
            return null;
        }

        public T LoadAsset<T>(string name) where T : Object
        {
            return null;
        }

        public Object Load(string name)
        {
            return null;
        }

        public Object Load(string name, Type type)
        {
            return null;
        }

        public AssetBundleRequest LoadAssetAsync(string name, Type type)
        {
            return new AssetBundleRequest();
        }

        public Object[] LoadAllAssets()
        {
            return new Object[0];
        }

        public bool Contains(string name)
        {
            return false;
        }

        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Destroyed = true;
        }
    }

    public enum DeviceType
    {
        Unknown = 0,
        Handheld = 1,
        Console = 2,
        Desktop = 3
    }

    public enum OperatingSystemFamily
    {
        Other = 0,
        MacOSX = 1,
        Windows = 2,
        Linux = 3
    }

    public sealed class SystemInfo
    {
        private static string s_Id;

        public static string deviceUniqueIdentifier
        {
            get
            {
                if (s_Id == null)
                {
                    // In this stub the identifier is an MD5 hash of the machine and user names, so
                    // it changes when either changes; Unity derives it from the device rather than
                    // from the user name.
                    string seed = Environment.MachineName + "|" + Environment.UserName;
                    byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(System.Text.Encoding.UTF8.GetBytes(seed));
                    s_Id = BitConverter.ToString(hash).Replace("-", "").ToLowerInvariant();
                }
                return s_Id;
            }
        }

        public static string deviceModel
        {
            get { return "PC"; }
        }

        public static string deviceName
        {
            get { return Environment.MachineName; }
        }

        public static DeviceType deviceType
        {
            get { return DeviceType.Desktop; }
        }

        public static string operatingSystem
        {
            get { return Environment.OSVersion.ToString(); }
        }

        public static OperatingSystemFamily operatingSystemFamily
        {
            // This stub always returns Linux, whatever the host is, while Unity reports the actual
            // operating system family.
            get { return OperatingSystemFamily.Linux; }
        }

        public static int systemMemorySize
        {
            // This stub returns a fixed 4096, while Unity reports the device's real memory in
            // megabytes.
            get { return 4096; }
        }

        public static int processorCount
        {
            get { return Environment.ProcessorCount; }
        }

        public static string processorType
        {
            get { return "CPU"; }
        }

        public static int graphicsMemorySize
        {
            get { return 0; }
        }

        public static string graphicsDeviceName
        {
            get { return "None"; }
        }

        public static int maxTextureSize
        {
            get { return 4096; }
        }

        public static bool supportsGyroscope
        {
            get { return false; }
        }

        public static bool supportsVibration
        {
            get { return false; }
        }
    }

    public static class Handheld
    {
        public static void Vibrate()
        {
        }
    }
}
