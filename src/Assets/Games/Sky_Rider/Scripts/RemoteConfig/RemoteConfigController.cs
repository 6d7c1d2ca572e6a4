/*
 * Copies tuning values and promotion JSON from Unity RemoteSettings into the shared
 * GameDesignParam and PromotionConfig objects. RemoteConfigConstant holds the key strings.
 * RemoteConfigController is a singleton that survives scene loads. Its Initialize first records
 * each target field's current value in a defaults dictionary; SetValueDesign then reads every key
 * back with that recorded value as the fallback and writes the result over the same field, so a
 * key missing from RemoteSettings leaves its field unchanged. Awake does not call Initialize, so
 * outside code must call it once, after GameDesignParam.Instance and PromotionConfig.Instance
 * exist.
 */
using Firebase.Analytics;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Key names used to look up remote settings; each value must match the remote key exactly, case
/// included. Most values equal their field name, but enable_chest_click reads
/// enable_chest_in_game_click and url_term_of_service reads url_terms_of_service.
/// </summary>
public static class RemoteConfigConstant
{
    public static readonly string special_offer_time = "special_offer_time";
    public static readonly string special_offer_session_pp = "special_offer_session_pp";
    public static readonly string special_offer_max_pp = "special_offer_max_pp";
    public static readonly string special_offer_day_login = "special_offer_day_login";
    public static readonly string special_offer_coin_reward = "special_offer_coin_reward";
    public static readonly string special_offer_star_reward = "special_offer_star_reward";
    public static readonly string special_offer_slomo_reward = "special_offer_slomo_reward";
    public static readonly string special_offer_character_reward = "special_offer_character_reward";
    public static readonly string special_offer_worth_text = "special_offer_worth_text";

