// Stand-in for Unity Analytics (UnityEngine.Analytics.Analytics), written from the game's calls: each custom event is recorded and printed.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        // "name" or "name {key=value, ...}", one per event.
        public static readonly List<string> Events = new List<string>();

        public static void CustomEvent(string customEventName) => CustomEvent(customEventName, null);

        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            string line = customEventName + (eventData == null ? "" : " {" + string.Join(", ", eventData.Select(p => p.Key + "=" + p.Value)) + "}");
            Events.Add(line);
            Debug.Log("[Analytics] " + line);
        }
    }
}
