// Stand-in for Unity's UnityEngine.Application, Screen (+Resolution) and Cursor: the project's
// Assets folder as dataPath, temporary folders for the writable paths, Quit / CancelQuit (handled
// at the end of the frame by Runtime.Quit), and stored screen and cursor settings.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        internal static bool quitRequested, quitCancelled, quitting;
        private static string m_DataPath;

        public static int targetFrameRate { get; set; } = -1;

        // The Assets folder of the checkout: the folder the UNITY_DATA_PATH setting names, else the
        // nearest folder, walking up from the program's folder and then from the current one, that
        // has Assets/StreamingAssets.
        public static string dataPath
        {
            get
            {
                if (m_DataPath == null)
                    m_DataPath = Environment.GetEnvironmentVariable("UNITY_DATA_PATH") ?? FindAssets(AppDomain.CurrentDomain.BaseDirectory) ?? FindAssets(Directory.GetCurrentDirectory()) ?? Path.Combine(Directory.GetCurrentDirectory(), "Assets");
                return m_DataPath;
            }
        }

        public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
        public static string temporaryCachePath { get { return TempFolder("cache"); } }

        private static string FindAssets(string dir)
        {
            for (DirectoryInfo d = new DirectoryInfo(dir); d != null; d = d.Parent)
                if (Directory.Exists(Path.Combine(d.FullName, "Assets", "StreamingAssets")))
                    return Path.Combine(d.FullName, "Assets");
            return null;
        }

        private static string TempFolder(string name)
        {
            string path = Path.Combine(Path.GetTempPath(), "unity-standin", name);
            Directory.CreateDirectory(path);
            return path;
        }

        public static void Quit()
        {
            if (!quitting)
                quitRequested = true;
        }

        public static void CancelQuit() { quitCancelled = true; }
    }

    public struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 1920;
        public static int height { get; private set; } = 1080;
        public static bool fullScreen { get; set; }
        public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
            fullScreen = fullscreen;
        }
    }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
    }
}
