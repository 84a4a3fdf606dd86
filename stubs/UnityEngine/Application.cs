// Stand-in for Unity's Application, Time, Screen, SleepTimeout, SystemInfo, Input, Debug, Camera and SerializeField.
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static string lastOpenedURL;

        public static string persistentDataPath
        {
            get { return Directory.CreateDirectory(Path.Combine(AppContext.BaseDirectory, "PersistentData")).FullName; }
        }

        public static void OpenURL(string url)
        {
            lastOpenedURL = url;
            Console.WriteLine("OpenURL " + url);
        }
    }

    public static class Time
    {
        public static float deltaTime { get { return (float)Engine.DeltaTime; } }
        public static float realtimeSinceStartup { get { return (float)Engine.s_time; } }
    }

    public static class Screen
    {
        public static int width { get { return 1080; } }
        public static int height { get { return 1920; } }
        public static int sleepTimeout;
    }

    public static class SleepTimeout
    {
        public const int NeverSleep = -1;
    }

    public static class SystemInfo
    {
        public static readonly string deviceUniqueIdentifier =
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName))).ToLowerInvariant();
    }

    public static class Input
    {
        public static bool multiTouchEnabled = true;
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }

        public static void LogError(object message) { Console.WriteLine(message); }
    }

    public sealed class Camera : Behaviour
    {
        public Rect rect { get; set; } = new Rect(0, 0, 1, 1);

        public static Camera main
        {
            get
            {
                foreach (GameObject go in Engine.s_objects)
                    if (!go.m_destroyed && go.activeInHierarchy)
                        foreach (Component c in go.m_components)
                            if (c is Camera camera && camera.m_enabled) return camera;
                return null;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
