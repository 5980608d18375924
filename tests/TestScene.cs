using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Starts the game's scene for a test: a save folder of its own, a fresh engine, the scene loaded
/// and its first frame run (the Start()s).
/// </summary>
public static class TestScene
{
    /// <summary>
    /// Starts with the given save folder, or a fresh temporary one; returns the folder.
    /// </summary>
    public static string Start(string dataDir = null)
    {
        if (dataDir == null)
        {
            dataDir = Directory.CreateTempSubdirectory("game-test-").FullName;
        }
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", dataDir);
        Environment.SetEnvironmentVariable("CLOUD_STORAGE", Path.Combine(dataDir, "cloud"));
        AdNetwork.Ads.IsRewardedVideoLoaded = true;
        Engine.Reset();
        Scene.Load();
        Engine.Step(0.02f);
        return dataDir;
    }
}
