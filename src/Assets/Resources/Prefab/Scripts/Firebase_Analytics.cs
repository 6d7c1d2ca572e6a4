/*
 * Wraps Firebase Analytics logging in static methods that each send one event with a single string
 * parameter via FirebaseAnalytics.LogEvent(eventName, parameterName, value). The public static
 * string fields hold the event names, parameter names and fixed values. Many methods share one
 * event and parameter and differ only in the value; for example, every run counter goes to
 * world_run_numbers with parameter Log_Event. Some values are built from game data: sheet names in
 * GameDesign, enum labels, or numbers formatted with n0. Awake stores Instance and Init logs the
 * first game-init state, but the static methods use neither.
 */
using UnityEngine;
using UnityEngine.UI;

using Firebase.Analytics;

public class Firebase_Analytics : MonoBehaviour {

    /// <summary>
    /// Set in Awake; no method in this class reads it, since every logging method is static.
    /// </summary>
    public static Firebase_Analytics Instance;

    //Property
    public static string
    //Tutorial Segment//
        Tutorial_Segment_Die = "Tutorial_Segment_Die", Segment = "Segment",
    //Tutorial Road///
        Tutorial_Road_Die = "Tutorial_Road_Die", Road = "Road",
    //Tutorial State///
        Tutorial_State = "Step_Tutorial",
        Step = "Step",
    //State Init Game///
        Init_Game_State = "State_Game_Init",
        State = "State",
    //New event///
        new_event_log = "new_event_log",
        new_event_log_info = "info_log",
        free_start = "free_start",
        star_start = "star_start",
        chest_1 = "chest_1",
        chest_2 = "chest_2",
        chest_3 = "chest_3",
        revive_1 = "revive_1",
        revive_2 = "revive_2",
        revive_3 = "revive_3",
        normal_price = "normal_price",
        jackpot_price = "jackpot_price",
        run_finish = "run_finish",
    /////
        world_run_numbers = "world_run_numbers",
        world_run_number_event = "Log_Event",
        normal_run = "normal_run",
        normal_run_retry = "normal_run_retry",
        normal_run_complete = "normal_run_complete",
        hard_run = "hard_run",
        hard_run_retry = "hard_run_retry",
        hard_run_complete = "hard_run_complete",
        insane_run = "insane_run",
        insane_run_retry = "insane_run_retry",
        insane_run_complete = "insane_run_complete",
        _1st_revive = "1st_revive",
        _2nd_revive = "2nd_revive",
        _3rd_revive = "3rd_revive",
        magnet_collected = "magnet_collected",
        slow_mo_triggered = "slow_mo_triggered",
        star_collected = "star_collected",
        video_recorded = "video_recorded",
    /////
        Facebook = "New_Facebook_Log",
        Firebase_Log = "New_Firebase_Log",
    /////
        video_ads_free_gift = "video_ads_free_gift",
        status = "status",
        revive_world = "revive_world",
        revive_Event = "revive_event",
        video_ads_double_event = "video_ads_double_event",
        special_offer = "special_offer",
        Rating = "game_rating",
    /////
        spend_currency = "Spend_Currency",
        coin = "Coin",
        star = "Star",
    /////
        ads_performance = "Ads_Performance",
        Normal_Mode = "Normal_Mode",
        Event_Mode = "Event_Mode",
        Chest_In_Game = "Chest_In_Game",
    ////
        Play_Performance = "Play_Performance",
    /////
        Running_State = "Running_State",
        Coin_Tracking = "coin_tracking",
        Gift_Tracking = "gift_tracking",
    /////
        Promotion_Performance = "Promotion_Performance";

    //Function
    private void Awake()
    {
        // Overwrites any earlier value with no duplicate check, so when two instances exist the
        // last one to wake is kept.
        Instance = this;
    }

    public void Init()
    {
        // Only stage 1 is logged from here; any other stage number has to come from a direct call
        // to Analytics_Init_Game_State.
        Analytics_Init_Game_State(1);
    }

    public static void Analytics_Tutorial_Segment_Die(string segmentname)
    {
        // The segment name is sent unchanged as the Segment value, so reports group by its exact
        // spelling.
        FirebaseAnalytics.LogEvent(Tutorial_Segment_Die, Segment, segmentname);
    }

    public static void Analytics_Tutorial_Road_Die(string roadname)
    {
        FirebaseAnalytics.LogEvent(Tutorial_Road_Die, Road, roadname);
    }

