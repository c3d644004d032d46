// Stand-in for the Unity engine (UnityEngine): Application (paths, platform, quit) as a desktop player on Linux.
using System;
using System.Collections;

namespace UnityEngine
{
    public enum RuntimePlatform
    {
        OSXEditor = 0,
        OSXPlayer = 1,
        WindowsPlayer = 2,
        OSXWebPlayer = 3,
        OSXDashboardPlayer = 4,
        WindowsWebPlayer = 5,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxPlayer = 13,
        LinuxEditor = 16,
        WebGLPlayer = 17,
        WSAPlayerX86 = 18,
        WSAPlayerX64 = 19,
        WSAPlayerARM = 20
    }

    public enum NetworkReachability
    {
        NotReachable = 0,
        ReachableViaCarrierDataNetwork = 1,
        ReachableViaLocalAreaNetwork = 2
    }

    public enum UserAuthorization
    {
        WebCam = 1,
        Microphone = 2
    }

    public enum SystemLanguage
    {
        Chinese = 6,
        English = 10,
        Unknown = 43,
        ChineseSimplified = 40,
        ChineseTraditional = 41
    }

    public class AsyncOperation : YieldInstruction
    {
        internal bool m_IsDone = true;
        internal float m_Progress = 1f;

        public bool isDone
        {
            get { return m_IsDone; }
        }

        public float progress
        {
            get { return m_Progress; }
        }

        public int priority { get; set; }

        public bool allowSceneActivation { get; set; } = true;
    }

    public static class Application
    {
        private static string s_DataPath = Environment.CurrentDirectory;
        private static string s_PersistentDataPath = Environment.CurrentDirectory;
        private static string s_StreamingAssetsPath = System.IO.Path.Combine(Environment.CurrentDirectory, "StreamingAssets");

        /// <summary>
        /// Fixed to LinuxPlayer in this stub; Unity reports the platform the player actually runs
        /// on.
        /// </summary>
        public static RuntimePlatform platform
        {
            get { return RuntimePlatform.LinuxPlayer; }
        }

        public static string dataPath
        {
            get { return s_DataPath; }
        }

        public static string persistentDataPath
        {
            get { return s_PersistentDataPath; }
        }

        public static string streamingAssetsPath
        {
            get { return s_StreamingAssetsPath; }
        }

        /// <summary>
        /// Gives the persistent data folder in this stub, whereas Unity keeps a separate cache
        /// folder.
        /// </summary>
        public static string temporaryCachePath
        {
            get { return s_PersistentDataPath; }
        }

        internal static void SetPaths(string dataPath, string persistentDataPath)
        {
            s_DataPath = dataPath;
            s_PersistentDataPath = persistentDataPath;
            s_StreamingAssetsPath = dataPath + "/StreamingAssets";
        }

        public static bool isPlaying
        {
            get { return true; }
        }

        public static bool isEditor
        {
            get { return false; }
        }

        public static bool isMobilePlatform
        {
            get { return false; }
        }

        public static bool isFocused
        {
            get { return true; }
        }

        public static bool runInBackground { get; set; }

        public static int targetFrameRate { get; set; } = -1;

        public static string version
        {
            get { return "1.0"; }
        }

        public static string unityVersion
        {
            get { return "4.7.2"; }
        }

        public static string productName
        {
            get { return "Game"; }
        }

        public static string companyName
        {
            get { return "Game"; }
        }

        public static string identifier
        {
            get { return "com.game.client"; }
        }

        public static string bundleIdentifier
        {
            get { return identifier; }
        }

        public static SystemLanguage systemLanguage
        {
            get { return SystemLanguage.ChineseSimplified; }
        }

        public static NetworkReachability internetReachability
        {
            get { return NetworkReachability.ReachableViaLocalAreaNetwork; }
        }

        // Set by Quit(); the host program ends its loop when it sees it.
        public static bool quitRequested { get; internal set; }

        public static void Quit()
        {
            quitRequested = true;
            Debug.Log("Application.Quit");
        }

        /// <summary>
        /// Only logs the address, where Unity opens it in the browser.
        /// </summary>
        public static void OpenURL(string url)
        {
            Debug.Log("Application.OpenURL " + url);
        }

        public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
        {
            return new AsyncOperation();
        }

        /// <summary>
        /// Always false in this stub, even after RequestUserAuthorization, whose operation is
        /// already done when returned.
        /// </summary>
        public static bool HasUserAuthorization(UserAuthorization mode)
        {
            return false;
        }

        /// <summary>
        /// Only logs the name and loads no scene, unlike Unity.
        /// </summary>
        public static void LoadLevel(string name)
        {
            Debug.Log("Application.LoadLevel " + name);
        }

        public static void LoadLevel(int index)
        {
            Debug.Log("Application.LoadLevel " + index);
        }
    }
}