    public static readonly string vip_max_coin = "vip_max_coin";
    public static readonly string vip_max_star = "vip_max_star";
    public static readonly string vip_max_day = "vip_max_day";
    public static readonly string daily_reward_time_reset = "daily_reward_time_reset";
    public static readonly string star_revive_start = "star_revive_start";
    public static readonly string star_revive_increase = "star_revive_increase";
    public static readonly string android_time_show_ads = "android_time_show_ads";
    /// <summary>
    /// Each sdn_ key pairs with a fixed index of PromotionConfig's promotion list in Initialize and
    /// SetValueDesign: sdn_Head_Start_Pack is 0, and so on through sdn_Collector_Pack at 14.
    /// Reordering either side changes which pack receives which JSON.
    /// </summary>
    public static readonly string sdn_Head_Start_Pack = "sdn_Head_Start_Pack";
    public static readonly string sdn_Double_Head_Start_Pack = "sdn_Double_Head_Start_Pack";
    public static readonly string sdn_Coin_Magnet_Pack = "sdn_Coin_Magnet_Pack";
    public static readonly string sdn_Double_Coin_Magnet_Pack = "sdn_Double_Coin_Magnet_Pack";
    public static readonly string sdn_Slo_Mo_Pack = "sdn_Slo_Mo_Pack";
    public static readonly string sdn_Double_Slo_Mo_Pack = "sdn_Double_Slo_Mo_Pack";
    public static readonly string sdn_Score_Doubler_Pack = "sdn_Score_Doubler_Pack";
    public static readonly string sdn_Double_Score_Doubler_Pack = "sdn_Double_Score_Doubler_Pack";
    public static readonly string sdn_Best_Price_Pack = "sdn_Best_Price_Pack";
    public static readonly string sdn_Double_Best_Price_Pack = "sdn_Double_Best_Price_Pack";
    public static readonly string sdn_Best_Seller_Pack = "sdn_Best_Seller_Pack";
    public static readonly string sdn_Coin_Tripler_Pack = "sdn_Coin_Tripler_Pack";
    public static readonly string sdn_Star_Doubler_Pack = "sdn_Star_Doubler_Pack";
    public static readonly string sdn_Remove_Ads_Pack = "sdn_Remove_Ads_Pack";
    public static readonly string sdn_Collector_Pack = "sdn_Collector_Pack";
    public static readonly string sdn_daily_flow = "sdn_daily_flow";
    public static readonly string sdn_retention_flow = "sdn_retention_flow";
    /// <summary>
    /// Store, image, icon and show keys come in android, ios and default sets. Their defaults in
    /// Initialize are plain strings: list values are separated by commas, and the show flags are
    /// the text true or false rather than booleans.
    /// </summary>
    public static readonly string key_store_url_android = "key_store_url_android";
    public static readonly string key_image_url_android = "key_image_url_android";
    public static readonly string key_icon_url_android = "key_icon_url_android";
    public static readonly string key_show_bool_android = "key_show_bool_android";
    public static readonly string key_store_url_ios = "key_store_url_ios";
    public static readonly string key_image_url_ios = "key_image_url_ios";
    public static readonly string key_icon_url_ios = "key_icon_url_ios";
    public static readonly string key_show_bool_ios = "key_show_bool_ios";
    public static readonly string key_store_url_default = "key_store_url_default";
    public static readonly string key_image_url_default = "key_image_url_default";
    public static readonly string key_icon_url_default = "key_icon_url_default";
    public static readonly string key_show_bool_default = "key_show_bool_default";
    public static readonly string MAX_ADS_IN_DAY = "MAX_ADS_IN_DAY";
    public static readonly string COUNT_PLAY_SHOW_PROMO_1 = "COUNT_PLAY_SHOW_PROMO_1";
    public static readonly string COUNT_PLAY_SHOW_PROMO_2 = "COUNT_PLAY_SHOW_PROMO_2";
    public static readonly string distance_run_show_rating = "distance_run_show_rating";
    public static readonly string enable_chest_click = "enable_chest_in_game_click";
    public static readonly string ads_timeout = "ads_timeout";
    /// <summary>
    /// Unlike the other fields, these two are not readonly, so any code can reassign the key they
    /// hold.
    /// </summary>
    public static string url_term_of_service = "url_terms_of_service";
    public static string url_policy = "url_policy";
    public static readonly string show_popup_rating = "show_popup_rating";
    public static readonly string enable_auto_login = "enable_auto_login";
    public static readonly string facebook_reviewed = "facebook_reviewed";
}
public class RemoteConfigController : MonoBehaviour
{
    /// <summary>
    /// Set by the first instance to wake; any later instance destroys its whole GameObject in
    /// Awake.
    /// </summary>
    public static RemoteConfigController Instance;
    /// <summary>
    /// Boxed fallback values keyed by RemoteConfigConstant names and filled by Initialize.
    /// SetValueDesign unboxes them, so each entry must hold exactly the type its getter casts to
    /// (int, float or string), or the cast throws InvalidCastException.
    /// </summary>
    Dictionary<string, object> defaults = new Dictionary<string, object>();
    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            // Keeps the controller alive across scene loads so Instance stays valid.
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            // Destroys the duplicate's whole GameObject, so any other components on it are removed
            // too.
            Destroy(gameObject);
        }
    }
    /// <summary>
    /// Records current values as defaults, then applies remote values. Dictionary.Add throws on a
    /// key that is already present, so a second call on the same instance fails at the first Add
    /// before anything is reapplied.
    /// </summary>
    public void Initialize()
    {
        // Each default is the live field value at this moment. For example, if vip_max_day is 7
        // now and the remote has no such key, it stays 7.
        defaults.Add(RemoteConfigConstant.special_offer_session_pp, GameDesignParam.Instance.special_offer_session_pp);
        defaults.Add(RemoteConfigConstant.special_offer_max_pp, GameDesignParam.Instance.special_offer_max_pp);
        defaults.Add(RemoteConfigConstant.special_offer_day_login, GameDesignParam.Instance.special_offer_day_login);

        // The android_time_show_ads key feeds _timeShowAdsAfterGame and is read back with
        // GetFloat, so the value boxed here must be a float.
        defaults.Add(RemoteConfigConstant.android_time_show_ads, GameDesignParam.Instance._timeShowAdsAfterGame);
        defaults.Add(RemoteConfigConstant.vip_max_coin, GameDesignParam.Instance.vip_max_coin);
        defaults.Add(RemoteConfigConstant.vip_max_star, GameDesignParam.Instance.vip_max_star);
        defaults.Add(RemoteConfigConstant.vip_max_day, GameDesignParam.Instance.vip_max_day);
        defaults.Add(RemoteConfigConstant.daily_reward_time_reset, GameDesignParam.Instance.daily_reward_time_reset);
        defaults.Add(RemoteConfigConstant.star_revive_increase, GameDesignParam.Instance.star_revive_increase);
        defaults.Add(RemoteConfigConstant.star_revive_start, GameDesignParam.Instance.star_revive_start);

        // Indices 0 through 14 are read directly, so the promotion list needs at least 15 entries.
        // Otherwise indexing throws before SetValueDesign runs.
        defaults.Add(RemoteConfigConstant.sdn_Head_Start_Pack, PromotionConfig.Instance._promtion._listPromotion[0]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Double_Head_Start_Pack, PromotionConfig.Instance._promtion._listPromotion[1]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Coin_Magnet_Pack, PromotionConfig.Instance._promtion._listPromotion[2]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Double_Coin_Magnet_Pack, PromotionConfig.Instance._promtion._listPromotion[3]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Slo_Mo_Pack, PromotionConfig.Instance._promtion._listPromotion[4]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Double_Slo_Mo_Pack, PromotionConfig.Instance._promtion._listPromotion[5]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Score_Doubler_Pack, PromotionConfig.Instance._promtion._listPromotion[6]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Double_Score_Doubler_Pack, PromotionConfig.Instance._promtion._listPromotion[7]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Best_Price_Pack, PromotionConfig.Instance._promtion._listPromotion[8]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Double_Best_Price_Pack, PromotionConfig.Instance._promtion._listPromotion[9]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Best_Seller_Pack, PromotionConfig.Instance._promtion._listPromotion[10]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Coin_Tripler_Pack, PromotionConfig.Instance._promtion._listPromotion[11]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Star_Doubler_Pack, PromotionConfig.Instance._promtion._listPromotion[12]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Remove_Ads_Pack, PromotionConfig.Instance._promtion._listPromotion[13]._strJson);
        defaults.Add(RemoteConfigConstant.sdn_Collector_Pack, PromotionConfig.Instance._promtion._listPromotion[14]._strJson);
        // The daily and retention flow JSON sit on the promotion object itself rather than in the
        // indexed list.
        defaults.Add(RemoteConfigConstant.sdn_daily_flow, PromotionConfig.Instance._promtion._strJsonDailyFlow);
        defaults.Add(RemoteConfigConstant.sdn_retention_flow, PromotionConfig.Instance._promtion._strJsonRetentionFlow);

        // Unlike the defaults above, these are literal strings rather than copies of existing
        // fields; within each value, entries are separated by commas.
        defaults.Add(RemoteConfigConstant.key_store_url_android, "weldenex.game.riseofheroes,pine.game.FrontierDefense");
        defaults.Add(RemoteConfigConstant.key_image_url_android, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_icon_url_android, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_show_bool_android, "true");
        defaults.Add(RemoteConfigConstant.key_store_url_ios, "860507942,1040462294");
        defaults.Add(RemoteConfigConstant.key_image_url_ios, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_icon_url_ios, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_show_bool_ios, "false");
        defaults.Add(RemoteConfigConstant.key_store_url_default, string.Empty);
        defaults.Add(RemoteConfigConstant.key_image_url_default, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_icon_url_default, "default0,default1");
        defaults.Add(RemoteConfigConstant.key_show_bool_default, "false");
        // Must run after every Add above, because it indexes defaults by each key it reads.
        SetValueDesign();
    }
    /// <summary>
    /// Reads each key from RemoteSettings with its stored default and writes the result back to the
    /// field the default came from. The outer casts match the getters' own return types; the inner
    /// casts unbox the dictionary values.
    /// </summary>
    private void SetValueDesign()
    {
        GameDesignParam.Instance.special_offer_max_pp = (int)RemoteSettings.GetInt(RemoteConfigConstant.special_offer_max_pp, (int)defaults[RemoteConfigConstant.special_offer_max_pp]);
        GameDesignParam.Instance.special_offer_session_pp = (int)RemoteSettings.GetInt(RemoteConfigConstant.special_offer_session_pp, (int)defaults[RemoteConfigConstant.special_offer_session_pp]);
        // special_offer_day_login is read with GetString, so both its default and the field it is
        // assigned to must be strings.
        GameDesignParam.Instance.special_offer_day_login = (string)RemoteSettings.GetString(RemoteConfigConstant.special_offer_day_login, (string)defaults[RemoteConfigConstant.special_offer_day_login]);

        GameDesignParam.Instance._timeShowAdsAfterGame = (float)RemoteSettings.GetFloat(RemoteConfigConstant.android_time_show_ads, (float)defaults[RemoteConfigConstant.android_time_show_ads]);
        GameDesignParam.Instance.vip_max_coin = (int)RemoteSettings.GetInt(RemoteConfigConstant.vip_max_coin, (int)defaults[RemoteConfigConstant.vip_max_coin]);
        GameDesignParam.Instance.vip_max_star = (int)RemoteSettings.GetInt(RemoteConfigConstant.vip_max_star, (int)defaults[RemoteConfigConstant.vip_max_star]);
        GameDesignParam.Instance.vip_max_day = (int)RemoteSettings.GetInt(RemoteConfigConstant.vip_max_day, (int)defaults[RemoteConfigConstant.vip_max_day]);
        GameDesignParam.Instance.daily_reward_time_reset = (int)RemoteSettings.GetInt(RemoteConfigConstant.daily_reward_time_reset, (int)defaults[RemoteConfigConstant.daily_reward_time_reset]);
        GameDesignParam.Instance.star_revive_start = (int)RemoteSettings.GetInt(RemoteConfigConstant.star_revive_start, (int)defaults[RemoteConfigConstant.star_revive_start]);
        GameDesignParam.Instance.star_revive_increase = (int)RemoteSettings.GetInt(RemoteConfigConstant.star_revive_increase, (int)defaults[RemoteConfigConstant.star_revive_increase]);

        // Replaces each pack's JSON text in place by list index; the key-to-index pairing matches
        // Initialize entry for entry.
        PromotionConfig.Instance._promtion._listPromotion[0]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Head_Start_Pack, (string)defaults[RemoteConfigConstant.sdn_Head_Start_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[1]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Double_Head_Start_Pack, (string)defaults[RemoteConfigConstant.sdn_Double_Head_Start_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[2]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Coin_Magnet_Pack, (string)defaults[RemoteConfigConstant.sdn_Coin_Magnet_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[3]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Double_Coin_Magnet_Pack, (string)defaults[RemoteConfigConstant.sdn_Double_Coin_Magnet_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[4]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Slo_Mo_Pack, (string)defaults[RemoteConfigConstant.sdn_Slo_Mo_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[5]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Double_Slo_Mo_Pack, (string)defaults[RemoteConfigConstant.sdn_Double_Slo_Mo_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[6]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Score_Doubler_Pack, (string)defaults[RemoteConfigConstant.sdn_Score_Doubler_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[7]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Double_Score_Doubler_Pack, (string)defaults[RemoteConfigConstant.sdn_Double_Score_Doubler_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[8]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Best_Price_Pack, (string)defaults[RemoteConfigConstant.sdn_Best_Price_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[9]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Double_Best_Price_Pack, (string)defaults[RemoteConfigConstant.sdn_Double_Best_Price_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[10]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Best_Seller_Pack, (string)defaults[RemoteConfigConstant.sdn_Best_Seller_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[11]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Coin_Tripler_Pack, (string)defaults[RemoteConfigConstant.sdn_Coin_Tripler_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[12]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Star_Doubler_Pack, (string)defaults[RemoteConfigConstant.sdn_Star_Doubler_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[13]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Remove_Ads_Pack, (string)defaults[RemoteConfigConstant.sdn_Remove_Ads_Pack]);
        PromotionConfig.Instance._promtion._listPromotion[14]._strJson = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_Collector_Pack, (string)defaults[RemoteConfigConstant.sdn_Collector_Pack]);
        PromotionConfig.Instance._promtion._strJsonDailyFlow = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_daily_flow, (string)defaults[RemoteConfigConstant.sdn_daily_flow]);
        PromotionConfig.Instance._promtion._strJsonRetentionFlow = (string)RemoteSettings.GetString(RemoteConfigConstant.sdn_retention_flow, (string)defaults[RemoteConfigConstant.sdn_retention_flow]);
        // Called once, after every promotion string is replaced, so DataSave sees the final values
        // for all 15 packs and both flows.
        PromotionConfig.Instance.DataSave(true);
    }
}
