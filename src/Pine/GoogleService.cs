// Google Play Games services (global namespace, as its callers use it). A plain stand-in of the service: the host's local
// user (UnityEngine.Engine.LocalUserId, null = none) is the player who signs in; scores and achievements reported
// while signed in are recorded and printed.
using System;
using System.Collections.Generic;
using UnityEngine;

public class GoogleService
{
    public static GoogleService _this = new GoogleService();

    // "leaderboardId=score" and "achievementId=percent", one per report.
    public readonly List<string> _reports = new List<string>();

    bool _isAuthenticated;

    public bool IsAuthenticated()
    {
        return _isAuthenticated;
    }

    public void SignInManual(Action<bool> onComplete)
    {
        _isAuthenticated = Engine.LocalUserId != null;
        Debug.Log("[GoogleService] sign in " + (_isAuthenticated ? Engine.LocalUserId : "failed: no user"));
        // The service answers later, as a real sign-in does: at the next frame.
        Action answer = null;
        answer = () => { Engine.OnFrame -= answer; onComplete?.Invoke(_isAuthenticated); };
        Engine.OnFrame += answer;
    }

    public void SignOut()
    {
        _isAuthenticated = false;
    }

    public void ReportScore(long score, string leaderboardId)
    {
        if (!_isAuthenticated) return;
        _reports.Add(leaderboardId + "=" + score);
        Debug.Log("[GoogleService] score " + score + " to " + leaderboardId);
    }

    // onComplete(complete, achievementId, index, percent): index is the caller's row of the achievement.
    public void ReportAchivement(string achievementId, int index, float percent, Action<bool, string, int, float> onComplete)
    {
        if (_isAuthenticated)
        {
            _reports.Add(achievementId + "=" + percent);
            Debug.Log("[GoogleService] achievement " + achievementId + " at " + percent + "%");
        }
        onComplete?.Invoke(_isAuthenticated, achievementId, index, percent);
    }
}
