// Stand-in for the Unity engine: Application, the app's folders, links and settings.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>PERSISTENT_DATA_PATH, else "data" under the current directory; read on each use, created when missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string path = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
                if (string.IsNullOrEmpty(path))
                {
                    path = Path.Combine(Directory.GetCurrentDirectory(), "data");
                }
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>No browser here: the address is logged.</summary>
        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
