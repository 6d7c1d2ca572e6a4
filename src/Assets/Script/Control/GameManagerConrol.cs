/*
 * Runs the game's startup and then its per-frame loop. Until the static LoadComplete flag is set,
 * Update moves an integer state machine forward one step per frame. Its steps load save data,
 * initialise pools, HUD and camera, try Google, Facebook and Firebase sign-in, sync the save with
 * storage, register in-app products and finally reveal the scene. After loading, Update,
 * FixedUpdate and LateUpdate pass frame ticks to the character, camera and top HUD, handle the
 * back key and pending purchases, and tick one-second countdowns while the player is not in a run.
 * Each countdown stays off while its elapsed field is negative and is switched on by its public
 * StartUpdate method. Once a second it compares a saved end time with DateTime.Now, and a check
 * flag keeps its expiry action to a single run until the remaining time turns positive again.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Pine.Unity;
using UnityEngine.Purchasing;

public class GameManagerConrol : MonoBehaviour
{
    /// <summary>
    /// When false, Start turns off the Unity logger for the whole app, which silences every
    /// Debug.Log call, including those in the loading states.
    /// </summary>
    public bool _debugLog = false;
    [HideInInspector]
    public bool _weldenexAdsComplete;
    [HideInInspector]
    public bool _downloadIconComplete;
    /// <summary>
    /// Its icon field is the URL that SetIcon hands to DownloadIcon.
    /// </summary>
    public WeldenexAdsController.AdsInfo _adsInfo;
    /// <summary>
    /// Current loading step, 0 after StartLoading. Numbers with no case still advance by one per
    /// frame, so gaps act as one-frame pauses. For example, after case 80 finishes, the state walks
    /// through 81 to 97, one per frame, before case 98 runs.
    /// </summary>
    private int _stateLoading;
    /// <summary>
    /// Starts at 0. Case 40 sets it to 1 when the social phase is reached, and the offline branch
    /// of case 30 sets it to 2. Case 80 reports analytics step 4 only when it is 2.
    /// </summary>
    private int _passFacebook;
    /// <summary>
    /// Starts at 0. Case 50 sets it to 1 when Firebase login starts. It becomes 2 when the login is
    /// skipped, either offline or because no saved Facebook login exists, and case 80 reports
    /// analytics step 5 only for 2.
    /// </summary>
    private int _passFirebase;
    /// <summary>
    /// Assigned in Awake, before any Start runs. The nested TimePromotion writes _mustSaveDataGame
    /// through it, so promotions need this object to have woken.
    /// </summary>
    public static GameManagerConrol Instance = null;
    /// <summary>
    /// Static, so one value is shared by the whole process. While false, Update runs only
    /// WaitingLoadingUpdate; case 100 sets it to true, and StartLoading sets it back to false.
    /// </summary>
    public static bool LoadComplete = false;
    public bool _fullControl;
    /// <summary>
    /// Set to true by every countdown expiry action below and by TimePromotion after they change
    /// save data.
    /// </summary>
    private bool _mustSaveDataGame = false;
    /// <summary>
    /// Countdown accumulator shared in pattern by the other _timeElapsed fields: -1 stops the
    /// timer, its StartUpdate method sets 0, and each tick adds deltaTime until a check runs at one
    /// second.
    /// </summary>
    private float _timeElapsedStarRule = -1f;
    /// <summary>
    /// Keeps the cool-down expiry action to one run; _starRuleCheck2 does the same for the
    /// day-rollover reset.
    /// </summary>
    private bool _starRuleCheck;
    private bool _starRuleCheck2;
    private float _timeElapsedSaveOff = -1f;
    private bool _saveOffCheck;
    /// <summary>
    /// Read from remote settings in Awake. When false, case 30 skips Google sign-in and jumps
    /// straight to state 40.
    /// </summary>
    bool enable_auto_login = true;
    /// <summary>
    /// Created by InitTimePromo, which InitGame calls. AddTimePromo, HasPromo, UpdatePromo and
    /// GetTimeSpan use it without a null check, so InitTimePromo must have run before any of them
    /// is called.
    /// </summary>
    private List<TimePromotion> _listTimePromo;
    private float _timeElapsedSpecialEvent = -1f;
    private bool _specialEventCheck;
    private bool _specialEventCheck2;
    /// <summary>
    /// Remaining special-event time, recomputed once a second and negative after the end time has
    /// passed.
    /// </summary>
    public TimeSpan _timeSpecialEvent;
    private float _timeElapsedResetSpecialEvent = -1f;
    private bool _resetSpecialCheck;
    /// <summary>
    /// Time left until the special event's reset moment, recomputed each second while that timer
    /// runs.
    /// </summary>
    public TimeSpan _timeResetSpecialEvent;
    private float _timeElapsedDailyReward = -1f;
    private bool _dailyRewardCheck;
    /// <summary>
    /// Time left until the next daily reward, also pushed to the collect panel on each tick.
    /// </summary>
    public TimeSpan _timeSpanDailyReward;
    public TimeSpan _timeSpanVip14;
    /// <summary>
    /// Starts at -1, so the VIP countdown does nothing until StartUpdateVip14 sets it to 0.
    /// </summary>
    public float _timeElapsedVip14 = -1f;
    private bool _vip14Check;
    public Sprite _defaultAvatarSprite;
    /// <summary>
    /// Holds the main camera's culling mask while case 1 zeroes it, so nothing renders during
    /// loading; case 100 restores it.
    /// </summary>
    int cachedMaskcam = 1; 
    void Awake()
    {
        Instance = this;
        // GetBool returns the default of true when the remote key has no value.
        enable_auto_login = RemoteSettings.GetBool(RemoteConfigConstant.enable_auto_login, true);
    }

    /// <summary>
    /// Clears the ad, icon and social progress flags before the loader starts, so every launch
    /// begins from the same state.
    /// </summary>
    void Start()
    {
        _weldenexAdsComplete = false;
        _downloadIconComplete = false;
        _fullControl = false;
        _passFacebook = 0;
        _passFirebase = 0;
        if (!_debugLog)
        {
            // This switches off Unity's global logger, not logging for this class alone.
            Debug.unityLogger.logEnabled = false;
        }
        // State 0 has no case, so the first Update only advances the state to 1.
        StartLoading();
    }

    /// <summary>
    /// Calling this again restarts the whole loader from state 0 and stops the gameplay updates
    /// until case 100 runs again.
    /// </summary>
    private void StartLoading()
    {
        _stateLoading = 0;
        GameManagerConrol.LoadComplete = false;
    }

    public bool UseOptimize()
    {
        return true;
    }

    public bool IsDebug()
    {
        return false;
    }

    private void UpdateState()
    {
    }

    /// <summary>
    /// A case that calls this and leaves newStep false stays on the target for the next frame. If
    /// newStep is still true, the target is incremented as well: the server-newer path in case 40
    /// goes from 80 to 81, so case 80 does not run on that path.
    /// </summary>
    private void SetState(int x)
    {
        _stateLoading = x;
    }

    /// <summary>
    /// Called once per frame from Update. newStep defaults to true, so states with no case and
    /// cases that finish at once move to the next number. Waiting cases keep newStep false until
    /// their condition holds or jump with SetState.
    /// </summary>
    void WaitingLoadingUpdate()
    {
        bool newStep = true;
        switch (this._stateLoading)
        {
            case 1: // Camera
                LoadingControl.Instance.AddStatePercent(21, true);
                newStep = false;
                // Keeps the mask so case 100 can restore it, then hides every layer while the
                // scene is built.
                cachedMaskcam = Camera.main.cullingMask;
                Camera.main.cullingMask = 0;
                newStep = true;
                break;

            case 2: // SaveGame
                LoadingControl.Instance.AddStatePercent(22, true);
                newStep = false;
                Debug.Log("WaitingLoadingUpdate");
                // Loads saved data first, because later cases read SaveGame._this.dataSaveDetail,
                // for example the day-login update in case 5 and the shadow flag in case 28.
                SaveGame._this.DataLoad();
                newStep = true;
                break;

            case 5:
                LoadingControl.Instance.AddStatePercent(23, true);
                CoinPool._this.Init();
                TrophyManager._this.Init();
                SaveGame._this.dataSaveDetail._dayLogin.SetDayLogin();
                newStep = true;
                break;

            case 8: // PathMenu
                LoadingControl.Instance.AddStatePercent(24, true); //  PathMenu
                newStep = false;
                // Loads the Mars world config with the flag false. InitGame later loads the
                // player's current world with the flag true.
                SegmentManager._this.LoadSegmentWorldConfig(TextureManager.WorldMap.Mars_Map, false);
                newStep = true;
                break;

            case 10: // HighJump
                LoadingControl.Instance.AddStatePercent(25, true); //  HighJump
                newStep = false;
                HighJumpHintPool._this.Init();
                newStep = true;
                break;

            case 16: // SegmentManager
                LoadingControl.Instance.AddStatePercent(26, true); //  SegmentManager
                newStep = false;
                SegmentManager._this.Init();
                newStep = true;
                break;

            case 18: // CameraControl
                LoadingControl.Instance.AddStatePercent(27, true); //  CameraControl
                newStep = false;
                CameraControl._this.Init();
                newStep = true;
                break;

            case 20: // HudManager
                LoadingControl.Instance.AddStatePercent(28, true); //  HudManager
                newStep = false;
                HudManager._this.Init();
                newStep = true;
                break;

            case 22: // HudController
                LoadingControl.Instance.AddStatePercent(29, true); //  HudController
                newStep = false;
                HudController.Instance.Init();
                newStep = true;
                break;

            case 24: // MainTopHud
                LoadingControl.Instance.AddStatePercent(30, true);
                newStep = false;
                MainTopHud.Instance.Init();
                newStep = true;
                break;

            case 25: // RelicHudObject
                LoadingControl.Instance.AddStatePercent(31, true);
                newStep = false;
                RelicHudObject._this.Init();
                newStep = true;
                break;

            case 26:
                LoadingControl.Instance.AddStatePercent(32, true);
                newStep = false;
                Firebase_Analytics.Analytics_Init_Game_State(2);
                newStep = true;
                break;

            case 28:
                LoadingControl.Instance.AddStatePercent(33, true);
                newStep = false;
                // Applies the saved shadow setting before automatic quality detection runs in the
                // same step.
                MainCharacter._this.UpdateShadow(SaveGame._this.dataSaveDetail._isShadow);
                newStep = true;
                QualityManager.instance.AutoDetectAndChangeQuality();
                break;
            case 29: // InitGame เริ่มเกม
                LoadingControl.Instance.AddStatePercent(34, true);
                newStep = false;
                // Runs only after every subsystem above has been initialised, since InitGame uses
                // the segment manager, camera, HUD and character.
                InitGame();
                newStep = true;
                break;

            case 30: // Google Singin Manual
                LoadingControl.Instance.AddStatePercent(35, true);
                newStep = false;
                // With no network, the loader jumps to 80 and leaves newStep false, so case 80
                // runs next frame. Both social passes are marked as skipped, which makes case 80
                // report analytics steps 4 and 5.
                if (Application.internetReachability == NetworkReachability.NotReachable)
                {
                    SetState(80);
                    LoadingControl.Instance.AddStatePercent(80, true);
                    _passFacebook = 2;
                    _passFirebase = 2;
                }
                else
                {
                    Firebase_Analytics.Analytics_Init_Game_State(3);
                    // Cleared first, so it ends up true only through a successful sign-in
                    // callback.
                    SaveGame._this.dataSaveDetail._signInGoogle = false;
                    newStep = true;

                    // Starts a 60-second timeout that case 35 polls.
                    SocialController.Instance.StarCheckTimeOut(60);

                    if (enable_auto_login)
                    {
                        // Both outcomes jump to 40; success only records _signInGoogle. If the
                        // callback fires after this method has returned, the assignment to newStep
                        // no longer matters and only SetState takes effect. Meanwhile newStep is
                        // true here, so the machine moves on to 31 and then to case 35.
                        GoogleService._this.SignInManual((success) =>
                        {
                            Debug.Log("Google Singin Manual Success: " + success);
                            if (success)
                            {
                                SaveGame._this.dataSaveDetail._signInGoogle = true;
                                LoadingControl.Instance.AddStatePercent(40, true);
                                newStep = false;
                                SetState(40);
                            }
                            else
                            {
                                LoadingControl.Instance.AddStatePercent(40, true);
                                newStep = false;
                                SetState(40);
                            }
                        });
                    }
                    else
                    {
                        LoadingControl.Instance.AddStatePercent(40, true);
                        newStep = false;
                        SetState(40);
                    }
                }
                break;

            case 35:
                // Waits until the 60-second timeout expires, then advances through 36 to 39 to
                // case 40, unless the sign-in callback has already jumped to 40.
                newStep = false;
                if (SocialController.Instance.CheckTimeOut())
                {
                    newStep = true;
                    LoadingControl.Instance.AddStatePercent(40, true);
                }
                break;

            case 40: // Google Checker
                newStep = false;
                Debug.Log("State 40");
                // The server save is newer, so social login is skipped. SetState(80) with newStep
                // true lands on 81, so case 80's analytics are not sent and the state then counts
                // up to 98.
                if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew)
                {
                    newStep = true;

                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                else
                {
                    Firebase_Analytics.Analytics_Init_Game_State(4);
                    _passFacebook = 1;
                    Debug.Log("SaveGame._this.dataSaveDetail._isLoginFB: " + SaveGame._this.dataSaveDetail._isLoginFB);
                    // Facebook login is tried only when the save records an earlier Facebook
                    // login. A fresh 60-second timeout is started for case 45 to poll.
                    if (SaveGame._this.dataSaveDetail._isLoginFB)
                    {
                        Debug.Log("Social Login Facebook");
                        SocialController.Instance.LoginFacebook();
                        SocialController.Instance.StarCheckTimeOut(60);
                        LoadingControl.Instance.AddStatePercent(45, true);
                        SetState(45);
                    }
                    else
                    {
                        Debug.Log("Skip facebook login");
                        // Firebase login follows Facebook login, so without Facebook it counts as
                        // skipped.
                        _passFirebase = 2;
                        LoadingControl.Instance.AddStatePercent(80, true);
                        SetState(80);
                    }
                }
                break;

            case 45: // Facebook Checker
                Debug.Log("State 45");
                newStep = false;
                // Polls the Facebook state each frame. COMPLETE goes to 50, and CANCEL, ERROR or
                // an unlisted state go to 80. LOGIN keeps waiting until the timeout expires, then
                // goes to 80.
                if (FBController.Instance._stateLogin == SocialController.StateLogin.COMPLETE)
                {
                    Debug.Log("Social Login complete");
                    LoadingControl.Instance.AddStatePercent(50, true);
                    SetState(50);
                }
                else if (FBController.Instance._stateLogin == SocialController.StateLogin.CANCEL || FBController.Instance._stateLogin == SocialController.StateLogin.ERROR)
                {
                    Debug.Log("Social Login Error or Cancle");
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                else if (FBController.Instance._stateLogin == SocialController.StateLogin.LOGIN)
                {
                    if (SocialController.Instance.CheckTimeOut())
                    {
                        LoadingControl.Instance.AddStatePercent(80, true);
                        SetState(80);
                    }
                }
                else
                {
                    Debug.Log("Unhandled social controller");
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                break;

            case 50: // Firebase Login
                Debug.Log("State 50");
                newStep = false;
                // Starts the Firebase login with a new 60-second timeout. newStep is true, so
                // states 51 to 54 pass one per frame before case 55 checks the result.
                _passFirebase = 1;
                Firebase_Analytics.Analytics_Init_Game_State(5);
                SocialController.Instance.StarCheckTimeOut(60);
                SocialController.Instance.LoginFriebase();
                newStep = true;
                LoadingControl.Instance.AddStatePercent(55, true);
                break;

            case 55: // Firebase Login Checker
                Debug.Log("State 55");
                newStep = false;
                // On success, the timeout shrinks to 5 seconds for the user-record fetch that case
                // 60 polls. The user-creation check and the friend request start here, and the
                // state then advances through 56 to 59.
                if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.COMPLETE)
                {
                    newStep = true;
                    LoadingControl.Instance.AddStatePercent(60, true);
                    SocialController.Instance.StarCheckTimeOut(5);
                    Firebase_Data.Instance.CheckCreateUser(SocialController.Instance._myInfo);
                    Firebase_Data.Instance.GetFriend();
                }
                else if (Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.CANCEL || Firebase_Auth.Instance._stateLogin == SocialController.StateLogin.ERROR)
                {
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                else if (SocialController.Instance.CheckTimeOut())
                {
                    Firebase_Analytics.Analytics_Firebase_Authentication("Firebase_TimeOut");
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                break;

            case 60: // ดึงคะแนน Me
                Debug.Log("State 60");
                newStep = false;
                // NO_RECOD and SUCCESS both let loading continue; only the timeout aborts to 80.
                if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.NO_RECOD)
                {
                    newStep = true;
                    LoadingControl.Instance.AddStatePercent(65, true);
                }
                else if (Firebase_Data.Instance._stateLoadMe == Firebase_Data.StateInfo.SUCCESS)
                {
                    newStep = true;
                    LoadingControl.Instance.AddStatePercent(65, true);
                }
                else if (SocialController.Instance.CheckTimeOut())
                {
                    Firebase_Analytics.Analytics_Firebase_Database_GetME("GetMe_TimeOut");
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                break;

            case 65: // Create referent storage
                Debug.Log("State 65");
                newStep = false;
                // After this the state passes 66 to 69 and reaches the sync step at 70.
                Firebase_Storage.Instance.CreateReference();
                newStep = true;
                LoadingControl.Instance.AddStatePercent(70, true);
                break;

            case 70: // Sync data save
                Debug.Log("State 70");
                newStep = false;
                // Gives the save sync 15 seconds; case 75 polls _syncComplete against that
                // timeout.
                SocialController.Instance.StarCheckTimeOut(15);
                Firebase_Storage.Instance.SyncDataSave();
                newStep = true;
                LoadingControl.Instance.AddStatePercent(75, true);
                break;


            case 75: // Sync data save Checker
                Debug.Log("State 75");
                newStep = false;
                if (Firebase_Storage.Instance._syncComplete)
                {
                    // When the server copy won the sync, the HUD reloads from it before loading
                    // continues.
                    if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew)
                    {
                        HudManager._this.ReloadFormIClound();
                    }
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                else if (SocialController.Instance.CheckTimeOut())
                {
                    LoadingControl.Instance.AddStatePercent(80, true);
                    SetState(80);
                }
                break;


            case 80: // สถานะสำเร็จ
                Debug.Log("State 80");
                newStep = false;
                // Steps 4 and 5 are reported here only for skipped logins; otherwise cases 40 and
                // 50 have already reported them.
                if (_passFacebook == 2)
                {
                    Firebase_Analytics.Analytics_Init_Game_State(4);
                }
                if (_passFirebase == 2)
                {
                    Firebase_Analytics.Analytics_Init_Game_State(5);
                }
                newStep = true;
                LoadingControl.Instance.AddStatePercent(98, true);
                break;
            case 98:
                Debug.Log("State 98");
                newStep = false;
                // Unloads unreferenced assets and forces a garbage collection once, before the
                // scene is revealed.
                Resources.UnloadUnusedAssets();
                System.GC.Collect();
                newStep = true;
                LoadingControl.Instance.AddStatePercent(99, true);
                break;

            case 100: // เตรียมตัวเล่นเกม
                Debug.Log("State 100");
                newStep = false;
                HudController.Instance.SetOffBoost();
                // Respawns the level and restores the camera mask saved in case 1, so the scene
                // becomes visible in this step.
                SegmentManager._this.Respawn(false);
                Camera.main.cullingMask = cachedMaskcam;

                Firebase_Analytics.Analytics_Init_Game_State(6);
                // During an unfinished tutorial, the top corner HUD is played out and the
                // enter-game transition is set.
                if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
                {
                    HudController.Instance.PlayOut_TopLeft();
                    HudController.Instance.PlayOut_TopRight();
                    HudController.Instance.SetOut_Enter_Game();
                }
                // Products are registered only now, after sign-in and sync are done.
                this.InitIAPPurchase();
                CameraControl._this.BeginRotate();
                LoadingControl.Instance.AddStatePercent(100, true);
                SaveGame._this.dataSaveDetail._beginShowAds = true;
                // From the next frame on, Update stops calling this method and runs the gameplay
                // branch.
                GameManagerConrol.LoadComplete = true;

                // Resets resultSyn to NotSupport, so later checks of it no longer see ServerIsNew.
                if (Firebase_Storage.Instance.resultSyn == SaveGame.SynResult.ServerIsNew)
                {
                    LoadingMini.Instance.SetOutLoading();
                    Firebase_Storage.Instance.resultSyn = SaveGame.SynResult.NotSupport;
                }

                CrossPromotionPopup._this.CheckAndLoad();
                CrossPromotionPopup._this.OpenPopupFirstTime();
                break;
        }

        if (newStep)
        {
            this._stateLoading++;
            this.UpdateState();
        }
    }

    /// <summary>
    /// Registers every shop-sheet product and every promotion product with IAPPurchasing, then
    /// initialises purchasing once.
    /// </summary>
    void InitIAPPurchase()
    {
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Shop._SheetIAP.totalData; i++)
        {
            GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail _packageDetail = GameDesign.Instance._FileSkyDance_Shop._SheetIAP._propertyDetail[i];
            ProductType _type = ProductType.NonConsumable;
            // Product_Type 1 is consumable and 0 is non-consumable; any other value keeps the
            // NonConsumable default.
            switch (_packageDetail.Product_Type)
            {
                case 1:
                    _type = ProductType.Consumable;
                    break;
                case 0:
                    _type = ProductType.NonConsumable;
                    break;
            }
            // IDs maps the shared Store_ID to the separate Apple App Store and Google Play
            // identifiers.
            IAPPurchasing._this.AddProduct(_packageDetail.Store_ID, _type, new IDs { { _packageDetail.Apple_ID, AppleAppStore.Name }, { _packageDetail.Google_ID, GooglePlay.Name } });
        }

        for (int i = 0; i < PromotionConfig.Instance._promotionDetail.Length; i++)
        {
            PromotionConfig.PromotionDetail _packageDetail = PromotionConfig.Instance._promotionDetail[i];
            ProductType _type = ProductType.Consumable;
            // Promotions default to consumable; only Remove_Ads and Collector_Pack are registered
            // as non-consumable.
            if (_packageDetail._type == PromotionConfig.Promotion.Remove_Ads || _packageDetail._type == PromotionConfig.Promotion.Collector_Pack)
            {
                _type = ProductType.NonConsumable;
            }
            IAPPurchasing._this.AddProduct(_packageDetail._storeID, _type, new IDs { { _packageDetail._appleID, AppleAppStore.Name }, { _packageDetail._googleID, GooglePlay.Name } });
        }
        // Called once, after both loops, so initialisation covers every product added above.
        IAPPurchasing._this.InitializeProductPurchasing();
    }

    /// <summary>
    /// Sets up the playable menu state from the loaded save: world, tutorial, character, sound,
    /// touch, promotion timers and control type.
    /// </summary>
    void InitGame()
    {
        GameDesignParam.Instance.LoadDefalutValue();

        SegmentManager._this.LoadSegmentWorldConfig(SaveGame._this.GetCurrentWorldPlay(), true);
        CloudConfig.Instance.SwitchMap(SaveGame._this.GetCurrentWorldPlay());
        // The tutorial is switched on for every tutorial state except Complete.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            TutorialControl._this.ConfigTutorialState(false);
        }
        else
        {
            TutorialControl._this.ConfigTutorialState(true);
        }

        MainCharacter._this.Init();
        CameraControl._this.BeginRotate();

        MainTopHud.Instance.UpdateCoinScoreStar();
        SoundBackGroundManager._this.SetMusicStatus(SaveGame._this.dataSaveDetail.isMusicOn);
        CharacterSoundPlay._this.SetSoundStatus(SaveGame._this.dataSaveDetail.isSoundOn);
        SoundBackGroundManager._this.SetBackgroundMusicMainMenu();

        TouchControl._this.SetTouchControlCanTouch(true);

        // Builds the promotion timers from saved flows; this must precede any AddTimePromo call.
        InitTimePromo();

        // If the retention offer is something the player already owns, the flow is marked BOUGHT:
        // the collector flag for Collector_Pack, premium for Remove_Ads. Other promotion types are
        // left as they are.
        switch (SaveGame._this.dataSaveDetail._retentionFlow._typePromo)
        {
            case PromotionConfig.Promotion.Collector_Pack:
                if (SaveGame._this.dataSaveDetail._isCollector)
                {
                    if (SaveGame._this.dataSaveDetail._retentionFlow._state != SaveGame.RetensionFlow.Status.BOUGHT)
                    {
                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                }
                break;

            case PromotionConfig.Promotion.Remove_Ads:
                if (SaveGame._this.dataSaveDetail.isPremium)
                {
                    if (SaveGame._this.dataSaveDetail._retentionFlow._state != SaveGame.RetensionFlow.Status.BOUGHT)
                    {
                        SaveGame._this.dataSaveDetail._retentionFlow._state = SaveGame.RetensionFlow.Status.BOUGHT;
                    }
                }
                break;
        }

        HudController.Instance.InitMidHud();

        // A finished tutorial uses ControlType1; every other tutorial state uses ControlType3.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
            MainCharacter._this.OnSwitchControlType(MainCharacter.enumCharacterTypeControl.ControlType1);
        else
            MainCharacter._this.OnSwitchControlType(MainCharacter.enumCharacterTypeControl.ControlType3);
    }

    // Update is called once per frame
    void Update()
    {
        // Until loading completes, only the loader state machine runs; none of the gameplay calls
        // below run.
        if (!LoadComplete)
        {
            WaitingLoadingUpdate();
        }
        else
        {
            float deltaTime = Time.deltaTime;
            // The null checks let a frame pass when the character or trophy manager is absent.
            if (MainCharacter._this != null)
            {
                MainCharacter._this.MainCharacterUpdate(deltaTime);
            }
            if (TrophyManager._this != null)
            {
                TrophyManager._this.UpdateChestTimer(deltaTime);
            }

            // The ads timer accumulates only for users flagged in the save, and it does so during
            // play as well as in menus.
            if (SaveGame._this.dataSaveDetail.isNewUserApr2017)
            {
                SaveGame._this.dataSaveDetail._timeShowAds += deltaTime;
            }

            // The cross-promotion popup closes first. In a pausable run with a living character, a
            // finished tutorial pauses and an unfinished one asks to quit. Every other case goes
            // to the general back-key handler.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (CrossPromotionPopup._this.gameObject.activeInHierarchy)
                {
                    CrossPromotionPopup._this.ClosePopup();
                }
                else if (HudController.Instance._isPlayGame && HudController.Instance._canPause && !MainCharacter._this.IsDie())
                {
                    if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
                    {
                        HudQuestInGame.Instance.ForceCloseQuestHud();
                        HudController.Instance.OnButtonPauseClick();
                    }
                    else
                    {
                        HudQuestInGame.Instance.ForceCloseQuestHud();
                        HudController.Instance.InitDialog(Dialog.TypeDialog.Quit_Game, "Are you sure?", "Do you want to quit this game?" , null, null, true, true, "No","Yes");
                    }
                }
                else
                {
                    HudController.Instance.OnButtonAndroidBackKey();
                }
            }


            // A purchase flagged on HudController is performed once here, then the flag is cleared
            // and the mini loader hidden.
            if (HudController.Instance._addBuyIAP)
            {
                HudController.Instance.BuyIAPProduct(HudController.Instance._ProductID);
                HudController.Instance._addBuyIAP = false;
                LoadingMini.Instance.SetOutLoading();
            }

            // Menu countdowns tick only outside a run. During a run, only the promotion timers
            // tick, and only while a Promotion dialog is open.
            if (!HudController.Instance._isPlayGame)
            {
                UpdateTimeSpecialOffer(deltaTime);
                UpdateTimeSaveoff(deltaTime);
                UpdateTimeStarRule(deltaTime);
                UpdateTimeSpecialEvent(deltaTime);
                UpdateTimeResetSpecialEvent(deltaTime);
                UpdateTimeDailyReward(deltaTime);
                UpdateTimeVip14(deltaTime);

                HudController.Instance.UpdateAppear();
            }
            else
            {
                if (HudController.Instance._dialog != null && HudController.Instance._dialog.gameObject.activeSelf && 
                    HudController.Instance._dialog._type == Dialog.TypeDialog.Promotion)
                {
                    UpdateTimeSpecialOffer(deltaTime);
                }
            }
        }
    }

    /// <summary>
    /// Forwards the physics step to the character only after loading has completed.
    /// </summary>
    void FixedUpdate()
    {
        if (!LoadComplete)
        {
            return;
        }
        if (MainCharacter._this != null)
        {
            MainCharacter._this.MainCharacterFixedUpdate(Time.fixedDeltaTime);
        }
    }

    /// <summary>
    /// LateUpdate runs after every Update of the frame, so the camera and top HUD work from this
    /// frame's character update.
    /// </summary>
    void LateUpdate()
    {
        if (!LoadComplete)
        {
            return;
        }
        if (CameraControl._this != null)
            CameraControl._this.CameraLateUpdate();
        if (MainTopHud.Instance != null)
            MainTopHud.Instance.TopHudLateUpdate();
    }

    #region StarRule
    /// <summary>
    /// Only a star rule in COOL_DOWN is tracked. When _timeNext has passed, the rule is set active
    /// and NONE, once; later ticks then return at the state check.
    /// </summary>
    private void UpdateTimeStarRule(float _deltaTime)
    {
        if (_timeElapsedStarRule < 0) return;

        _timeElapsedStarRule += _deltaTime;

        if (_timeElapsedStarRule >= 1f)
        {
            _timeElapsedStarRule = 0f;
            if (SaveGame._this.dataSaveDetail._starRule._state == SaveGame.StarRule.State.COOL_DOWN)
            {
                if ((SaveGame._this.dataSaveDetail._starRule._timeNext - DateTime.Now).TotalSeconds <= 0)
                {
                    if (!_starRuleCheck)
                    {
                        SaveGame._this.dataSaveDetail._starRule._active = true;
                        SaveGame._this.dataSaveDetail._starRule._state = SaveGame.StarRule.State.NONE;

                        _mustSaveDataGame = true;
                        _starRuleCheck = true;
                    }
                    return;
                }
                else
                {
                    _starRuleCheck = false;
                }
            }
            else
            {
                return;
            }

            // Reached only while the cool-down is still running, and it compares day-of-month
            // numbers alone. For example, Now on the 30th and _timeNext on the 2nd of the next
            // month gives 30 > 2, so the rule resets.
            if (DateTime.Now.Day > SaveGame._this.dataSaveDetail._starRule._timeNext.Day)
            {
                if (!_starRuleCheck2)
                {
                    SaveGame._this.dataSaveDetail._starRule.Reset();

                    _mustSaveDataGame = true;
                    _starRuleCheck2 = true;
                }
            }
            else
            {
                _starRuleCheck2 = false;
            }
        }
    }
    /// <summary>
    /// Clears both checks and starts the timer, so the first evaluation comes after one second of
    /// menu time.
    /// </summary>
    public void StartUpdateTimeStarRule()
    {
        _timeElapsedStarRule = 0f;
        _starRuleCheck = false;
        _starRuleCheck2 = false;
    }
    #endregion

    #region SaveOff
    /// <summary>
    /// Once the weekly event's end time has passed and the event is no longer enabled, this removes
    /// the main-menu save-off panel and marks the save, once.
    /// </summary>
    private void UpdateTimeSaveoff(float _deltaTime)
    {
        if (this._timeElapsedSaveOff < 0f)
        {
            return;
        }
        this._timeElapsedSaveOff += _deltaTime;
        if (this._timeElapsedSaveOff >= 1f)
        {
            this._timeElapsedSaveOff = 0f;
            if ((double)(SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).TotalSeconds <= 0.0)
            {
                if (SaveGame._this.dataSaveDetail._weeklyEvent.IsEnable() || this._saveOffCheck)
                {
                    return;
                }
                if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudWeeklySaveOff != null)
                {
                    UnityEngine.Object.Destroy(HudController.Instance._hudWeeklySaveOff.gameObject);
                    HudController.Instance._hudWeeklySaveOff = null;
                }
                this._mustSaveDataGame = true;
                this._saveOffCheck = true;
                return;
            }
            // Time still remaining clears the check, so a later expiry can act again.
            this._saveOffCheck = false;
        }
    }

    /// <summary>
    /// Stops the timer, then restarts it only on a Monday with less than a day left. TimeSpan.Days
    /// truncates toward zero, so 23 hours left gives 0, and an already negative span gives 0 or
    /// less.
    /// </summary>
    public void StartUpdateSaveOff()
    {
        this._timeElapsedSaveOff = -1f;
        if (DateTime.Now.DayOfWeek == DayOfWeek.Monday && (SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).Days <= 0)
        {
            this._timeElapsedSaveOff = 0f;
            this._saveOffCheck = false;
        }
    }
    #endregion

    #region SpecialOffer
    /// <summary>
    /// Sets the two main-menu badges from the saved flags, then adds a timer for the daily flow if
    /// it is enabled and for the retention flow if its state is not NONE.
    /// </summary>
    private void InitTimePromo()
    {
        if (_listTimePromo == null) _listTimePromo = new List<TimePromotion>();

        if (SaveGame._this.dataSaveDetail._notifyPromo)
        {
            HudMainMenu.Instance._notify.gameObject.SetActive(true);
        }
        else
        {
            HudMainMenu.Instance._notify.gameObject.SetActive(false);
        }
        if (SaveGame._this.dataSaveDetail._notifyDancer)
        {
            HudMainMenu.Instance._notifyDancer.gameObject.SetActive(true);
        }
        else
        {
            HudMainMenu.Instance._notifyDancer.gameObject.SetActive(false);
        }

        if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable())
        {
            TimePromotion _timePromo = new TimePromotion();
            // Start sets elapsed to 1, so the first Update computes the remaining time at once.
            _timePromo.Start(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, SaveGame._this.dataSaveDetail._dailyFlow._timeEnd);
            _listTimePromo.Add(_timePromo);
        }

        if (SaveGame._this.dataSaveDetail._retentionFlow._state != SaveGame.RetensionFlow.Status.NONE)
        {
            TimePromotion _timePromo = new TimePromotion();
            _timePromo.Start(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, SaveGame._this.dataSaveDetail._retentionFlow._timeEnd);
            _listTimePromo.Add(_timePromo);
        }
    }


    /// <summary>
    /// Keeps one entry per promotion type: a type already present is restarted with the new end
    /// time instead of added again.
    /// </summary>
    public void AddTimePromo(PromotionConfig.Promotion type, DateTime timeEnd)
    {
        if (!HasPromo(type))
        {
            TimePromotion _timePromo = new TimePromotion();
            _timePromo.Start(type, timeEnd);
            _listTimePromo.Add(_timePromo);
        }
        else
        {
            UpdatePromo(type, timeEnd);
        }
    }

    bool HasPromo(PromotionConfig.Promotion type)
    {
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                return true;
            }
        }

        return false;
    }

    void UpdatePromo(PromotionConfig.Promotion type, DateTime timeEnd)
    {
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                _listTimePromo[i].Start(type, timeEnd);
                break;
            }
        }
    }

    /// <summary>
    /// Returns the first matching entry's remaining time as of its last one-second tick. A type
    /// with no entry returns a zero TimeSpan.
    /// </summary>
    public TimeSpan GetTimeSpan(PromotionConfig.Promotion type)
    {
        TimeSpan _timeSpan = new TimeSpan();
        for (int i = 0; i < _listTimePromo.Count; i++)
        {
            if (_listTimePromo[i]._type == type)
            {
                _timeSpan = _listTimePromo[i]._timeSpanSpecialOffer;
                break;
            }
        }
        return _timeSpan;
    }

    /// <summary>
    /// After ticking every promotion, the badges change only when their active state disagrees with
    /// _notifyPromo. The shop badge follows them only while the shop is open.
    /// </summary>
    private void UpdateTimeSpecialOffer(float _deltaTime)
    {
        if (_listTimePromo != null)
        {
            for (int i = 0; i < _listTimePromo.Count; i++)
            {
                _listTimePromo[i].Update(_deltaTime);
            }
        }

        if (!HudMainMenu.Instance._notify.gameObject.activeSelf)
        {
            if (SaveGame._this.dataSaveDetail._notifyPromo)
            {
                HudMainMenu.Instance._notify.gameObject.SetActive(true);

                if (HudShopNew.Instance != null && HudShopNew.Instance.gameObject.activeSelf)
                {
                    HudShopNew.Instance._notify.gameObject.SetActive(true);
                }
            }
        }
        else if (!SaveGame._this.dataSaveDetail._notifyPromo)
        {
            HudMainMenu.Instance._notify.gameObject.SetActive(false);

            if (HudShopNew.Instance != null && HudShopNew.Instance.gameObject.activeSelf)
            {
                HudShopNew.Instance._notify.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Restarts every entry with its existing type and end time, forcing a recompute on the next
    /// tick.
    /// </summary>
    public void StartUpdateSpecialOffer()
    {
       if (_listTimePromo != null)
        {
            for (int i = 0; i < _listTimePromo.Count; i++)
            {
                _listTimePromo[i].Start();
            }
        }
    }

    /// <summary>
    /// One countdown per promotion type. It stays idle at -1 until a Start call; after that it
    /// keeps ticking, and _specialOfferCheck keeps its expiry action to a single run.
    /// </summary>
    public class TimePromotion
    {
        public PromotionConfig.Promotion _type;
        public TimeSpan _timeSpanSpecialOffer;
        private bool _specialOfferCheck;
        private DateTime _timeEnd;
        private float _timeElapsedSpecialOffer = -1;

        public TimePromotion()
        {
            this._timeElapsedSpecialOffer = -1f;
            this._specialOfferCheck = false;
        }

        public void Start(PromotionConfig.Promotion type, DateTime timeEnd)
        {
            this._timeEnd = timeEnd;
            _type = type;
            // Starting at 1 means the next Update passes the one-second check at once, for example
            // 1 + 0.016 ≥ 1.
            this._timeElapsedSpecialOffer = 1f;
            this._specialOfferCheck = false;
        }

        public void Start()
        {
            this._timeElapsedSpecialOffer = 1f;
            this._specialOfferCheck = false;
        }

        public void Update(float _deltaTime)
        {
            if (this._timeElapsedSpecialOffer < 0)
            {
                return;
            }
            this._timeElapsedSpecialOffer += _deltaTime;

            if (this._timeElapsedSpecialOffer >= 1f)
            {

                // Stored publicly, which is what GetTimeSpan returns.
                this._timeSpanSpecialOffer = this._timeEnd - DateTime.Now;

                this._timeElapsedSpecialOffer = 0f;

                if ((double)this._timeSpanSpecialOffer.TotalSeconds <= 0.0)
                {
                    if (this._specialOfferCheck)
                    {
                        return;
                    }
                    // Closes every saved flow that uses this promotion type, so both close if both
                    // match.
                    if (SaveGame._this.dataSaveDetail._dailyFlow._typePromo == this._type)
                    {
                        SaveGame._this.dataSaveDetail._dailyFlow.Close();
                    }
                    if (SaveGame._this.dataSaveDetail._retentionFlow._typePromo == this._type)
                    {
                        SaveGame._this.dataSaveDetail._retentionFlow.Close();
                    }
                    // The daily and retention panels are destroyed only when the main menu is the
                    // last screen; elsewhere they stay.
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudDailyFlow != null && this._type == HudController.Instance._hudDailyFlow._typePromo)
                    {
                        UnityEngine.Object.Destroy(HudController.Instance._hudDailyFlow.gameObject);
                        HudController.Instance._hudDailyFlow = null;
                    }
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudRetentionFlow != null && this._type == HudController.Instance._hudRetentionFlow._typePromo)
                    {
                        UnityEngine.Object.Destroy(HudController.Instance._hudRetentionFlow.gameObject);
                        HudController.Instance._hudRetentionFlow = null;
                    }
                    // Reaches the manager through the static Instance, so the manager's Awake must
                    // have run.
                    GameManagerConrol.Instance._mustSaveDataGame = true;
                    this._specialOfferCheck = true;
                    return;
                }
                else
                {
                    // While time remains, the countdown is pushed to every visible widget showing
                    // this type: the daily and retention panels, an open promotion dialog and the
                    // promos list.
                    this._specialOfferCheck = false;

                    if (HudController.Instance._hudDailyFlow != null && this._type == HudController.Instance._hudDailyFlow._typePromo)
                    {
                        HudController.Instance._hudDailyFlow.UpdateTimeCoolDown(this._timeSpanSpecialOffer);
                    }

                    if (HudController.Instance._hudRetentionFlow != null && this._type == HudController.Instance._hudRetentionFlow._typePromo)
                    {
                        HudController.Instance._hudRetentionFlow.UpdateTimeCoolDown(this._timeSpanSpecialOffer);
                    }

                    // The dialog content is cast to DialogOffer, so a Promotion dialog holding any
                    // other type would throw InvalidCastException.
                    if (this._type == HudController.Instance._typePromo && HudController.Instance._dialog != null && HudController.Instance._dialog.gameObject.activeSelf && HudController.Instance._dialog._type == Dialog.TypeDialog.Promotion)
                    {
                        ((DialogOffer)HudController.Instance._dialog.GetDialog()).UpdateTimeCoolDown(this._timeSpanSpecialOffer);
                    }

                    if (HudPromos.Instance != null && HudPromos.Instance.gameObject.activeSelf)
                    {
                        for (int i = 0; i < HudPromos.Instance._listPromo.Count; i++)
                        {
                            if (this._type == HudPromos.Instance._listPromo[i]._typePromo)
                            {
                                HudPromos.Instance._listPromo[i].UpdateTimeCoolDown(this._timeSpanSpecialOffer);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region SpecialEvent
    /// <summary>
    /// Once a second this refreshes the special-event countdown and the main-menu panel's time
    /// text.
    /// </summary>
    private void UpdateTimeSpecialEvent(float _deltaTime)
    {
        if (_timeElapsedSpecialEvent < 0) return;

        _timeElapsedSpecialEvent += _deltaTime;

        if (_timeElapsedSpecialEvent >= 1f)
        {
            _timeElapsedSpecialEvent = 0f;

            _timeSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;

            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudWeeklyEvent != null)
            {
                HudController.Instance._hudWeeklyEvent.GetStringTime(_timeSpecialEvent);
            }

            // At expiry one of two outcomes runs, each with its own check flag. If the event is no
            // longer enabled, the main-menu panel is removed and the save is marked; if it is
            // still enabled, the panel is reconfigured once.
            if (_timeSpecialEvent.TotalSeconds <= 0)
            {
                if (!SaveGame._this.dataSaveDetail._specialEvent.IsEnable())
                {
                    if (!_specialEventCheck)
                    {
                        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudWeeklyEvent != null)
                        {
                            Destroy(HudController.Instance._hudWeeklyEvent.gameObject);
                            HudController.Instance._hudWeeklyEvent = null;
                        }

                        _mustSaveDataGame = true;
                        _specialEventCheck = true;
                    }
                }
                else
                {
                    if (!_specialEventCheck2)
                    {
                        if (HudController.Instance._hudWeeklyEvent != null)
                        {
                            HudController.Instance._hudWeeklyEvent.ConfigValue();
                        }

                        _specialEventCheck2 = true;
                    }
                }
            }
            else
            {
                // A positive remaining time clears both checks.
                _specialEventCheck = false;
                _specialEventCheck2 = false;
            }
        }
    }

    /// <summary>
    /// Stops the timer, then restarts it only on a Monday or Sunday when the weekly event's end is
    /// less than a day away, with TimeSpan.Days truncated toward zero.
    /// </summary>
    public void StartUpdateTimeSpecialEvent()
    {
        _timeElapsedSpecialEvent = -1f;
        if ((DateTime.Now.DayOfWeek == DayOfWeek.Monday || DateTime.Now.DayOfWeek == DayOfWeek.Sunday) && (SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now).Days <= 0)
        {
            _specialEventCheck = false;
            _specialEventCheck2 = false;
            _timeElapsedSpecialEvent = 0f;
        }
    }
    #endregion

    #region ResetSpecial
    /// <summary>
    /// The reset countdown is shown only while the event screen is the last screen.
    /// </summary>
    private void UpdateTimeResetSpecialEvent(float _deltaTime)
    {
        if (_timeElapsedResetSpecialEvent < 0) return;

        _timeElapsedResetSpecialEvent += _deltaTime;

        if (_timeElapsedResetSpecialEvent >= 1f)
        {
            _timeElapsedResetSpecialEvent = 0f;

            _timeResetSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeResetDay - DateTime.Now;

            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._SCREEN_EVENT && HudController.Instance._hudEventPlaying != null)
            {
                HudController.Instance._hudEventPlaying.UpdateTimeCoolDown(_timeResetSpecialEvent);
            }

            if (_timeResetSpecialEvent.TotalSeconds <= 0)
            {
                if (!_resetSpecialCheck)
                {
                    // When the reset time arrives, free play is granted unless CheckFreeOnSunday
                    // returns true. The event panel is then reconfigured if the main menu is the
                    // last screen, and the save is marked, once.
                    if (!SaveGame._this.dataSaveDetail._specialEvent.CheckFreeOnSunday())
                    {
                        SaveGame._this.dataSaveDetail._specialEvent.SetPlayFree();
                    }
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudEventPlaying != null)
                    {
                        HudController.Instance._hudEventPlaying.Config();
                    }

                    _mustSaveDataGame = true;
                    _resetSpecialCheck = true;
                }
                
            }
            else
            {
                _resetSpecialCheck = false;
            }

            
        }
    }

    /// <summary>
    /// Clears the check and starts ticking; the first evaluation comes after one second.
    /// </summary>
    public void StartUpdateTimeRestSpecialEvent()
    {
        _resetSpecialCheck = false;
        _timeElapsedResetSpecialEvent = 0f;
    }
    #endregion

    /// <summary>
    /// Does nothing until the ads info is ready. Each call starts a new download for the given
    /// image.
    /// </summary>
    public void SetIcon(Image icon)
    {
        if (_weldenexAdsComplete)
        {
            StartCoroutine(DownloadIcon(icon, _adsInfo.icon));
        }
    }

    /// <summary>
    /// Yields until the request finishes. Only a download with bytes becomes a sprite covering the
    /// whole texture with a centred pivot, sized to native size. An exception is logged and leaves
    /// _downloadIconComplete unchanged.
    /// </summary>
    IEnumerator DownloadIcon(Image icon, string url)
    {
        // Start a download of the given URL
        WWW www = new WWW(url);

        // yield until it's done
        yield return www;

        if (www.isDone && www.bytesDownloaded > 0)
        {
            try
            {
                icon.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height), new Vector2(0.5f, 0.5f));
                icon.SetNativeSize();
                _downloadIconComplete = true;
            }
            catch (Exception e)
            {
                Debug.Log("DownloadAvatar: " + e.ToString());
            }
        }
    }

    #region DailyReward
    /// <summary>
    /// Pushes the countdown to the collect panel every second on any screen. At expiry the reward
    /// is set to ACTIVE once, and the panel is reconfigured if the main menu is the last screen.
    /// </summary>
    private void UpdateTimeDailyReward(float _deltaTime)
    {
        if (_timeElapsedDailyReward < 0) return;

        _timeElapsedDailyReward += _deltaTime;

        if (_timeElapsedDailyReward >= 1f)
        {
            _timeElapsedDailyReward = 0f;

            _timeSpanDailyReward = SaveGame._this.dataSaveDetail._dailyReward._nextTime - DateTime.Now;

            if (HudController.Instance._hudDailyRewardCollect != null)
            {
                HudController.Instance._hudDailyRewardCollect.UpdateTimeCoolDown(_timeSpanDailyReward);
            }

            if (_timeSpanDailyReward.TotalSeconds <= 0)
            {
                if (!_dailyRewardCheck)
                {
                    SaveGame._this.dataSaveDetail._dailyReward._state = SaveGame.DailyReward.State._ACTIVE;
                    if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && HudController.Instance._hudDailyRewardCollect != null)
                    {
                        HudController.Instance._hudDailyRewardCollect.ConfigValue();
                    }

                    _mustSaveDataGame = true;
                    _dailyRewardCheck = true;
                }

            }
            else
            {
                _dailyRewardCheck = false;
            }
        }
    }

    /// <summary>
    /// Starts the daily-reward timer and clears its check.
    /// </summary>
    public void StartUpdateDailyReward()
    {
        _timeElapsedDailyReward = 0;
        _dailyRewardCheck = false;
    }
    #endregion

    #region VIP
    /// <summary>
    /// Dereferences HudController's _vip14 on every tick without a null check, so that widget must
    /// exist while this timer runs.
    /// </summary>
    private void UpdateTimeVip14(float _deltaTime)
    {
        if (_timeElapsedVip14 < 0) return;

        _timeElapsedVip14 += _deltaTime;

        if (_timeElapsedVip14 >= 1f)
        {
            _timeElapsedVip14 = 0f;

            _timeSpanVip14 = SaveGame._this.dataSaveDetail._dailyReward._nextTimeVip - DateTime.Now;

            if (HudController.Instance._vip14.gameObject.activeSelf)
            {
                HudController.Instance._vip14.UpdateTime(_timeSpanVip14);
            }

            if (_timeSpanVip14.TotalSeconds <= 0)
            {
                if (!_vip14Check)
                {
                    // Activates the VIP reward and reconfigures its widget once, until the
                    // remaining time is positive again.
                    SaveGame._this.dataSaveDetail._dailyReward._stateVip14 = SaveGame.DailyReward.State._ACTIVE;
                    HudController.Instance._vip14.Config();
                    _mustSaveDataGame = true;
                    _vip14Check = true;
                }
            }
            else
            {
                _vip14Check = false;
            }
        }
    }

    /// <summary>
    /// Clears the check and starts the VIP timer; the first evaluation comes after one second.
    /// </summary>
    public void StartUpdateVip14()
    {
        _vip14Check = false;
        _timeElapsedVip14 = 0;
    }
    #endregion
}
