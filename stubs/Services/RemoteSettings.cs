// Stand-in for Unity Remote Settings (UnityEngine.RemoteSettings), written from the game's calls: no server, so every key answers the caller's default.
namespace UnityEngine
{
    public static class RemoteSettings
    {
        public static bool GetBool(string key, bool defaultValue = false) => defaultValue;

        public static int GetInt(string key, int defaultValue = 0) => defaultValue;

        public static float GetFloat(string key, float defaultValue = 0f) => defaultValue;

        public static string GetString(string key, string defaultValue = "") => defaultValue;
    }
}
