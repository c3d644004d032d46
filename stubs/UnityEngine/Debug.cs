// Stand-in for the Unity engine (UnityEngine): Debug, writing each message as one line on standard output.
using System;

namespace UnityEngine
{
    public enum LogType
    {
        Error = 0,
        Assert = 1,
        Warning = 2,
        Log = 3,
        Exception = 4
    }

    public static class Debug
    {
        private static readonly object s_Lock = new object();

        public static bool isDebugBuild
        {
            // This stub always returns true, unlike Unity, where it is false in a non-development
            // player build.
            get { return true; }
        }

        internal static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            text = text.Replace("\r\n", "\n").Replace('\r', '\n').TrimEnd('\n').Replace("\n", " | ");
            lock (s_Lock)
            {
                try
                {
                    Console.Out.WriteLine(prefix + text);
                    Console.Out.Flush();
                }
                catch (System.IO.IOException)
                {
                    // The output is closed (the reader went away): the program goes on without it.
                }
            }
        }

        public static void Log(object message)
        {
            Write("", message);
        }

        public static void Log(object message, Object context)
        {
            Write("", message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Write("", string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            Write("Warning: ", message);
        }

        public static void LogWarning(object message, Object context)
        {
            Write("Warning: ", message);
        }

        public static void LogWarningFormat(string format, params object[] args)
        {
            Write("Warning: ", string.Format(format, args));
        }

        public static void LogError(object message)
        {
            Write("Error: ", message);
        }

        public static void LogError(object message, Object context)
        {
            Write("Error: ", message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            Write("Error: ", string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            Write("Exception: ", exception);
        }

        public static void LogException(Exception exception, Object context)
        {
            Write("Exception: ", exception);
        }

        public static void Assert(bool condition)
        {
            if (!condition)
            {
                Write("Assert: ", "Assertion failed");
            }
        }

        public static void Assert(bool condition, object message)
        {
            if (!condition)
            {
                Write("Assert: ", message);
            }
        }

        /// <summary>
        /// These DrawLine and DrawRay overloads and Break have empty bodies here. Unity draws the
        /// lines in the Scene view and pauses the Editor.
        /// </summary>
        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void Break()
        {
        }
    }
}
