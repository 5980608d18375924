// Stand-in for Firebase Analytics: each event is logged and kept in a list.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    /// <summary>
    /// Analytics: LogEvent prints the event and adds its name to Events.
    /// </summary>
    public static class FirebaseAnalytics
    {
        public static readonly List<string> Events = new List<string>();

        public static void LogEvent(string name)
        {
            Events.Add(name);
            Debug.Log("Analytics: event " + name);
        }
    }
}
