// Stand-in for the Unity player loop: what the engine does around the scripts.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineHost
    {
        // Input as a host gives it: mouse position in screen pixels and the held button (-1 none, 0, 1).
        public static Vector3 MousePosition;
        public static int MouseButton = -1;

        // The button state of the previous frame (for GetMouseButtonDown/Up).
        internal static int PreviousMouseButton = -1;
        private static float s_FixedTimeLeft;

        internal static string ResourcesPath = Environment.CurrentDirectory;

        // Sets the paths and the Resources root, reads the project's tags (dataPath/ProjectSettings/TagManager.asset),
        // restarts Time and (re)loads PlayerPrefs.
        public static void Init(string dataPath, string persistentDataPath, string resourcesPath)
        {
            dataPath = Path.GetFullPath(dataPath);
            persistentDataPath = Path.GetFullPath(persistentDataPath);
            Directory.CreateDirectory(persistentDataPath);
            Application.SetPaths(dataPath, persistentDataPath);
            ResourcesPath = Path.GetFullPath(resourcesPath);
            Tags.Load(Path.Combine(dataPath, "ProjectSettings", "TagManager.asset"));
            Resources.ClearCache();
            Time.Restart();
            s_FixedTimeLeft = 0f;
            PlayerPrefs.Load();
        }

        // Runs one frame: Start, FixedUpdate, Update, Invoke timers, coroutines, LateUpdate, OnPostRender, end-of-frame coroutines, due Destroys.
        public static void Frame(float deltaTime)
        {
            Scene.FrameIndex++;
            Time.Advance(deltaTime);
            Guard(Scene.RunStarts);
            // FixedUpdate runs once for each fixed step (Time.fixedDeltaTime) of game time the frame covers.
            s_FixedTimeLeft += Time.deltaTime;
            Time.InFixedStep = true;
            for (; s_FixedTimeLeft >= Time.fixedDeltaTime; s_FixedTimeLeft -= Time.fixedDeltaTime)
            {
                Guard(() => Scene.RunUpdate("FixedUpdate"));
            }
            Time.InFixedStep = false;
            Guard(() => Scene.RunUpdate("Update"));
            Guard(Invokes.Run);
            Guard(() => Coroutines.Run(false));
            Guard(() => Scene.RunUpdate("LateUpdate"));
            Guard(Scene.RunPostRender);
            Guard(() => Coroutines.Run(true));
            Guard(Scene.RunDestroys);
            PreviousMouseButton = MouseButton;
        }

        private static void Guard(Action step)
        {
            try
            {
                step();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        // Destroys every scene object at once, stops coroutines and invokes, and forgets a quit, so a new scene can be built.
        public static void Reset()
        {
            Scene.Reset();
            Application.quitRequested = false;
        }

        public static void Quit()
        {
            Guard(() => Scene.SendToAll("OnApplicationQuit", null, false));
        }

        public static void Pause(bool paused)
        {
            Guard(() => Scene.SendToAll("OnApplicationPause", paused, true));
        }

        // The root objects of the scene, in creation order.
        public static List<GameObject> RootObjects()
        {
            return Scene.Roots();
        }
    }
}
