/*
 * Sends Unity Analytics custom events for purchases, revives, quests, scores, shop visits,
 * character play and segment progress. Every method is a static wrapper making one
 * Analytics.CustomEvent call, with a static string field as the event name and, for most, a
 * dictionary of parameters keyed by labels ending in a colon and space. The first group of names
 * covers general events; the second, whose names start with Android_, covers a parallel set that
 * folds some parameters into single readable strings. No state is kept between calls and no
 * instance is needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;

public class UnityAnalyticsPineHelper : MonoBehaviour
{
    #region analytic_id
    /// <summary>
    /// Event names are public, non-readonly statics read at call time, so assigning a new value
    /// anywhere changes the name sent by every later call of the matching method.
    /// </summary>
    public static string ANALYTICS_USER_BUY_CHARACTER_ID = "User_Buy_Character";
    public static string ANALYTICS_USER_RATE_ID = "User_Rating";
    public static string ANALYTICS_USER_REVIVE_WITH_GOLD_ID = "User_Revive_With_Gold";
    public static string ANALYTICS_USER_REVIVE_WITH_ADS_ID = "User_Revive_With_Ads";
    public static string ANALYTICS_USER_BUY_TREASURE_CHEST_ID = "User_Buy_Treasure_Chest";
    public static string ANALYTICS_USER_COMPLETE_DAILY_QUEST_ID = "User_Complete_Daily_Quest";
    public static string ANALYTICS_USER_DAILY_QUEST_GROUP_ID = "User_Quest_Group";
    public static string ANALYTICS_USER_OPEN_SHOP_ID = "User_Open_Shop";
    public static string ANALYTICS_USER_BUY_SOMETHING_ID = "User_Buy_Something";
    public static string ANALYTICS_USER_SKIP_QUEST_ID = "User_Skip_Quest";
    public static string ANALYTICS_USER_BEST_SCORE_ID = "User_Best_Score";
    public static string ANALYTICS_USER_BEST_DISTANCE_ID = "User_Best_Distance";
    public static string ANALYTICS_USER_COMPLETE_ACHIEVEMENT_QUEST_ID = "User_Complete_Achievement_Quest";
    public static string ANALYTICS_USER_COMPLETE_GROUP_QUEST = "User_Complete_Group_Quest";
    public static string ANALYTICS_USER_DIE_AT_ROAD = "User_Die_At_Road";
    public static string ANALYTICS_USER_PLAYING_CHARACTER = "User_Playing_Character";
    public static string ANALYTICS_USER_COMPLETE_DAILY_QUEST_NEW_ID = "User_Complete_Daily_Quest_New";
    public static string ANALYTICS_USER_OPEN_BONUS_BOX = "User_Open_Bonus_Box";
    public static string ANALYTICS_USER_COMPLETE_DAILY_QUEST_10_DAY = "User_Complete_Daily_Quest_10_Day";
    public static string ANALYTICS_USER_OPEN_BOX_BONUS = "User_Open_Box_Bonus";
    #endregion

    #region analytic_segment
    /// <summary>
    /// A second set of names, several parallel to ones above (skip quest, playing character, die at
    /// road), used by the ANALYTIC_ANDROID_ methods below.
    /// </summary>
    public static string ANDROID_USER_SKIP_QUEST = "Android_User_Skip_Quest";
    public static string ANDROID_USER_PLAYING_CHARACTER = "Android_User_Playing_Character";
    public static string ANDROID_USER_DIE_AT_ROAD = "Android_User_Die_At_Road";
    public static string ANDROID_USER_DIE_AT_SEGMENT_01 = "Android_User_Die_At_Segment_01";
    public static string ANDROID_USER_TOTAL_PLAY = "Android_User_Total_Play";
    public static string ANDROID_USER_COMPLETE_QUEST = "Android_User_Complete_Quest";
    public static string ANDROID_USER_PASS_SEGMENT_01 = "Android_User_Pass_Segment_01";
    public static string ANDROID_USER_PASS_SEGMENT_02 = "Android_User_Pass_Segment_02";
    #endregion

    #region implement
    //User_Buy_Character
    public static void AnalyticUserBuyCharacter(object characterID)
    {
        // The key string, colon and trailing space included, is the parameter name passed to
        // CustomEvent, so editing it gives a different parameter name.
        Analytics.CustomEvent(ANALYTICS_USER_BUY_CHARACTER_ID, new Dictionary<string, object>
        {
            {"CharacterID: ", characterID}
        });
    }

    //User_Rate
    public static void AnalyticUserRate()
    {
        // Sent with the event name only; revive with ads, daily quest completion, total play and
        // the segment events follow the same pattern.
        Analytics.CustomEvent(ANALYTICS_USER_RATE_ID);
    }

    //User_Revive_With_Gold
    public static void AnalyticUserReviveWithGold(object gold)
    {
        // gold goes into the dictionary as given, with no conversion or check.
        Analytics.CustomEvent(ANALYTICS_USER_REVIVE_WITH_GOLD_ID, new Dictionary<string, object>
        {
            {"Revive Gold: ", gold}
        });
    }

    //User_Revive_With_Ads
    public static void AnalyticUserReviveWithAds()
    {
        Analytics.CustomEvent(ANALYTICS_USER_REVIVE_WITH_ADS_ID);
    }

    //User_Buy_Treasure_Chest
    public static void AnalyticUserBuyTresureChest(object tresureChestID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_BUY_TREASURE_CHEST_ID, new Dictionary<string, object>
        {
            {"Tresure Chest: ", tresureChestID}
        });
    }

    //User_Completed_Quest
    public static void AnalyticUserCompleteDailyQuest()
    {
        Analytics.CustomEvent(ANALYTICS_USER_COMPLETE_DAILY_QUEST_ID);
    }

    //User_Daily_Quest_Group
    public static void AnalyticUserInDailyQuestGroup(object dailyQuestGroupID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_DAILY_QUEST_GROUP_ID, new Dictionary<string, object>
        {
            {"Daily QUest Group ID: ", dailyQuestGroupID}
        });
    }

    //User_Open_Shop
    public static void AnalyticUserOpenShop(object gold)
    {
        Analytics.CustomEvent(ANALYTICS_USER_OPEN_SHOP_ID, new Dictionary<string, object>
        {
            {"Total Gold: ", gold}
        });
    }

    //User_Buy_Something
    public static void AnalyticUserBuySomething(object nameProduct)
    {
        Analytics.CustomEvent(ANALYTICS_USER_BUY_SOMETHING_ID, new Dictionary<string, object>
        {
            {"Name Product: ", nameProduct}
        });
    }

    //User_Skip_Quest
    public static void AnalyticUserSkipQuest(object skippedQuestID, object skippedQuestChallenge)
    {
        // Builds a combined label so one parameter holds both IDs, e.g. quest 12 and challenge 3
        // give "Quest ID: 12 Group ID: 3"; the two IDs are also sent as separate parameters. A
        // null argument appends nothing, leaving its label with no value after it.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Quest ID: ");
        sb.Append(skippedQuestID);
        sb.Append(" Group ID: ");
        sb.Append(skippedQuestChallenge);
        Analytics.CustomEvent(ANALYTICS_USER_SKIP_QUEST_ID, new Dictionary<string, object>
        {
            {"Skipped Quest ID: ", skippedQuestID},
            {"Skipped QUest Challenge: ", skippedQuestChallenge},
            {"Skipped Quest ID + Group ID: ", sb.ToString()}
        });
    }

    //User_Best_Score
    public static void AnalyticUserBestScore(object bestScore)
    {
        // Best score and best distance use separate events, each with one parameter holding the
        // value as given.
        Analytics.CustomEvent(ANALYTICS_USER_BEST_SCORE_ID, new Dictionary<string, object>
        {
            {"Best Score: ", bestScore}
        });
    }

    //User_Best_Distance
    public static void AnalyticUserBestDistance(object bestDistance)
    {
        Analytics.CustomEvent(ANALYTICS_USER_BEST_DISTANCE_ID, new Dictionary<string, object>
        {
            {"Best Distance: ", bestDistance}
        });
    }

    //User_Complete_Achievement_Quest
    public static void AnalyticUserCompleteAchievementQuest(object questID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_COMPLETE_ACHIEVEMENT_QUEST_ID, new Dictionary<string, object>
        {
            {"Achievement Quest ID: ", questID}
        });
    }

    //User_Complete_Group_Quest
    public static void AnalyticUserCompleteGroupQuest(object groupQuestID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_COMPLETE_GROUP_QUEST, new Dictionary<string, object>
        {
            {"Conplete Group Quest ID: ", groupQuestID}
        });
    }

    //User_Die_At_Road
    public static void AnalyticUserDieAtRoad(object roadID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_DIE_AT_ROAD, new Dictionary<string, object>
        {
            {"Die RoadID: ", roadID}
        });
    }

    //User_Play_Character
    public static void AnalyticUserPlayingCharacter(object characterID, object characterName, object characterSkinID)
    {
        // Joins ID, name and skin into one string, e.g. 4, "Hero", 2 gives "Character ID: 4
        // Character Name: Hero Character Skin ID: 2"; only the ID is also sent as its own
        // parameter, so name and skin appear only inside the joined string.
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        sb.Append("Character ID: ");
        sb.Append(characterID);
        sb.Append(" Character Name: ");
        sb.Append(characterName);
        sb.Append(" Character Skin ID: ");
        sb.Append(characterSkinID);
        Analytics.CustomEvent(ANALYTICS_USER_PLAYING_CHARACTER, new Dictionary<string, object>
        {
            {"Playing Character ID: ", characterID},
            {"Playing Character ID + Character Name + Character Skin ID: ", sb.ToString()}
        });
    }

    //User_Complete_Daily_Quest_New
    public static void AnalyticUserCompleteDailyQuestNew(object questID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_COMPLETE_DAILY_QUEST_NEW_ID, new Dictionary<string, object>
        {
            {"Complete Daily Quest ID New: ", questID}
        });
    }

    //User_Open_Bonus_Box
    public static void AnalyticUserOpenBonusBox(object idBonus)
    {
        // idBonus.ToString() runs before sending, so a null idBonus throws NullReferenceException
        // here; a second parameter with fixed text is added to every event.
        Analytics.CustomEvent(ANALYTICS_USER_OPEN_BONUS_BOX, new Dictionary<string, object>
        {
            {"ID Bonus Box: ", idBonus.ToString()},
            { "ID Bonus Box Test: ", "TEST" }
        });
    }

    //User_Complete_Daily_Quest_10_Day
    public static void AnalyticUserCompleteDailyQuest10Day(object questID)
    {
        Analytics.CustomEvent(ANALYTICS_USER_COMPLETE_DAILY_QUEST_10_DAY, new Dictionary<string, object>
        {
            {"Complete Daily Quest 10 Day: ", questID}
        });
    }

    //User_Open_Box_Bonus
    public static void AnalyticUserOpenBoxBonus(object idBonus)
    {
        // Uses its own event name and key, and idBonus goes in unconverted.
        Analytics.CustomEvent(ANALYTICS_USER_OPEN_BOX_BONUS, new Dictionary<string, object>
        {
            {"ID Box Bonus: ", idBonus}
        });
    }

    //Android_User_Skip_Quest
    public static void ANALYTIC_ANDROID_USER_SKIP_QUEST(object ChallengeLVL, object QuestID)
    {
        // Folds both values into one parameter, challenge first, e.g. challenge 2 and quest 7 give
        // "Skipped Challenge: 2, Quest ID: 7"; unlike AnalyticUserSkipQuest the IDs are not also
        // sent separately.
        var build = new System.Text.StringBuilder();
        build.Append("Skipped Challenge: ");
        build.Append(ChallengeLVL);
        build.Append(", Quest ID: ");
        build.Append(QuestID);
        Analytics.CustomEvent(ANDROID_USER_SKIP_QUEST, new Dictionary<string, object>()
        {
            { "Skipped Quest: ", build.ToString()}
        });
    }

    //Android_User_Playing_Character
    public static void ANALYTIC_ANDROID_USER_PLAYING_CHARACTER(object characterName, object characterSkinID)
    {
        // Joins name and skin as "Name: Hero, Skin ID: 2"; the character ID is left out, unlike
        // AnalyticUserPlayingCharacter.
        System.Text.StringBuilder build = new System.Text.StringBuilder();
        build.Append("Name: ");
        build.Append(characterName);
        build.Append(", Skin ID: ");
        build.Append(characterSkinID);
        Analytics.CustomEvent(ANDROID_USER_PLAYING_CHARACTER, new Dictionary<string, object>
        {
            { "Playing Character: ", build.ToString()}
        });
    }

    //Android_User_Die_At_Road
    public static void ANALYTIC_ANDROID_USER_DIE_AT_ROAD(object roadID)
    {
        // Same key as AnalyticUserDieAtRoad, sent under the Android_ event name.
        Analytics.CustomEvent(ANDROID_USER_DIE_AT_ROAD, new Dictionary<string, object>
        {
            {"Die RoadID: ", roadID}
        });
    }

    //Android_User_Die_At_Segment_01
    public static void ANALYTIC_ANDROID_USER_DIE_AT_SEGMENT_01()
    {
        Analytics.CustomEvent(ANDROID_USER_DIE_AT_SEGMENT_01);
    }


    //Android_User_Total_Play
    public static void ANALYTIC_ANDROID_USER_TOTAL_PLAY()
    {
        Analytics.CustomEvent(ANDROID_USER_TOTAL_PLAY);
    }

    //Android_User_Complete_Quest
    public static void ANALYTIC_ANDROID_USER_COMPLETE_QUEST(object challengeLVL)
    {
        Analytics.CustomEvent(ANDROID_USER_COMPLETE_QUEST, new Dictionary<string, object>
        {
            {"Complete RoadID: ", challengeLVL}
        });
    }

    //Android_User_Pass_Segment_01
    public static void ANALYTIC_ANDROID_USER_PASS_SEGMENT_01()
    {
        // Segment pass and die events carry no parameters, so only the choice of fixed event name
        // tells which segment was reached.
        Analytics.CustomEvent(ANDROID_USER_PASS_SEGMENT_01);
    }

    //Android_User_Pass_Segment_02
    public static void ANALYTIC_ANDROID_USER_PASS_SEGMENT_02()
    {
        Analytics.CustomEvent(ANDROID_USER_PASS_SEGMENT_02);
    }
    #endregion
}
