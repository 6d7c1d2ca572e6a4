// Pine framework: Game Center leaderboards. A plain stand-in of the service: each score reported is recorded and printed.
using System.Collections.Generic;
using UnityEngine;

namespace Pine.Unity
{
    public class IOSGameCenter
    {
        public static IOSGameCenter _this = new IOSGameCenter();

        // "leaderboardId=score", one per report.
        public readonly List<string> _reports = new List<string>();

        public void ReportScore(long score, string leaderboardId)
        {
            _reports.Add(leaderboardId + "=" + score);
            Debug.Log("[GameCenter] score " + score + " to " + leaderboardId);
        }
    }
}
