// Stand-in for Firebase Analytics (Firebase.Analytics.FirebaseAnalytics), written from the game's calls: each event is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        // "name parameter=value", one per event logged.
        public static readonly List<string> Events = new List<string>();

        public static void LogEvent(string name, string parameterName, string parameterValue) => Record(name + " " + parameterName + "=" + parameterValue);

        public static void LogEvent(string name, string parameterName, long parameterValue) => Record(name + " " + parameterName + "=" + parameterValue);

        static void Record(string line)
        {
            Events.Add(line);
            Debug.Log("[Firebase Analytics] " + line);
        }
    }
}
