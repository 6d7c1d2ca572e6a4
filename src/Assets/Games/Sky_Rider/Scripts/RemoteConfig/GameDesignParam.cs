// The game's tuning values. The remote-config ones (VIP, special offer, revive, ads) start from the design data
// or a plain default and are then overwritten by RemoteConfigController; LoadDefalutValue resets the in-play tuning.
public class GameDesignParam
{
    private static GameDesignParam _this;

    public static GameDesignParam Instance
    {
        get { return _this ?? (_this = new GameDesignParam()); }
    }

    public int vip_max_coin;
    public int vip_max_star;
    public int vip_max_day;
    public int special_offer_session_pp;
    public int special_offer_max_pp;
    public string special_offer_day_login = "";
    public int daily_reward_time_reset;
    public int star_revive_start = 1;
    public int star_revive_increase = 1;
    public float _timeShowAdsAfterGame = 180f;

    public float _speedSlowOnAir;
    public float _speedSlowOnGround;
    public float _timeScaleSlow;
    public float _timeFixedUpdate;
    public float _timeSlowMotion; // set from the power-up's level when slow motion starts
    public float _speed;
    public float _targetDistance;
    public float _a;
    public float _timeDelayHintSlo;

    private GameDesignParam()
    {
        var vip = GameDesign.Instance._FileSkyDance_VIPAccess._SheetVIP1._propertyDetail[0];
        vip_max_coin = vip.total_coin;
        vip_max_star = vip.total_star;
        vip_max_day = vip.days_of_access;

        var offer = GameDesign.Instance._FileSkyDance_SpecialOffer._Sheetparam._propertyDetail[0];
        special_offer_session_pp = offer.session_pop_up;
        special_offer_max_pp = offer.pop_up_max_time;

        LoadDefalutValue();
    }

    public void LoadDefalutValue()
    {
        // slow motion (Timeshift): acceleration kept, time scale, physics step
        _speedSlowOnAir = 0.5f;
        _speedSlowOnGround = 0.5f;
        _timeScaleSlow = 0.5f;
        _timeFixedUpdate = 0.02f;
        // coins flying to the character under the magnet: start speed, catch distance, speed-up per frame
        _speed = 10f;
        _targetDistance = 0.5f;
        _a = 1.1f;
        _timeDelayHintSlo = 3f;
    }
}
