// Stand-in for the Unity player: builds the scene the game's code expects and runs its frames.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

namespace PlayerHost
{
    /// <summary>
    /// The player's part: paths, the scene objects the code finds by name, the frames, and the
    /// commands a user types (show, click, type, mouse, place).
    /// </summary>
    public static class Scene
    {
        public const float FrameTime = 1f / 30f;

        /// <summary>
        /// Sets the paths, builds the scene ("UI Root/Camera/Anchor" and "MainScript" with
        /// MainScript and an AudioSource) as the game's scene holds it. Log4NetUitl.ip is pointed at logHost.
        /// </summary>
        public static GameObject Load(string dataPath, string persistentDataPath, string logHost)
        {
            EngineHost.Reset();
            EngineHost.Init(dataPath, persistentDataPath, Path.Combine(dataPath, "Resources"));
            Log4NetUitl.ip = logHost;

            GameObject root = new GameObject("UI Root");
            root.AddComponent<UIRoot>();
            GameObject camera = new GameObject("Camera");
            camera.transform.parent = root.transform;
            camera.AddComponent<Camera>();
            // The camera carries the source that the profile windows record and play voices on.
            camera.AddComponent<AudioSource>();
            GameObject anchor = new GameObject("Anchor");
            anchor.transform.parent = camera.transform;

            // The scene's MainScript object carries the music source that AudioSourceManager takes.
            GameObject main = new GameObject("MainScript");
            main.AddComponent<AudioSource>();
            main.AddComponent<MainScript>();
            return main;
        }

        /// <summary>Runs frames for the given seconds of game time; none once the code has quit (Application.Quit).</summary>
        public static void Wait(float seconds, bool realTime = false)
        {
            int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
            for (int i = 0; i < frames && !Application.quitRequested; i++)
            {
                DateTime start = DateTime.UtcNow;
                EngineHost.Frame(FrameTime);
                if (realTime)
                {
                    double left = FrameTime * 1000 - (DateTime.UtcNow - start).TotalMilliseconds;
                    if (left > 0)
                        System.Threading.Thread.Sleep((int)left);
                }
            }
        }

        public static string PathOf(GameObject go)
        {
            string path = go.name;
            for (Transform t = go.transform.parent; t != null; t = t.parent)
                path = t.name + "/" + path;
            return path;
        }

        /// <summary>Every active object, depth first.</summary>
        public static List<GameObject> ActiveObjects()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject root in EngineHost.RootObjects())
                Collect(root.transform, list);
            return list;
        }

        private static void Collect(Transform t, List<GameObject> list)
        {
            if (t == null || !t.gameObject.activeSelf)
                return;
            list.Add(t.gameObject);
            for (int i = 0; i < t.childCount; i++)
                Collect(t.GetChild(i), list);
        }

        /// <summary>The first active object whose name or path ends with path; path#N takes the N-th (from 1).</summary>
        public static GameObject Find(string path)
        {
            int n;
            int hash = path.LastIndexOf('#');
            if (hash > 0 && int.TryParse(path.Substring(hash + 1), out n))
                path = path.Substring(0, hash);
            else
                n = 1;
            foreach (GameObject go in ActiveObjects())
            {
                string full = PathOf(go);
                if ((go.name == path || full == path || full.EndsWith("/" + path)) && --n == 0)
                    return go;
            }
            return null;
        }

        /// <summary>One line per active object: its path and what its widgets hold.</summary>
        public static string Show()
        {
            StringBuilder sb = new StringBuilder();
            foreach (GameObject go in ActiveObjects())
            {
                sb.Append(PathOf(go));
                UILabel label = go.GetComponent<UILabel>();
                if (label != null)
                    sb.Append(" label=\"").Append((label.text ?? "").Replace("\n", "\\n")).Append('"');
                UIInput input = go.GetComponent<UIInput>();
                if (input != null)
                    sb.Append(" input=\"").Append(input.value).Append('"');
                UISprite sprite = go.GetComponent<UISprite>();
                if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
                    sb.Append(" sprite=").Append(sprite.spriteName);
                UIToggle toggle = go.GetComponent<UIToggle>();
                if (toggle != null)
                    sb.Append(" toggle=").Append(toggle.value ? "on" : "off");
                sb.Append('\n');
            }
            return sb.ToString();
        }

        /// <summary>Clicks as NGUI's input does: press, release, click.</summary>
        public static bool Click(string path)
        {
            GameObject go = Find(path);
            if (go == null)
                return false;
            // A switched-off collider takes no touches, as with the toolkit's event camera.
            Collider collider = go.GetComponent<Collider>();
            if (collider != null && !collider.enabled)
                return false;
            go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
            go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
            return true;
        }

        /// <summary>Sets an input's value as a user typing it does (onChange fires).</summary>
        public static bool Type(string path, string text)
        {
            GameObject go = Find(path);
            UIInput input = go == null ? null : go.GetComponent<UIInput>();
            if (input == null)
                return false;
            input.value = text;
            return true;
        }

        /// <summary>Puts a component on an object, as the editor places a script.</summary>
        public static Component Place(string path, string typeName)
        {
            GameObject go = Find(path);
            if (go == null)
                return null;
            Type type = AppDomain.CurrentDomain.GetAssemblies()
                .Select(a => a.GetType(typeName, false))
                .FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
            return type == null ? null : go.AddComponent(type);
        }
    
        /// <summary>
        /// A native plugin's call back into the game (UnitySendMessage): the object named objectName
        /// gets methodName with text, as the photo album does when it hands back a picked file.
        /// </summary>
        public static bool Message(string objectName, string methodName, string text)
        {
            GameObject go = GameObject.Find(objectName);
            if (go == null)
                return false;
            go.SendMessage(methodName, text);
            return true;
        }
    }
}
