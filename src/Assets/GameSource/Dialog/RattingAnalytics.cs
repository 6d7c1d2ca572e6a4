// Sends the player's rating (stars and review, with the player's ids) to analytics, where it is recorded and printed.
using System.Collections.Generic;
using UnityEngine.Analytics;

public class RattingAnalytics
{
    public static RattingAnalytics instance = new RattingAnalytics();

    public void SendRattingAnalytics(string authId, string fbId, string star, string review)
    {
        Analytics.CustomEvent("ratting", new Dictionary<string, object>
        {
            { "auth_id", authId }, { "fb_id", fbId }, { "star", star }, { "review", review }
        });
    }
}
