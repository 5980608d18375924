// Stand-in for the cloud save service: an uploaded save is written to a file in the CLOUD_STORAGE folder.
using System;
using System.IO;
using UnityEngine;

namespace CloudSave
{
    /// <summary>
    /// The cloud save: Upload writes the text to save.json in the folder CLOUD_STORAGE names
    /// (default: "cloud" under the current directory).
    /// </summary>
    public static class CloudStorage
    {
        public static string FilePath
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("CLOUD_STORAGE");
                if (string.IsNullOrEmpty(folder))
                {
                    folder = Path.Combine(Directory.GetCurrentDirectory(), "cloud");
                }
                return Path.Combine(folder, "save.json");
            }
        }

        public static void Upload(string text)
        {
            string path = FilePath;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            File.WriteAllText(path, text);
            Debug.Log("Cloud save: uploaded to " + path);
        }
    }
}