    public static void Analytics_Tutorial_Step(int index)
    {
        // Uses the default ToString, so 3 becomes "3" with no group separators, unlike the
        // n0-formatted values further down.
        string Stringindex = index.ToString();
        // Console echo only; the analytics event itself is sent on the next line.
        Debug.Log("<==##==>Step: " + Stringindex);
        FirebaseAnalytics.LogEvent(Tutorial_State, Step, Stringindex);
    }

    public static void Analytics_Init_Game_State(int index)
    {
        string Stringindex = index.ToString();
        Debug.Log("<==##==>State: " + Stringindex);
        FirebaseAnalytics.LogEvent(Init_Game_State, State, Stringindex);
    }

    public static void Analytics_free_start()
    {
        // This group shares event new_event_log and parameter info_log. Only the fixed value
        // differs (free_start here), so reports tell these apart by value, not by event name.
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, free_start);
    }

    public static void Analytics_star_start()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, star_start);
    }

    public static void Analytics_chest_1()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, chest_1);
    }

    public static void Analytics_chest_2()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, chest_2);
    }

    public static void Analytics_chest_3()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, chest_3);
    }

    public static void Analytics_revive_1()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, revive_1);
    }

    public static void Analytics_revive_2()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, revive_2);
    }

    public static void Analytics_revive_3()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, revive_3);
    }

    public static void Analytics_normal_price()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, normal_price);
    }

    public static void Analytics_jackpot_price()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, jackpot_price);
    }

    public static void Analytics_run_finish()
    {
        FirebaseAnalytics.LogEvent(new_event_log, new_event_log_info, run_finish);
    }

    public static void Analytics_Normal_Run()
    {
        // Run counters all share event world_run_numbers with parameter Log_Event. Each difficulty
        // has a start, a retry and a complete value.
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, normal_run);
    }

    public static void Analytics_Normal_Run_Retry()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, normal_run_retry);
    }

    public static void Analytics_Normal_Run_Complete()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, normal_run_complete);
    }

    public static void Analytics_Hard_Run()
    {
        // Hard-mode start and complete also echo to the Unity console; the other run counters log
        // silently.
        Debug.Log("<== Analytics_Hard_Run == >");
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, hard_run);
    }

    public static void Analytics_Hard_Run_Retry()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, hard_run_retry);
    }

    public static void Analytics_Hard_Run_Complete()
    {
        Debug.Log("<== Analytics_Hard_Run_Complete == >");
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, hard_run_complete);
    }

    public static void Analytics_Insane_Run()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, insane_run);
    }

    public static void Analytics_Insane_Run_Retry()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, insane_run_retry);
    }

    public static void Analytics_Insane_Run_Complete()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, insane_run_complete);
    }

    public static void Analytics_1rd_Renive()
    {
        // The method names read 1rd and Renive, but the value actually sent is 1st_revive (and
        // 2nd_revive below).
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, _1st_revive);
    }

    public static void Analytics_2rd_Renive()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, _2nd_revive);
    }

    public static void Analytics_3rd_Revive()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, _3rd_revive);
    }

    public static void Analytics_Slow_Mo_Triggered()
    {
        // Power-up and recording counters reuse the run-counter event, so they appear next to the
        // run values under Log_Event.
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, slow_mo_triggered);
    }

    public static void Analytics_Star_Collected()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, star_collected);
    }

    public static void Analytics_Magnet_Collected()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, magnet_collected);
    }

    public static void Analytics_Video_Recorded()
    {
        FirebaseAnalytics.LogEvent(world_run_numbers, world_run_number_event, video_recorded);
    }

    public static void Analytics_Facebook(string name)
    {
        Debug.Log("<== Facebook ==> " + name);
        // The parameter name here is the literal "State", the same text as the State field but
        // written inline.
        FirebaseAnalytics.LogEvent(Facebook, "State", name);
    }

    public static void Analytics_Firebase_Authentication(string name)
    {
        Debug.Log("<== Firebase Authentication ==> " + name);
        // Firebase events go under New_Firebase_Log with a parameter named after the service.
        // Firebase_Auth.SignIn_Facebook passes Firebase_Login, Firebase_Cancel, Firebase_Error or
        // Firebase_Success here.
        FirebaseAnalytics.LogEvent(Firebase_Log, "Firebase_Auth", name);
    }

    public static void Analytics_Firebase_Database_GetME(string name)
    {
        Debug.Log("<== Firebase_Data_Get_Me ==> " + name);
        FirebaseAnalytics.LogEvent(Firebase_Log, "Firebase_Data_Get_Me", name);
    }

    public static void Analytics_Firebase_Database_Get_Friend(string name)
    {
        Debug.Log("<== Firebase_Data_Get_Friend ==> " + name);
        FirebaseAnalytics.LogEvent(Firebase_Log, "Firebase_Data_Get_Friend", name);
    }

    public static void Analytics_Firebase_Storage(string name)
    {
        Debug.Log("<== Firebase_Storage ==> " + name);
        FirebaseAnalytics.LogEvent(Firebase_Log, "Firebase_Storage", name);
    }

    public static void Analytics_video_ads_free_gift_init()
    {
        // The ad and offer funnels each have their own event with parameter status, and the value
        // names the step (ads_init, ads_click).
        FirebaseAnalytics.LogEvent(video_ads_free_gift, status, "ads_init");
    }

    public static void Analytics_video_ads_free_gift_click()
    {
        FirebaseAnalytics.LogEvent(video_ads_free_gift, status, "ads_click");
    }

    public static void Analytics_revive_world_init()
    {
        // World and event revives send the same values (Init, Star, Video Ads) but to the separate
        // events revive_world and revive_event.
        FirebaseAnalytics.LogEvent(revive_world, status, "Init");
    }

    public static void Analytics_revive_world_star()
    {
        FirebaseAnalytics.LogEvent(revive_world, status, "Star");
    }

    public static void Analytics_revive_world_Ads()
    {
        FirebaseAnalytics.LogEvent(revive_world, status, "Video Ads");
    }

    public static void Analytics_revive_event_init()
    {
        FirebaseAnalytics.LogEvent(revive_Event, status, "Init");
    }

    public static void Analytics_revive_event_star()
    {
        FirebaseAnalytics.LogEvent(revive_Event, status, "Star");
    }

    public static void Analytics_revive_event_Ads()
    {
        FirebaseAnalytics.LogEvent(revive_Event, status, "Video Ads");
    }

    public static void Analytics_video_ads_double_event_init()
    {
        FirebaseAnalytics.LogEvent(video_ads_double_event, status, "ads_init");
    }

    public static void Analytics_video_ads_double_event_click()
    {
        FirebaseAnalytics.LogEvent(video_ads_double_event, status, "ads_click");
    }

    public static void Analytics_special_offer_init()
    {
        FirebaseAnalytics.LogEvent(special_offer, status, "init");
    }

    public static void Analytics_special_offer_click()
    {
        FirebaseAnalytics.LogEvent(special_offer, status, "click");
    }

    public static void Analytics_special_offer_buy_in_times_run(double timesPlay)
    {
        // n0 rounds to a whole number and adds the current culture's group separators, e.g. 1234.6
        // becomes "1,235" under en-US. The parameter is buy_in_times_play even though the method
        // name says run.
        FirebaseAnalytics.LogEvent(special_offer, "buy_in_times_play", timesPlay.ToString("n0"));
    }

    public static void Analytics_game_ratingit(int star)
    {
        // The star count is sent as plain text, e.g. 4 gives "4"; no range check is made here.
        FirebaseAnalytics.LogEvent(Rating, "Star", star.ToString());
    }

    public static void Analytics_game_review(string review)
    {
        // Leading and trailing whitespace is trimmed before sending; ToString on a string returns
        // the same text.
        FirebaseAnalytics.LogEvent(Rating, "Review", review.ToString().Trim());
    }

    public static void Analytics_spend_coin_character(int index)
    {
        // The index is used directly as the row in the GameDesign character sheet, so the logged
        // name is whatever row sits at that position. GameDesign.Instance must already be set.
        string name = "character - " + GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].name;
        FirebaseAnalytics.LogEvent(spend_currency, coin, name);
    }

    public static void Analytics_spend_coin_multi_shard_character(int index, int shardNumber)
    {
        // Example value: shardNumber 5 gives "character - <name> _ number - 5".
        string name = "character - " + GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].name + " _ number - " + shardNumber.ToString();
        FirebaseAnalytics.LogEvent(spend_currency, coin, name);
    }

    public static void Analytics_spend_coin_upgrade_power_up(RewardDesign.PowerItems power)
    {
        string name = "upgrade power - ";

        // Maps each power item to a readable label. An enum value not listed adds nothing, leaving
        // just "upgrade power - ".
        switch (power)
        {
            case RewardDesign.PowerItems.Coin_Magnet:
                name += "Coin Magnet";
                break;
            case RewardDesign.PowerItems.Star_Magnet:
                name += "Star Magnet";
                break;
            case RewardDesign.PowerItems.Slo_Mo:
                name += "Slo-Mo";
                break;
            case RewardDesign.PowerItems.Double_Score:
                name += "Double Score";
                break;
            case RewardDesign.PowerItems.Head_Start:
                name += "Head Start";
                break;
        }

        // All spends log under Spend_Currency. Coin spends use parameter Coin and star spends use
        // parameter Star, so the parameter name tells the currency.
        FirebaseAnalytics.LogEvent(spend_currency, coin, name);
    }

    public static void Analytics_spend_Star_buy_power_up(RewardDesign.PowerItems power)
    {
        string name = "power up - ";

        // Same labels as the coin upgrade, but with the "power up - " prefix and the Star
        // parameter.
        switch (power)
        {
            case RewardDesign.PowerItems.Coin_Magnet:
                name += "Coin Magnet";
                break;
            case RewardDesign.PowerItems.Star_Magnet:
                name += "Star Magnet";
                break;
            case RewardDesign.PowerItems.Slo_Mo:
                name += "Slo-Mo";
                break;
            case RewardDesign.PowerItems.Double_Score:
                name += "Double Score";
                break;
            case RewardDesign.PowerItems.Head_Start:
                name += "Head Start";
                break;
        }

        FirebaseAnalytics.LogEvent(spend_currency, star, name);
    }

    public static void Analytics_spend_star_character_skin(int index, int skin)
    {
        string name = "character - " + GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].name;
        // The skin number is shown one-based: skin 0 is logged as "Skin 1".
        name += " - Skin " + (skin + 1).ToString();

        FirebaseAnalytics.LogEvent(spend_currency, star, name);
    }

    public static void Analytics_spend_star_pet(int index)
    {
        // Pet names come from the pets description sheet, indexed the same way as characters.
        string name = "pet - " + GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[index].name;

        FirebaseAnalytics.LogEvent(spend_currency, star, name);
    }

    public static void Analytics_spend_star_world(TextureManager.WorldMap index)
    {
        string name = "world - ";

        switch (index)
        {
            case TextureManager.WorldMap.Mars_Map:
                name += "Mars";
                break;

            case TextureManager.WorldMap.Jungle_Map:

                break;

            case TextureManager.WorldMap.Ice_Map:
                name += "Ice";
                break;
        }
        FirebaseAnalytics.LogEvent(spend_currency, star, name);
    }

    public static void Analytics_spend_star_revive()
    {
        FirebaseAnalytics.LogEvent(spend_currency, star, "revive");
    }

    public static void Analytics_spend_star_skip_event()
    {
        FirebaseAnalytics.LogEvent(spend_currency, star, "skip event");
    }

    public static void Analytics_Ads_Normal_revive_star(int times)
    {
        // times goes through n0, so 2 becomes "2" and 1000 becomes "1,000" under en-US, giving
        // e.g. Star_Revive_with_try_2.
        string name = "Star_Revive_with_try_" + times.ToString("n0");
        FirebaseAnalytics.LogEvent(ads_performance, Normal_Mode, name);
    }

    public static void Analytics_Ads_Normal_revive_Ads(int times)
    {
        string name = "Ads_Revive_with_try_" + times.ToString("n0");
        FirebaseAnalytics.LogEvent(ads_performance, Normal_Mode, name);
    }

    public static void Analytics_Ads_Normal_NoRevive()
    {
        // Normal and Event mode send the same three value patterns under Ads_Performance. Only the
        // parameter name (Normal_Mode or Event_Mode) tells them apart.
        string name = "No_Revive";
        FirebaseAnalytics.LogEvent(ads_performance, Normal_Mode, name);
    }

    public static void Analytics_Ads_Event_revive_star(int times)
    {
        string name = "Star_Revive_with_try_" + times.ToString("n0");
        FirebaseAnalytics.LogEvent(ads_performance, Event_Mode, name);
    }

    public static void Analytics_Ads_Event_revive_Ads(int times)
    {
        string name = "Ads_Revive_with_try_" + times.ToString("n0");
        FirebaseAnalytics.LogEvent(ads_performance, Event_Mode, name);
    }

    public static void Analytics_Ads_Event_NoRevive()
    {
        string name = "No_Revive";
        FirebaseAnalytics.LogEvent(ads_performance, Event_Mode, name);
    }

    public static void Analytics_Ads_Chest_In_Game_Ads(int times)
    {
        // Chest outcomes use parameter Chest_In_Game with either Open_Chest_with_try_N or No_Open.
        string name = "Open_Chest_with_try_" + times.ToString("n0");
        FirebaseAnalytics.LogEvent(ads_performance, Chest_In_Game, name);
    }

    public static void Analytics_Ads_Chest_In_Game_Skip()
    {
        string name = "No_Open";
        FirebaseAnalytics.LogEvent(ads_performance, Chest_In_Game, name);
    }

    public static void Analytics_Play_Performance_Event(string name)
    {
        // The caller's text is sent unchanged as the Event_Mode value.
        FirebaseAnalytics.LogEvent(Play_Performance, Event_Mode, name);
    }

    public static void Analytics_Play_Performance_Normal(TextureManager.WorldMap index)
    {
        string name = "Map - ";

        switch(index)
        {
            case TextureManager.WorldMap.Mars_Map:
                name += "Mars";
                break;

            case TextureManager.WorldMap.Jungle_Map:
                
                break;

            case TextureManager.WorldMap.Ice_Map:
                name += "Ice";
                break;
        }

        FirebaseAnalytics.LogEvent(Play_Performance, Normal_Mode, name);
    }

    public static void Analytics_Running_State_Event(float speed)
    {
        // Speed is rounded to a whole number by n0, e.g. 12.7f logs "13" and 1234.2f logs "1,234"
        // under en-US. Nearby speeds therefore share a value.
        FirebaseAnalytics.LogEvent(Running_State, Event_Mode, speed.ToString("n0"));
    }

    public static void Analytics_Running_State_Mode_Basic_Normal(float speed)
    {
        FirebaseAnalytics.LogEvent(Running_State, "Mode_Basic_Normal", speed.ToString("n0"));
    }

    public static void Analytics_Running_State_Mode_Basic_Hard(float speed)
    {
        FirebaseAnalytics.LogEvent(Running_State, "Mode_Basic_Hard", speed.ToString("n0"));
    }

    public static void Analytics_Running_State_Mode_Basic_Insane(float speed)
    {
        FirebaseAnalytics.LogEvent(Running_State, "Mode_Basic_Insane", speed.ToString("n0"));
    }

    public static void Analytics_Coin_Tracking(double coin)
    {
        // Buckets the coin total down to a multiple of 50 so that nearby totals group together.
        // For 237: 237/50 = 4.74, floor 4, times 50 = 200, logged "200". 1049 gives "1,000" under
        // en-US, and negative totals round down, e.g. -10 gives "-50".
        string coinString = (System.Math.Floor(coin / 50d) * 50d).ToString("n0");
        FirebaseAnalytics.LogEvent(Coin_Tracking, "coins", coinString);
    }

    public static void Analytics_Gift_Tracking(int count)
    {
        // The count goes through n0, e.g. 3 gives "3" and 1500 gives "1,500" under en-US.
        FirebaseAnalytics.LogEvent(Gift_Tracking, "free_gift", count.ToString("n0"));
    }

    public static void Analytics_Promotion_Performance(PromotionConfig.Promotion type, string OK_NO)
    {
        // Here the promotion label becomes the parameter name and OK_NO the value, the reverse of
        // most methods, where the parameter name is fixed.
        string name = string.Empty;

        switch (type)
        {
            case PromotionConfig.Promotion.Head_Start:
                name = "Head_Start";
                break;

            case PromotionConfig.Promotion.Double_Head_Start:
                name = "Double_Head_Start";
                break;

            case PromotionConfig.Promotion.Coin_Magnet:
                name = "Coin_Magnet";
                break;

            case PromotionConfig.Promotion.Double_Coin_Magnet:
                name = "Double_Coin_Magnet";
                break;

            case PromotionConfig.Promotion.Slo_Mo:
                name = "Slo_Mo";
                break;

            case PromotionConfig.Promotion.Double_Slo_Mo:
                name = "Double_Slo_Mo";
                break;

            case PromotionConfig.Promotion.Score_Doubler:
                name = "Score_Doubler";
                break;

            case PromotionConfig.Promotion.Double_Score_Doubler:
                name = "Double_Score_Doubler";
                break;

            case PromotionConfig.Promotion.Best_Price:
                name = "Best_Price";
                break;

            case PromotionConfig.Promotion.Double_Best_Price:
                name = "Double_Best_Price";
                break;

            case PromotionConfig.Promotion.Best_Seller:
                name = "Best_Seller";
                break;

            case PromotionConfig.Promotion.Coin_Tripler:
                name = "Coin_Tripler";
                break;

            case PromotionConfig.Promotion.Star_Doubler:
                name = "Star_Doubler";
                break;

            case PromotionConfig.Promotion.Remove_Ads:
                name = "Remove_Ads";
                break;

            case PromotionConfig.Promotion.Collector_Pack:
                // Collector_Pack is labelled Collector here but Collector_Promo in
                // Analytics_Promotion_Revenue. Remove_Ads likewise differs between the two
                // methods.
                name = "Collector";
                break;
        }

        FirebaseAnalytics.LogEvent(Promotion_Performance, name, OK_NO);
    }

    public static void Analytics_Using_Boosts(RewardDesign.PowerItems power)
    {
        string name = string.Empty;

        switch (power)
        {
            case RewardDesign.PowerItems.Coin_Magnet:
                name += "Coin Magnet";
                break;
            case RewardDesign.PowerItems.Star_Magnet:
                name += "Star Magnet";
                break;
            case RewardDesign.PowerItems.Slo_Mo:
                name += "Slo-Mo";
                break;
            case RewardDesign.PowerItems.Double_Score:
                name += "Double Score";
                break;
            case RewardDesign.PowerItems.Head_Start:
                name += "Head Start";
                break;
        }

        // The event and parameter names are literals here rather than fields. The labels match the
        // power-up spend methods, without a prefix.
        FirebaseAnalytics.LogEvent("Boosts_Performance", "Used", name);
    }

    public static void Analytics_Promotion_Revenue(PromotionConfig.Promotion type)
    {
        string name = string.Empty;

        // Unlike Analytics_Promotion_Performance, this switch also handles Remove_Ads_Nor and
        // Collector_Nor. Those take the plain Remove_Ads and Collector labels, while the promo
        // variants get a _Promo suffix.
        switch (type)
        {
            case PromotionConfig.Promotion.Head_Start:
                name = "Head_Start";
                break;

            case PromotionConfig.Promotion.Double_Head_Start:
                name = "Double_Head_Start";
                break;

            case PromotionConfig.Promotion.Coin_Magnet:
                name = "Coin_Magnet";
                break;

            case PromotionConfig.Promotion.Double_Coin_Magnet:
                name = "Double_Coin_Magnet";
                break;

            case PromotionConfig.Promotion.Slo_Mo:
                name = "Slo_Mo";
                break;

            case PromotionConfig.Promotion.Double_Slo_Mo:
                name = "Double_Slo_Mo";
                break;

            case PromotionConfig.Promotion.Score_Doubler:
                name = "Score_Doubler";
                break;

            case PromotionConfig.Promotion.Double_Score_Doubler:
                name = "Double_Score_Doubler";
                break;

            case PromotionConfig.Promotion.Best_Price:
                name = "Best_Price";
                break;

            case PromotionConfig.Promotion.Double_Best_Price:
                name = "Double_Best_Price";
                break;

            case PromotionConfig.Promotion.Best_Seller:
                name = "Best_Seller";
                break;

            case PromotionConfig.Promotion.Coin_Tripler:
                name = "Coin_Tripler";
                break;

            case PromotionConfig.Promotion.Star_Doubler:
                name = "Star_Doubler";
                break;

            case PromotionConfig.Promotion.Remove_Ads:
                name = "Remove_Ads_Promo";
                break;

            case PromotionConfig.Promotion.Collector_Pack:
                name = "Collector_Promo";
                break;

            case PromotionConfig.Promotion.Remove_Ads_Nor:
                name = "Remove_Ads";
                break;

            case PromotionConfig.Promotion.Collector_Nor:
                name = "Collector";
                break;
        }

        // The promotion label is the value of parameter Revenue; no amount is logged.
        FirebaseAnalytics.LogEvent("Promotion_Revenue", "Revenue", name);
    }

    public static void Analytics_Unlock_Hard(int day)
    {
        // Day uses the default ToString, so no group separators are added.
        FirebaseAnalytics.LogEvent("Unlock_Hard_Mode", "Day", day.ToString());
    }
}
