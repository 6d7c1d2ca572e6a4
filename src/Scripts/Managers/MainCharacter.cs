/*
 * Drives the running player character: it moves a Rigidbody forward each fixed step, turns touch
 * input into sideways motion, jumps and curve turns, and detects landings, obstacles and falls
 * through collisions and triggers. It also keeps score, coins, distance and many quest, relic and
 * achievement counters. An outside loop must call Init once, then MainCharacterUpdate per frame
 * and MainCharacterFixedUpdate per physics step. Both do nothing before Init, and until the start
 * effect reaches state 10 the fixed step only advances that effect. Shared private state, above
 * all _characterState (run, push-jump, air, die, revive), gates movement and scoring, and the
 * per-run quest structs are loaded from SaveGame on Respawn and written back when a quest
 * completes or the character dies. Boosts (head start, slow motion, coin magnet, obstacle pass)
 * override speed, time scale or obstacle collision for a while and restore the values they saved
 * when they end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using taecg.tools.mobileFastShadow;
using UnityEngine;

public class MainCharacter : MonoBehaviour
{
    /// <summary>
    /// Single active instance, assigned in Awake; SetRevive and other scripts reach the character
    /// through it.
    /// </summary>
    public static MainCharacter _this;

    /// <summary>
    /// Visible model created by InitModel and parented under this object; it also holds the hidden
    /// clone model that drives the start cinematic.
    /// </summary>
    [HideInInspector]
    public CharacterModel _currentCharacterModel;

    [Header("Speed Config")]
    public float _currentSpeedMove;
    /// <summary>
    /// Factor on forward speed while airborne after a long jump or a fall off the ground; the
    /// short-jump factor below is used for short and flip jumps.
    /// </summary>
    public float _currentMultiplyOnAirSpeed;
    public float _currentMultiplyOnAirShortJumpSpeed;
    /// <summary>
    /// The air speed factor in force for the current airborne phase; Jump, OnCollisionExit and
    /// Respawn pick it from the two values above.
    /// </summary>
    public float _currentMultiplyOnAirSpeedNow;
    /// <summary>
    /// Jump impulses for long and short jumps, plus a push force, all reloaded per segment by
    /// SetConfigValueForSegment.
    /// </summary>
    public float _currentJumpForce;
    public float _currentJumpForceShortJump;
    public float _currentJumpPushForce;
    /// <summary>
    /// Extra downward force for long jumps and falls; it is only applied in
    /// MainCharacterFixedUpdate while the body is moving down.
    /// </summary>
    public float _currentForceGravity_;
    public float _currentForceGravityShortJump;
    /// <summary>
    /// Forward push added when landing from a long jump.
    /// </summary>
    public float _currentForceSpeedWhenToGround;
    /// <summary>
    /// The extra-gravity value in use for the current airborne phase, chosen in Jump or
    /// OnCollisionExit.
    /// </summary>
    public float _currentForceGravityNow;
    /// <summary>
    /// Sideways ground speed for left and right input; slow motion scales it down and EndSlow
    /// restores the saved value.
    /// </summary>
    public float _currentAcceletaionSpeed;
    /// <summary>
    /// Sideways speed in the air used only by ControlType1.
    /// </summary>
    public float _currentAcceletaionSpeedMoveOnAir;
    /// <summary>
    /// Starting sideways force for long jumps; each new touch, release or jump resets the per-side
    /// forces to this value.
    /// </summary>
    public float _currentAccelerationSpeedOnAir;
    /// <summary>
    /// Cap on sideways velocity in the air, used by ControlType2 and by ControlType3 during long
    /// jumps.
    /// </summary>
    public float _currentAccelerationSpeedOnAirMax;
    /// <summary>
    /// Per-side sideways forces for ControlType3 that grow while the side is held and reset on each
    /// touch, release or jump.
    /// </summary>
    float _currentAccelerationSpeedOnAirLeft;
    float _currentAccelerationSpeedOnAirRight;
    /// <summary>
    /// Seconds spent in push-jump or air state after which the character dies with MissThePlatform.
    /// </summary>
    public float _currentTimeOnAirBeforeDie;

    public int TimesRevive = 1;

    [Header("Effect Begin")]
    public float EffectBeginSpeedStart = 0.8f;
    public float EffectBeginTimeToMaxSpeed = 2f;

    [Header("Effect Turn Left Right")]
    public float EffectGroundTurnLRMaxAngle = 20f;
    public float EffectGroundTurnLRSpeedTurn = 200f;
    /// <summary>
    /// Same lean, but applied in the air during long jumps.
    /// </summary>
    public float EffectAirTurnLRMaxAngle = 20f;
    public float EffectAirTurnLRSpeedTurn = 200f;
    /// <summary>
    /// Multiplier on sideways air movement for ControlType1.
    /// </summary>
    public float ControlType1_AirOffset = 2.5f;

    [Header("Jump Config")]
    public Vector3 JumpPoint = Vector3.up;
    /// <summary>
    /// Seconds the push-jump state lasts before the character becomes airborne; JumpEnd can end it
    /// earlier.
    /// </summary>
    public float TimeCanPushJump = 1f;
    /// <summary>
    /// Period of the push-jump tick counter in UpdateCharacterState.
    /// </summary>
    public float TimeEachPushJump = 0.2f;

    [Header("Acceleration")]
    public float AccelerationSpeedOnAirForControlType3 = 2f;
    /// <summary>
    /// Starting sideways force for short jumps, and the cap on sideways velocity for short jumps.
    /// </summary>
    public float AccelerationSpeedOnAirShortJump = 6000f;
    public float AccelerationSpeedOnAirMaxShortJump = 150f;

    [Header("Time Delay Config")]
    public float TimeBeforeCameraChange = 2f;
    public float TimeNeedRollWhenOnGround = 3f;

    [Header("Current Road")]
    public RoadModel CurrentRoad;

    /// <summary>
    /// Run totals: score, coins, extra coins from double coin, distance ticks and shards. Respawn
    /// clears the coin, shard and double-coin values and ResetScore clears score and distance.
    /// </summary>
    public double _currentScore;
    public double _currentCoin;
    public double _coinDouble;
    public double _currentDistance;
    public double _currentShard;
    /// <summary>
    /// Latch that turns on once this run's score reaches half of the saved high score; Respawn
    /// clears it.
    /// </summary>
    bool _activeMultiScore;
    /// <summary>
    /// Carry-over time for the fixed 0.125 s scoring ticks.
    /// </summary>
    float _currentTimeAddScore;

    [Header("CurvePath Config")]
    public float SpeedPushRotate = 5f;
    public float CurveDeltaSpeed = 1.5f;
    public float TimeToAutoPass = 0.8f;

    /// <summary>
    /// Held-input flags set and cleared by the touch handlers; holding both sides cancels sideways
    /// movement.
    /// </summary>
    public bool _isMoveLeft;
    public bool IsMoveRight;
    float _currentTimeRotate;

    /// <summary>
    /// Index into the saved relic list of the relic quest tied to the current character, or -1 when
    /// none.
    /// </summary>
    public int _indexRelicQuest;
    /// <summary>
    /// Level of the segment the character is in; it rises when a road from a higher level is
    /// reached and picks the segment config.
    /// </summary>
    int _currentLevelSegment;
    private int _reviveTimes;
    private bool _isCheck;
    /// <summary>
    /// Selects how left and right act in the air (see the switch in MainCharacterFixedUpdate).
    /// </summary>
    public enumCharacterTypeControl _typeControl;

    [HideInInspector]
    public Transform _transform;
    [HideInInspector]
    public bool _isCanControl;

    [HideInInspector]
    public enumControlType _controlType;
    /// <summary>
    /// Position recorded in Init; RePosition returns the character here on respawn and revive.
    /// </summary>
    Vector3 _basePosition;
    PathModel CurrentPath;
    PathModelCurve CurrentPathModelCurve;

    /// <summary>
    /// Normal or fly mode; fly mode starts after long air time or on leaving an endMarkerForceCam
    /// trigger, and ground contact ends it.
    /// </summary>
    enumCharacterStateMode _characterStateMode;
    /// <summary>
    /// Time spent in push-jump or air state; it drives both the switch to fly mode and death after
    /// _currentTimeOnAirBeforeDie.
    /// </summary>
    float _currentTimeDelayFlyModeBeforeDie;
    private varEffectGroundTurnLR _varEffectGroundTurnLR;
    /// <summary>
    /// Rigidbody interpolation used in the air and on the ground; the _characterState setter
    /// switches between them.
    /// </summary>
    public RigidbodyInterpolation jumpInterpolationMode = RigidbodyInterpolation.None;
    public RigidbodyInterpolation runInterpolationMode = RigidbodyInterpolation.Interpolate;
    MainCharacter.enumCharacterState _localCharacterState;

    /// <summary>
    /// _localCharacterState
    /// </summary>
    public enumCharacterState _characterState
    {
        get { return _localCharacterState; }
        // The setter acts only when the state changes, and on each change it sets the Rigidbody
        // interpolation: the run mode for RUN and the jump mode for every other state, so a revive
        // or death also uses the jump mode.
        set
        {
            if (_localCharacterState != value)
            {
                _localCharacterState = value;
                if (_localCharacterState == enumCharacterState.CHARACTER_STATE_RUN)
                {
                    _rigidbody.interpolation = runInterpolationMode;
                }
                else
                {
                    /// nếu đang chạy trên đường thì để chế độ smooth
                    _rigidbody.interpolation = jumpInterpolationMode;
                }
            }
        }
    }

    /// <summary>
    /// Time in push-jump state; when it reaches TimeCanPushJump the state becomes ON_AIR.
    /// </summary>
    float _currentTimeDelayPushJump;
    /// <summary>
    /// Counter that cycles back to 0 every TimeEachPushJump while in push-jump.
    /// </summary>
    float _currentTimePushJump;
    /// <summary>
    /// Curve progress state: -1 no curve, 0 curve entered, 1 turning, 2 released mid-curve, 3
    /// auto-pass where turning no longer needs input.
    /// </summary>
    int IsFirstHoldInCurvePathState;
    /// <summary>
    /// Total curve time given by the curve's InitPoint; curve progress is elapsed time divided by
    /// it.
    /// </summary>
    float TimeRotate;
    /// <summary>
    /// Time budget and elapsed time for the body's yaw rotation on the curve, which can differ from
    /// the position progress after a mid-curve resume.
    /// </summary>
    float _currentTimeNeedRotateChar;
    float _currentTimeRotateChar;
    /// <summary>
    /// type jump
    /// </summary>
    enumTypeJump _currentTypeJump;
    /// <summary>
    /// type jump để xử lý trong character
    /// </summary>
    enumTypeJump _currentJumpJumpType;
    /// <summary>
    /// check before ground in air
    /// </summary>
    enumTypeJump _checkJumpType;


    /// <summary>
    /// Body moved by MovePosition and forces; Awake makes it kinematic and Init releases it.
    /// </summary>
    public Rigidbody _rigidbody;
    /// <summary>
    /// Rigidbodies under the visible model; they are made non-kinematic on death to act as a
    /// ragdoll.
    /// </summary>
    Rigidbody[] _childRigidBodiesRagdoll;
    public Light MainLight;

    /// <summary>
    /// statePerfectJump is set to 1 by the hint trigger, and the next Jump consumes it as a perfect
    /// jump.
    /// </summary>
    private varTrickShot _varTrickShot;
    [HideInInspector]
    public enumTypeDie LastTypeDie;
    bool startJumpHigh;

    /// <summary>
    /// Buffered jump state machine: a jump pressed while falling is stored and replayed on landing.
    /// </summary>
    varHelperJump _varHelperJump;

    /// <summary>
    /// Seconds since each scoring event; an event resets its timer to 0 and GetMultiScore gives
    /// relic bonuses while a timer is at most 10. Respawn sets them to 20 so no bonus is active at
    /// the start of a run.
    /// </summary>
    float _timePerfectGrind;
    float _timePerfectSingle;
    float _timeHitSandFall;
    float _timePerfectARow;
    float _timePassChasm;
    float _timeDoubleJump;
    float _timeImmediately;
    float _timeLandingAfterChasm;


    /// <summary>
    /// Per-run and lifetime quest counters; the lifetime fields are mirrored in SaveGame.
    /// </summary>
    private varQuestCheck _varQuestCheck;

    /// <summary>
    /// One entry per saved quest slot, in the same order as the save data's questState list.
    /// </summary>
    public varQuestStatus[] listQuestStatus;
    /// <summary>
    /// Coins collected in the current segment, compared with the listed segment totals by
    /// CheckDontMissCoin.
    /// </summary>
    int CoinCollectInSegment;
    bool hasMissCoin;
    /// <summary>
    /// Latch so the perfect-landing-in-a-row relic quest counts once per streak.
    /// </summary>
    bool _statusInARow;

    private varAchivementCheck _varAchivementCheck;

    CharacterSoundPlay characterSoundPlay;
    public Projector ProjectorShadow;
    public MobileFastShadow mobileFastShadow;
    public GameObject ParticalDust;
    public GameObject ParticalSand;
    public GameObject ParticalSand_ICE;
    public float timeDelaySandC;
    /// <summary>
    /// Watchdog that ends the run when the character barely moves.
    /// </summary>
    varCheckCharacterStuck _varCheckCharacterStuck;

    [HideInInspector]
    public string _characterName;

    public bool _stopAnimInShop;

    public int _debugChar = -1;
    public int _debugSkin = -1;
    public int _numRestarNow = -1;

    /// <summary>
    /// Collider tags tested in the collision and trigger handlers.
    /// </summary>
    private const string tagGround = "Ground";
    private const string tagObstacle = "Obstacle";
    private const string tagTrickshotsPerfectLanding = "TrickshotsPerfectLanding";
    private const string taghighJumpObstacle = "highJumpObstacle";
    private const string tagbeginCurve = "beginCurve";
    private const string tagcoinMagnus = "coinMagnus";
    private const string tagcoinObstacle = "coinObstacle";
    private const string taghintHighJump = "hintHighJump";
    private const string tagTrickshotsPassThroughCanyon = "TrickshotsPassThroughCanyon";
    private const string tagEventMissPlatform = "EventMissPlatform";
    private const string tagTrophy = "Trophy";
    private const string tagSandFallColide = "SandFallColide";
    private const string tagTutorialEvent = "TutorialEvent";
    private const string tagendMarker = "endMarker";
    private const string tagendMarkerForceCam = "endMarkerForceCam";

    /// <summary>
    /// Jump animation state names, refreshed from AnimCharacterConfig at each jump.
    /// </summary>
    private string _animShortBegin;
    private string _animShortEnd;
    private string _animLongBegin;
    /// <summary>
    /// Start effect state: 0 idle, 1 cinematic, 2 speed ramp, 10 normal play.
    /// </summary>
    private varStartEffect _varStartEffect;

    /// <summary>
    /// Stars collected this run, after any doubling.
    /// </summary>
    public int _startCollect;
    public bool _isChestReward;
    public BirdFollow _birdModel;
    private string petAnim = string.Empty;

    #region COIN
    /// <summary>
    /// Coins placed per segment level, merged for consecutive entries of the same level (see
    /// AddListCoinSegment).
    /// </summary>
    public List<ListSegmentCoin> _listSegmentCoin;
    bool hasQuestTimeCollecetTrophy;
    /// <summary>
    /// Sideways touches started during the current long jump; a perfect landing with exactly one
    /// touch counts for the one-touch quests.
    /// </summary>
    int _countTouch;
    /// <summary>
    /// Double and triple jump tracking: short quick re-jumps counted so far, the last landing time
    /// and a flag that a landing happened.
    /// </summary>
    int _countShortMomentJump;
    DateTime _timeCheckMomentJump;
    int _stateCheckMomentJump;
    /// <summary>
    /// beginCheckDouble is set when a jump follows a landing within 0.8 s; hasJump marks that a
    /// jump happened since the last check.
    /// </summary>
    bool beginCheckDouble;
    bool hasJump;
    #endregion

    /// <summary>
    /// Set at the end of Init; both update entry points return until it is true.
    /// </summary>
    private bool _isInited;

    /// <summary>
    /// Clears the per-run quest counters and rebuilds listQuestStatus from the save. Respawn calls
    /// it after SynQuestCheckFromSave so lifetime totals come from the save and run totals start at
    /// zero.
    /// </summary>
    public void ResetQuestVar()
    {
        _varQuestCheck._varQuestPerfectLanding.currentInRow = 0;
        _varQuestCheck._varQuestPerfectLanding.totalInOneRun = 0;
        _varQuestCheck._varQuestPerfectLanding.maxInRow = 0;
        _statusInARow = false;
        _varQuestCheck._varQuestScorePoint.totalInOneRun = 0;
        /// quest Score 15 min
        SaveGame.QuestScoreIn15MinDetail questDetail = SaveGame._this.dataSaveDetail.listQuestScoreIn15MinDetail[SaveGame._this.GetCurrentIndexOfStoreQuest15Min()];

        _varQuestCheck._varQuestScorePoint.quest15MinCurrentScore = questDetail.ScoreGet;
        _varQuestCheck._varQuestScorePoint.quest15MinCurrentSecond = (float)questDetail.SecondEnd;
        _varQuestCheck._varQuestScorePoint.currentQuest15MinTotalScore = SaveGame._this.GetCurrentQuest15MinScoreTotalScore();

        /// quest jump
        _varQuestCheck._varQuestPerfectJump.totalInOneRun = 0;
        _varQuestCheck._varQuestPerfectJump.currentInRow = 0;
        _varQuestCheck._varQuestPerfectJump.maxInRow = 0;

        _varQuestCheck._varQuestLandTrick.countFromTheLeft = 0;
        _varQuestCheck._varQuestLandTrick.countFromTheRight = 0;
        _varQuestCheck._varQuestLandTrick.countPerfectFromTheLeft = 0;
        _varQuestCheck._varQuestLandTrick.countPerfectFromTheRight = 0;
        CoinCollectInSegment = 0;
        hasMissCoin = false;
        _varQuestCheck._varQuestDontMissCoin.totalInOneRun = 0;
        _varQuestCheck._varQuestCollectCoin.totalInOneRun = 0;
        _varQuestCheck._varQuestCollectCoin.whileJumpingTotalInOneRun = 0;
        _varQuestCheck._varQuestPerfectGrinds.totalInOneRun = 0;
        _varQuestCheck._varQuestAcrossAChasm.totalInOneRun = 0;
        _varQuestCheck._varQuestSurvice.timeSurvice = 0;

        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;

        // listQuestStatus must have at least questState.Count entries; Init sizes it that way.
        for (int i = 0; i < _data.questState.Count; i++)
        {
            listQuestStatus[i].state = _data.questState[i];
            listQuestStatus[i].PercentComplete = 0;

            // Quest rows are grouped by slot count; for example group 2 with 3 slots gives row 2 ×
            // 3 + 1 = 7 for slot 1.
            int index = (_data.currentQuestGroup * _data.questState.Count) + i;
            /// get quest detail data
            listQuestStatus[i].questDetail = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[index];
            /// get quest type
            listQuestStatus[i].typeQuest = QuestHudManager.GetTypeQuest(listQuestStatus[i].questDetail.quest_id);
            /// get description of quest
            GameDesign.FileSkyDance_Challenges.Sheetquest_type.PropertyDetail propType = QuestHudManager.GetQuestTypeDetail(listQuestStatus[i].questDetail.quest_id);

            StringBuilder _sb = new StringBuilder();
            // Survival quests show their value as a time string and trophy_06 fills two
            // placeholders; the others fill one with the quest value.
            switch (listQuestStatus[i].typeQuest)
            {
                case QuestHudManager.enumTypeQuest.survice_01:
                    _sb.AppendFormat(propType.quest_description, QuestHudManager.GetTimeString(listQuestStatus[i].questDetail.value));
                    break;
                case QuestHudManager.enumTypeQuest.trophy_06:
                    _sb.AppendFormat(propType.quest_description, listQuestStatus[i].questDetail.value, listQuestStatus[i].questDetail.value_2);
                    break;
                default:
                    _sb.AppendFormat(propType.quest_description, listQuestStatus[i].questDetail.value);
                    break;
            }
            listQuestStatus[i].Text = _sb.ToString();
        }

        _varQuestCheck._varQuestTrophy.totalInOneRun = 0;
        _varQuestCheck._varQuestTrophy.totalInOneRunAtNight = 0;

        /// task slider complete jump after landing
        /// reset time run
        _varQuestCheck._varQuestComboJumpAfterLanding.totalInOneRun = 0;
        _varQuestCheck._varQuestComboJumpAfterLanding.isPerfectLanding = false;

        /// task touch landing then immediately jump again
        _varQuestCheck._varQuestMomentLandJump.totalInOneRun = 0;
        _varQuestCheck._varQuestMomentLandJump.totalPerfectInOneRun = 0;
        _varQuestCheck._varQuestMomentLandJump.stateLanding = 0;

        _varQuestCheck._varQuestComboCharmLand.totalInOneRun = 0;
        _varQuestCheck._varQuestComboCharmLand.isActiveCheck = false;

        _varQuestCheck._varQuestHitSandFall.totalHitInOneRun = 0;
        _varQuestCheck._varQuestHitSandFall.totalHitOnAirInOneRun = 0;

        _varQuestCheck._varQuestBonusScore.totalInOneRun = 0;

        _data.countTreasure = 0;
        _data.countGoldTreasure = 0;

        // The timestamp is set one hour ahead, so run_not_touch time is negative and stays at 0%
        // until a touch or jump sets it to the current time.
        _varQuestCheck._varQuestRunNotTouch = DateTime.Now;
        _varQuestCheck._varQuestRunNotTouch += new TimeSpan(1, 0, 0);

        _varQuestCheck._varQuestLanding.totalInOneRun = 0;
        _varQuestCheck._varQuestPerfectOneTouch.totalInOneRun = 0;
        _varQuestCheck._varQuestDoubleJump.totalInOneRun = 0;
        _varQuestCheck._varQuestTripleJump.totalInOneRun = 0;
        _varQuestCheck._varQuestPerfectDoubleJump.totalInOneRun = 0;
        _varQuestCheck._varQuestPerfectTripleJump.totalInOneRun = 0;

        _stateCheckMomentJump = 0;
        _countShortMomentJump = 0;
        beginCheckDouble = false;
        hasJump = false;
        // The landing check type falls back to short until a high-jump obstacle marks the next
        // jump as long.
        _checkJumpType = enumTypeJump.TYPE_JUMP_SHORT;
    }

    /// <summary>
    /// Loads lifetime quest counters from the save into _varQuestCheck; SynQuestCheckToSave is the
    /// reverse mapping and the two must list the same fields.
    /// </summary>
    public void SynQuestCheckFromSave()
    {
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;

        _varQuestCheck._varQuestPerfectLanding.totalInGame = _data.countPerfectLanding;
        _varQuestCheck._varQuestScorePoint.totalInGame = _data.totalScorePoint;
        _varQuestCheck._varQuestPerfectJump.totalInGame = _data.countPerfectJump;

        _varQuestCheck._varQuestLandTrick.totalFromTheLeft = _data.countLandingWhileDrivingLeft;
        _varQuestCheck._varQuestLandTrick.totalFromTheRight = _data.countLandingWhileDrivingRight;
        _varQuestCheck._varQuestLandTrick.totalPerfectFromTheLeft = _data.countPerfectLandingWhileDrivingLeft;
        _varQuestCheck._varQuestLandTrick.totalPerfectFromTheRight = _data.countPerfectLandingWhileDrivingRight;
        _varQuestCheck._varQuestCollectCoin.totalInGame = _data.totalCoinCollect;
        _varQuestCheck._varQuestCollectCoin.whileJumpingTotalInGame = _data.totalCoinCollectWhileJumping;
        _varQuestCheck._varQuestPerfectGrinds.totalInGame = _data.countPerfectGrinds;
        _varQuestCheck._varQuestAcrossAChasm.totalInGame = _data.countDiveAcrossChasm;

        _varQuestCheck._varQuestTrophy.totalInGame = _data.countTrophyTake;
        _varQuestCheck._varQuestTrophy.totalInGameAtNight = _data.countTrophyTakeAtNight;

        _varQuestCheck._varQuestComboJumpAfterLanding.totalInGame = _data.countComboJumpAfterLanding;

        _varQuestCheck._varQuestMomentLandJump.totalInGame = _data.countMomentLandJump;
        _varQuestCheck._varQuestMomentLandJump.totalPerfectInGame = _data.countPerfectMomentLandJump;

        _varQuestCheck._varQuestComboCharmLand.totalInGame = _data.countComboCharmLand;

        _varQuestCheck._varQuestHitSandFall.totalHitInGame = _data.countHitSandFall;
        _varQuestCheck._varQuestHitSandFall.totalHitOnAirInGame = _data.countHitSandFallOnAir;

        _varQuestCheck._varQuestBonusScore.totalInGame = _data.bonusScorePoint;

        _varQuestCheck._varQuestLanding.totalInGame = _data.countLanding;
        _varQuestCheck._varQuestPerfectOneTouch.totalInGame = _data.countPerfectOneTouch;
        _varQuestCheck._varQuestDoubleJump.totalInGame = _data.countDoubleJump;
        _varQuestCheck._varQuestTripleJump.totalInGame = _data.countTripleJump;
        _varQuestCheck._varQuestPerfectDoubleJump.totalInGame = _data.countPerfectDoubleJump;
        _varQuestCheck._varQuestPerfectTripleJump.totalInGame = _data.countPerfectTripleJump;

        _varQuestCheck._varQuestPerfectLanding.totalWhenSun = _data.countPerfectLandingWhenSun;
        _varQuestCheck._varQuestPerfectLanding.totalWhenNoSunMoon = _data.countPerfectLandingWhenNoSunMoon;

        _varQuestCheck._varQuestPerfectJump.totalWhenMoon = _data.countPerfectJumpWhenMoon;
    }

    /// <summary>
    /// Clears the lifetime trophy count both in memory and in the save.
    /// </summary>
    public void ResetTrophyCollect_6()
    {
        _varQuestCheck._varQuestTrophy.totalInGame = 0;
        SaveGame._this.dataSaveDetail.countTrophyTake = 0;
    }

    /// <summary>
    /// Writes lifetime counters back to the save, except during the tutorial so tutorial play adds
    /// nothing.
    /// </summary>
    void SynQuestCheckToSave()
    {
        if (TutorialControl._this.IsInTutorialState())
        {
            return;
        }
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;

        _data.countPerfectLanding = _varQuestCheck._varQuestPerfectLanding.totalInGame;
        _data.totalScorePoint = _varQuestCheck._varQuestScorePoint.totalInGame;
        _data.countPerfectJump = _varQuestCheck._varQuestPerfectJump.totalInGame;
        _data.countLandingWhileDrivingLeft = _varQuestCheck._varQuestLandTrick.totalFromTheLeft;
        _data.countLandingWhileDrivingRight = _varQuestCheck._varQuestLandTrick.totalFromTheRight;
        _data.countPerfectLandingWhileDrivingLeft = _varQuestCheck._varQuestLandTrick.totalPerfectFromTheLeft;
        _data.countPerfectLandingWhileDrivingRight = _varQuestCheck._varQuestLandTrick.totalPerfectFromTheRight;
        _data.totalCoinCollect = _varQuestCheck._varQuestCollectCoin.totalInGame;
        _data.totalCoinCollectWhileJumping = _varQuestCheck._varQuestCollectCoin.whileJumpingTotalInGame;
        _data.countPerfectGrinds = _varQuestCheck._varQuestPerfectGrinds.totalInGame;
        _data.countDiveAcrossChasm = _varQuestCheck._varQuestAcrossAChasm.totalInGame;

        _data.countTrophyTake = _varQuestCheck._varQuestTrophy.totalInGame;
        _data.countTrophyTakeAtNight = _varQuestCheck._varQuestTrophy.totalInGameAtNight;

        _data.countComboJumpAfterLanding = _varQuestCheck._varQuestComboJumpAfterLanding.totalInGame;
        _data.countMomentLandJump = _varQuestCheck._varQuestMomentLandJump.totalInGame;
        _data.countPerfectMomentLandJump = _varQuestCheck._varQuestMomentLandJump.totalPerfectInGame;

        _data.countComboCharmLand = _varQuestCheck._varQuestComboCharmLand.totalInGame;

        _data.countHitSandFall = _varQuestCheck._varQuestHitSandFall.totalHitInGame;
        _data.countHitSandFallOnAir = _varQuestCheck._varQuestHitSandFall.totalHitOnAirInGame;

        _data.bonusScorePoint = _varQuestCheck._varQuestBonusScore.totalInGame;
        
        // These counters are doubles in memory and ints in the save, so the fractional part is
        // dropped.
        _data.countLanding = (int)_varQuestCheck._varQuestLanding.totalInGame;
        _data.countPerfectOneTouch = (int)_varQuestCheck._varQuestPerfectOneTouch.totalInGame;
        _data.countDoubleJump = (int)_varQuestCheck._varQuestDoubleJump.totalInGame;
        _data.countTripleJump = (int)_varQuestCheck._varQuestTripleJump.totalInGame;
        _data.countPerfectDoubleJump = (int)_varQuestCheck._varQuestPerfectDoubleJump.totalInGame;
        _data.countPerfectTripleJump = (int)_varQuestCheck._varQuestPerfectTripleJump.totalInGame;

        _data.countPerfectLandingWhenSun = _varQuestCheck._varQuestPerfectLanding.totalWhenSun;
        _data.countPerfectLandingWhenNoSunMoon = _varQuestCheck._varQuestPerfectLanding.totalWhenNoSunMoon;

        _data.countPerfectJumpWhenMoon = _varQuestCheck._varQuestPerfectJump.totalWhenMoon;
    }

    /// <summary>
    /// Re-evaluates open quests (NotComplete or PreCompete). A finished quest becomes PreCompete in
    /// the list but Complete in the save, and the method returns true if any quest changed.
    /// </summary>
    public bool CheckQuestComplete()
    {

        /// score
        bool hasChange = false;

        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        for (int i = 0; i < listQuestStatus.Length; i++)
        {
            if (listQuestStatus[i].state == SaveGame.enumQuestState.NotComplete || listQuestStatus[i].state == SaveGame.enumQuestState.PreCompete)
            {
                listQuestStatus[i].PercentComplete = GetPercentComplete(i, listQuestStatus[i].typeQuest, listQuestStatus[i].questDetail.value);
                if (listQuestStatus[i].PercentComplete >= 100)
                {
                    listQuestStatus[i].state = SaveGame.enumQuestState.PreCompete;
                    hasChange = true;
                    _data.questState[i] = SaveGame.enumQuestState.Complete;
                }
            }
        }
        return hasChange;
    }

    /// <summary>
    /// Live completion check run from UpdateCharacterState; skipped while a recording plays back or
    /// during the tutorial.
    /// </summary>
    void CheckHasQuestCompleteInstance()
    {
        if (AutoPlayAction._this.IsPlayingRecord())
        {
            return;
        }
        if (TutorialControl._this.IsInTutorialState())
        {
            return;
        }
        for (int i = 0; i < listQuestStatus.Length; i++)
        {
            // Both the list entry and the save must still be NotComplete, so each quest fires its
            // effect once.
            if (listQuestStatus[i].state == SaveGame.enumQuestState.NotComplete && SaveGame._this.dataSaveDetail.questState[i] == SaveGame.enumQuestState.NotComplete)
            {
                // On completion the lifetime counters are saved at once, so the progress survives
                // even if the run ends abnormally.
                listQuestStatus[i].PercentComplete = GetPercentComplete(i, listQuestStatus[i].typeQuest, listQuestStatus[i].questDetail.value);
                if (listQuestStatus[i].PercentComplete >= 100)
                {
                    listQuestStatus[i].state = SaveGame.enumQuestState.PreCompete;
                    SaveGame._this.dataSaveDetail.questState[i] = SaveGame.enumQuestState.Complete;
                    SynQuestCheckToSave();
                    EffectInstantGame.Instance.AddQuestComplete(listQuestStatus[i].Text);
                }
            }
        }
    }
    /// <summary>
    /// Get
    /// </summary>
    /// <param name="typeQuest"></param>
    /// <returns></returns>
    public float GetPercentComplete(int index, QuestHudManager.enumTypeQuest typeQuest, float valueComplete)
    {
        // Maps a quest type to the counter it tracks and returns progress as 0 to 100. InverseLerp
        // clamps: with a target of 10, a count of 4 gives 40 and a count of 15 gives 100; a target
        // of 0 gives 0.
        float percent = 0;
        switch (typeQuest)
        {
            case QuestHudManager.enumTypeQuest.land_01:
                // Quests with an upper bound of 1 need only a single occurrence: any count of 1 or
                // more gives 100.
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestPerfectLanding.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.land_04:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectLanding.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.land_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectLanding.maxInRow);
                break;
            case QuestHudManager.enumTypeQuest.land_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectLanding.totalInGame);
                break;
            case QuestHudManager.enumTypeQuest.land_05:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectLanding.totalWhenSun);
                break;
            case QuestHudManager.enumTypeQuest.land_06:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectLanding.totalWhenNoSunMoon);
                break;


            case QuestHudManager.enumTypeQuest.score_01:
                // Score and coin counters are doubles, converted to float for InverseLerp.
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestScorePoint.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.score_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestScorePoint.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.score_03:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestScorePoint.currentQuest15MinTotalScore));
                break;

            case QuestHudManager.enumTypeQuest.jump_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestPerfectJump.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.jump_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectJump.totalInGame);
                break;
            case QuestHudManager.enumTypeQuest.jump_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectJump.maxInRow);
                break;
            case QuestHudManager.enumTypeQuest.jump_04:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectJump.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.jump_07:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectJump.totalWhenMoon);
                break;


            case QuestHudManager.enumTypeQuest.landtrick_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestLandTrick.countFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_02:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestLandTrick.countFromTheRight);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.countFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_04:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.countFromTheRight);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_05:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.totalFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_06:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.totalFromTheRight);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_07:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestLandTrick.countPerfectFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_08:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestLandTrick.countPerfectFromTheRight);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_09:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.countPerfectFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_10:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.countPerfectFromTheRight);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_11:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.totalPerfectFromTheLeft);
                break;
            case QuestHudManager.enumTypeQuest.landtrick_12:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestLandTrick.totalPerfectFromTheRight);
                break;


            case QuestHudManager.enumTypeQuest.coin_01:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestCollectCoin.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.coin_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestCollectCoin.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.coin_03:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestCollectCoin.whileJumpingTotalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.coin_04:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestCollectCoin.whileJumpingTotalInGame));
                break;
            case QuestHudManager.enumTypeQuest.coin_05:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestPerfectGrinds.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.coin_06:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectGrinds.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.coin_07:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestPerfectGrinds.totalInGame);
                break;
            case QuestHudManager.enumTypeQuest.coin_08:
                // Don't-miss-coin is a 0 or 1 flag set by CheckDontMissCoin.
                percent = Mathf.InverseLerp(0, 1, (float)_varQuestCheck._varQuestDontMissCoin.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.coinspent_02:
                // Counts the character shop entries that are bought or currently chosen, so the
                // chosen one counts as owned.
                int characterShopIsOwned = 0;
                for (int i = 0; i < SaveGame._this.dataSaveDetail.listCharacterShop.Count; i++)
                {
                    if (SaveGame._this.dataSaveDetail.listCharacterShop[i].state == SaveGame.CharacterShop.enumCharacterShopState.bough || SaveGame._this.dataSaveDetail.listCharacterShop[i].state == SaveGame.CharacterShop.enumCharacterShopState.chossing)
                    {
                        characterShopIsOwned++;
                    }
                }
                percent = Mathf.InverseLerp(0, valueComplete, characterShopIsOwned);
                break;

            case QuestHudManager.enumTypeQuest.chasm_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestAcrossAChasm.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.chasm_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestAcrossAChasm.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.chasm_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestAcrossAChasm.totalInGame);
                break;


            case QuestHudManager.enumTypeQuest.survice_01:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestSurvice.timeSurvice);
                break;
            case QuestHudManager.enumTypeQuest.survice_02:
                // Progress target is one full day-night cycle of SunFollow rather than the quest
                // value.
                percent = Mathf.InverseLerp(0, SunFollow._this.DayNightCycleTime, _varQuestCheck._varQuestSurvice.timeSurvice);
                break;


            case QuestHudManager.enumTypeQuest.trophy_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestTrophy.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.trophy_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestTrophy.totalInOneRun);
                break;
            // trophy_06 shares the lifetime trophy counter, which UpdateTimeCollectTrophy and
            // ResetTrophyCollect_6 can reset.
            case QuestHudManager.enumTypeQuest.trophy_06:
            case QuestHudManager.enumTypeQuest.trophy_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestTrophy.totalInGame);
                break;
            case QuestHudManager.enumTypeQuest.trophy_04:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestTrophy.totalInOneRunAtNight);
                break;
            case QuestHudManager.enumTypeQuest.trophy_05:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestTrophy.totalInGameAtNight);
                break;


            case QuestHudManager.enumTypeQuest.combo_land_jump_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestComboJumpAfterLanding.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.combo_land_jump_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestComboJumpAfterLanding.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.combo_land_jump_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestComboJumpAfterLanding.totalInGame);
                break;


            case QuestHudManager.enumTypeQuest.moment_land_jump_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestMomentLandJump.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.moment_land_jump_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestMomentLandJump.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.moment_land_jump_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestMomentLandJump.totalInGame);
                break;


            case QuestHudManager.enumTypeQuest.moment_land_jump_04:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestMomentLandJump.totalPerfectInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.moment_land_jump_05:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestMomentLandJump.totalPerfectInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.moment_land_jump_06:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestMomentLandJump.totalPerfectInGame);
                break;

            case QuestHudManager.enumTypeQuest.combo_charm_land_01:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestComboCharmLand.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.combo_charm_land_02:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestComboCharmLand.totalInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.combo_charm_land_03:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestComboCharmLand.totalInGame);
                break;

            case QuestHudManager.enumTypeQuest.hit_sandfall_1:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestHitSandFall.totalHitInOneRun);
                break;
            case QuestHudManager.enumTypeQuest.hit_sandfall_2:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestHitSandFall.totalHitInGame);
                break;
            case QuestHudManager.enumTypeQuest.hit_sandfall_3:
                percent = Mathf.InverseLerp(0, 1, _varQuestCheck._varQuestHitSandFall.totalHitOnAirInGame);
                break;
            case QuestHudManager.enumTypeQuest.hit_sandfall_4:
                percent = Mathf.InverseLerp(0, valueComplete, _varQuestCheck._varQuestHitSandFall.totalHitOnAirInGame);
                break;

            case QuestHudManager.enumTypeQuest.bonus_score_01:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestBonusScore.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.bonus_score_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestBonusScore.totalInOneRun));
                break;

            case QuestHudManager.enumTypeQuest.treasure_box_01:
                percent = Mathf.InverseLerp(0, 1, SaveGame._this.dataSaveDetail.countTreasure);
                break;
            case QuestHudManager.enumTypeQuest.treasure_box_02:
                percent = Mathf.InverseLerp(0, 1, SaveGame._this.dataSaveDetail.countGoldTreasure);
                break;


            case QuestHudManager.enumTypeQuest.run_not_touch_01:
                // Counts only after the first high-jump hint has been passed and jumped (pass
                // count above 1); the time runs from the last touch or jump.
                if (SegmentManager._this.CurrentHintHighJumpPass > 1)
                {
                    percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle((DateTime.Now - _varQuestCheck._varQuestRunNotTouch).TotalSeconds));
                }
                break;

            case QuestHudManager.enumTypeQuest.single_touch_01:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestLanding.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.single_touch_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestLanding.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.single_touch_03:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestLanding.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.single_touch_04:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestPerfectOneTouch.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.single_touch_05:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectOneTouch.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.single_touch_06:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectOneTouch.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_01:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestDoubleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestDoubleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_03:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestDoubleJump.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_04:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestPerfectDoubleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_05:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectDoubleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.double_jump_06:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectDoubleJump.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_01:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestTripleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_02:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestTripleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_03:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestTripleJump.totalInOneRun));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_04:
                percent = Mathf.InverseLerp(0, 1, Convert.ToSingle(_varQuestCheck._varQuestPerfectTripleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_05:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectTripleJump.totalInGame));
                break;
            case QuestHudManager.enumTypeQuest.triple_jump_06:
                percent = Mathf.InverseLerp(0, valueComplete, Convert.ToSingle(_varQuestCheck._varQuestPerfectTripleJump.totalInOneRun));
                break;
        }

        /// fix score
        if (SaveGame._this.dataSaveDetail.questState[index] == SaveGame.enumQuestState.Complete)
        {
            // A quest already Complete in the save always reports 100 whatever its counter.
            percent = 1;
        }

        return percent * 100;
    }

    /// <summary>
    /// Loads achievement counters from the save; the total-score counter starts each run at zero
    /// while the on-air score counter continues from the save.
    /// </summary>
    public void SynAchivementCheckFromSave()
    {
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        _varAchivementCheck._varAchivementScore.totalInGame = 0;
        _varAchivementCheck._varAchivementScore.totalInGameOnAir = _data.achivementScorePointOnAir;
        /// time play
        _varAchivementCheck._varAchivementTimePlay.totalTimePlay = _data.achivementSecondPlay;
        /// jump success
        _varAchivementCheck._varAchivementJump.totalInGame = _data.achivementCountPerfectJump;
        /// perfect landing
        _varAchivementCheck._varAchivementLanding.totalInGame = _data.achivementCountPerfectLanding;
        _varAchivementCheck._varAchivementCoin.totalInGame = _data.achivementCoinCollect;
        _varAchivementCheck._varAchivementTrophy.totalInGame = _data.achivementTrophyTake;
    }

    /// <summary>
    /// Writes achievement counters to the save, except during the tutorial.
    /// </summary>
    void SynAchivementCheckToSave()
    {
        if (TutorialControl._this.IsInTutorialState())
        {
            return;
        }
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        /// score
        _data.achivementScorePoint = _varAchivementCheck._varAchivementScore.totalInGame;
        _data.achivementScorePointOnAir = _varAchivementCheck._varAchivementScore.totalInGameOnAir;
        /// time play
        _data.achivementSecondPlay = _varAchivementCheck._varAchivementTimePlay.totalTimePlay;
        /// jump success
        _data.achivementCountPerfectJump = _varAchivementCheck._varAchivementJump.totalInGame;
        /// perfect landing
        _data.achivementCountPerfectLanding = _varAchivementCheck._varAchivementLanding.totalInGame;
        _data.achivementCoinCollect = _varAchivementCheck._varAchivementCoin.totalInGame;
        _data.achivementTrophyTake = _varAchivementCheck._varAchivementTrophy.totalInGame;
    }

    /// <summary>
    /// Progress of one achievement row as 0 to 100. For time_01 the value is in hours: a value of 2
    /// gives a target of 7200 s, and 3600 s played gives 50.
    /// </summary>
    float GetAchivementPercentComplete(int index)
    {
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        float percent = 0;
        GameDesign.FileSkyDance_Challenges.Sheetachievements.PropertyDetail AchivementDetail = GameDesign.Instance._FileSkyDance_Challenges._Sheetachievements._propertyDetail[index];
        switch (AchivementConfig.GetTypeAchivement(AchivementDetail.quest_ios_type))
        {
            case AchivementConfig.enumTypeAchivement.time_01:
                percent = Mathf.InverseLerp(0, (float)(AchivementDetail.quest_ios_value * 3600), _varAchivementCheck._varAchivementTimePlay.totalTimePlay);
                break;
            case AchivementConfig.enumTypeAchivement.score_01:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, (float)_varAchivementCheck._varAchivementScore.totalInGame);
                break;
            case AchivementConfig.enumTypeAchivement.score_02:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, (float)_varAchivementCheck._varAchivementScore.totalInGameOnAir);
                break;
            case AchivementConfig.enumTypeAchivement.jump_01:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, _varAchivementCheck._varAchivementJump.totalInGame);
                break;
            case AchivementConfig.enumTypeAchivement.land_01:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, _varAchivementCheck._varAchivementLanding.totalInGame);
                break;
            case AchivementConfig.enumTypeAchivement.coin_01:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, (float)_varAchivementCheck._varAchivementCoin.totalInGame);
                break;
            case AchivementConfig.enumTypeAchivement.trophy_01:
                percent = Mathf.InverseLerp(0, (float)AchivementDetail.quest_ios_value, _varAchivementCheck._varAchivementTrophy.totalInGame);
                break;
        }
        return percent * 100;
    }

    /// <summary>
    /// Completes each achievement still in state None whose progress has reached 100, outside
    /// playback and the tutorial.
    /// </summary>
    void CheckHasAchivementCompleteInstance()
    {
        if (AutoPlayAction._this.IsPlayingRecord())
        {
            return;
        }

        if (TutorialControl._this.IsInTutorialState())
        {
            return;
        }
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        for (int i = 0; i < _data.listAchivementDetail.Count; i++)
        {
            if (_data.listAchivementDetail[i].state == SaveGame.enumQuestState.None)
            {
                float percentComplete = GetAchivementPercentComplete(i);
                if (percentComplete >= 100)
                {
                    AchivementConfig._this.CompleteAchivement(i);
                }
            }
        }
    }

    /// <summary>
    /// Name of the road the character died on when TrophyManager reports a chest for it; empty
    /// otherwise.
    /// </summary>
    public string _roadChestDie;

    /// <summary>
    /// Coins available in one segment level, built up by AddListCoinSegment.
    /// </summary>
    public struct ListSegmentCoin
    {
        public int _levelSegment;
        public int _totalCoin;
    }

    /// <summary>
    /// Registers the singleton and keeps the body kinematic until Init releases it.
    /// </summary>
    private void Awake()
    {
        _this = this;
        _transform = transform;
        _numRestarNow = -1;
        _rigidbody.isKinematic = true;
    }

    #region BIRD TOUCH

    /// <summary>
    /// Sideways input strength for long jumps in ControlType1, from 0 to 1.
    /// </summary>
    public float touchAxis;
    float old_currentSpeedMove;
    float old_speedAnim;
    double maxvalue;
    double oldValueRelicQuest;

    double maxRoad;
    int oldPass;
    public float maxDistance;
    private bool addScore = true;

    /// <summary>
    /// During a long jump with a side held, ramps the axis by 0.1 per call up to 1 (ten calls to
    /// full); on the ground it drops back to 0.
    /// </summary>
    private void UpdateTouchAxis()
    {
        if (_currentTypeJump == enumTypeJump.TYPE_JUMP_LONG)
        {
            if (_isMoveLeft || IsMoveRight)
            {
                touchAxis += 0.1f;
                if (touchAxis >= 1)
                {
                    touchAxis = 1;
                }
            }
        }
        else
        {
            if (IsGround())
            {
                touchAxis = 0;
            }
        }
    }

    /// <summary>
    /// Clears head start progress and lets normal scoring resume.
    /// </summary>
    public void ResetBoost()
    {
        stateHeadStart = 0;
        oldPass = 0;
        maxDistance = 0;
        addScore = true;
    }

    /// <summary>
    /// Starts the head start boost if it is enabled and the tutorial is done. The saved speed and
    /// animator speed are restored when the boost ends, and touch input is turned off meanwhile.
    /// </summary>
    public void StartBoost()
    {
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
            {
                Firebase_Analytics.Analytics_Using_Boosts(RewardDesign.PowerItems.Head_Start);
                stateHeadStart = 1;
                old_currentSpeedMove = _currentSpeedMove;
                old_speedAnim = _currentCharacterModel._animator.speed;
                // The level stored in power-up slot 3 selects the Head_Start row, which gives the
                // score and road count granted over the boost distance.
                int level = SaveGame._this.dataSaveDetail._listPowerUp[3]._level;

                GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail[level];
                maxvalue = _detail.value;
                maxRoad = _detail.road_pass;

                // Boost distance ends 50 units before the first high-jump hint.
                maxDistance = HighJumpHintPool._this.GetFirstHint() - 50;

                // Snapshots quest and relic totals so head start scoring can set absolute values
                // (snapshot + boost score) instead of adding on each step.
                GetQuestValue();

                // Normal per-tick scoring is suspended until the character passes maxDistance.
                addScore = false;
                TouchControl._this.SetTouchControlCanTouch(false);
            }
            if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1)
            {
                Firebase_Analytics.Analytics_Using_Boosts(RewardDesign.PowerItems.Double_Score);
            }
        }
    }
    public int stateHeadStart;
    /// <summary>
    /// Runs the head start: grants score from position, then accelerates (state 1) and decelerates
    /// (state 2) the character.
    /// </summary>
    private void UpdateHeadStart()
    {
        if (stateHeadStart == 0)
        {
            return;
        }

        // Score grows with progress along the boost distance: with z 225, maxDistance 450 and
        // maxvalue 2000 it is 1000. AddScore keeps the larger of this and the current score.
        double scoreAdd = (_transform.position.z / maxDistance) * maxvalue;

        if (!addScore)
        {
            if (_transform.position.z > maxDistance)
            {
                addScore = true;
            }
            AddDistance(scoreAdd, stateHeadStart);
            AddScore(scoreAdd * GetMultiScore(), stateHeadStart);

            if (SegmentManager._this._isSpecialEvent)
            {
                /// add road in event
                int pass = (int)((_transform.position.z / maxDistance) * maxRoad);
                // Road progress for the special event: z/maxDistance 0.5 with maxRoad 20 gives 10,
                // reported only when it goes up.
                if (pass > oldPass)
                {
                    oldPass = pass;
                    EffectInstantGame.Instance.UpdateSpecialEvent(oldPass);
                }
            }
        }

        switch (stateHeadStart)
        {
            case 1:
                _currentCharacterModel._animator.speed = _currentCharacterModel._animator.speed + (_currentCharacterModel._animator.speed * 0.1f * Time.deltaTime);
                // Speed grows by a_1 of itself per second: 30 at a 0.02 s step becomes 30.3. It is
                // capped at a_4, and past z a_3 the boost starts slowing down.
                _currentSpeedMove = _currentSpeedMove + (_currentSpeedMove * a_1 * Time.deltaTime);
                if (_currentSpeedMove > a_4)
                {
                    _currentSpeedMove = a_4;
                }
                if (_transform.position.z > a_3)
                {
                    stateHeadStart = 2;
                }
                break;
            case 2:
                // Speed shrinks by a_2 of itself per second; once it is 20 or less the boost ends
                // and the saved speed, animator speed, scoring and touch input are restored.
                _currentSpeedMove = _currentSpeedMove - (_currentSpeedMove * a_2 * Time.deltaTime);
                _currentCharacterModel._animator.speed = _currentCharacterModel._animator.speed - (_currentCharacterModel._animator.speed * 0.1f * Time.deltaTime);
                if (_currentSpeedMove <= 20)
                {
                    HudController.Instance._boostsActive.SetActive(PromotionConfig.Promotion.Head_Start, false);
                    _currentSpeedMove = old_currentSpeedMove;
                    _currentCharacterModel._animator.speed = old_speedAnim;
                    stateHeadStart = 0;
                    addScore = true;
                    // Reloads the segment config with speed (update true), replacing the boosted
                    // values.
                    ConfigValueForSegment(true);
                    TouchControl._this.SetTouchControlCanTouch(true);
                }
                break;
        }
    }

    /// <summary>
    /// Head start tuning: a_1 growth and a_2 decay rates per second, a_3 the z where deceleration
    /// starts, a_4 the speed cap.
    /// </summary>
    public float a_1 = 0.5f;
    public float a_2 = 0.8f;

    public float a_3 = 470f;
    public float a_4 = 150f;

    #endregion

    #region QUEST

    /// <summary>
    /// Adds progress to the active relic quest only when the type matches, the character is alive,
    /// the mode is normal play, the relic is ON and it belongs to the playing character.
    /// </summary>
    public void CheckRelicQuest(double value, SaveGame.Relic.TypeQuest type, int headStar = 0)
    {
        if (_indexRelicQuest != -1 && type == SaveGame._this.dataSaveDetail._listRelic[_indexRelicQuest]._typeQuest)
        {
            if (!IsDie() && !SegmentManager._this._isSpecialEvent && !TutorialControl._this.IsInTutorialState())
            {
                SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
                if (_data._listRelic[_indexRelicQuest]._state != SaveGame.Relic.StateRelic.Relic_IsON)
                {
                    return;
                }

                if (_data._listRelic[_indexRelicQuest]._characterUse != SaveGame._this.GetCharacterPlaying())
                {
                    return;
                }
                AddRelicQuestValue(value, headStar);
            }
        }
    }

    /// <summary>
    /// A zero headStar adds the value to the relic's current value; a non-zero one sets it to the
    /// snapshot taken at boost start plus the value. Example: snapshot 1000 and boost score 300
    /// give 1300, then 320 gives 1320, not 1620.
    /// </summary>
    void AddRelicQuestValue(double value, int headStar)
    {
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;

        if (headStar == 0)
        {
            _data._listRelic[_indexRelicQuest]._currentValue += value;
        }
        else
        {
            _data._listRelic[_indexRelicQuest]._currentValue = oldValueRelicQuest + value;
        }

        // Once the relic quest reaches 100% the relic is marked complete and the unlock effect
        // plays.
        if (SaveGame._this.GetPercentRelicQuest(_indexRelicQuest) >= 1)
        {
            _data._listRelic[_indexRelicQuest]._state = SaveGame.Relic.StateRelic.Relic_Complete;
            if (HudRelicUnlockProcess.Instance.gameObject.activeSelf)
            {
                HudRelicUnlockProcess.Instance.SetRunOutRelicUnlock();
            }
            EffectInstantGame.Instance.AddRelicUnlock("Relic is unlocked!");
        }
    }

    #endregion

    #region PET
    /// <summary>
    /// Pet_10 is driven by an animator bool; other pets play the "begin" state once, guarded by
    /// petAnim so repeated calls don't restart it.
    /// </summary>
    public void SetPetRun()
    {
        if (_birdModel._bird != null)
        {
            if (_birdModel._type == PetData.enumPetConfigState.Pet_10)
            {
                _birdModel._bird._anim.SetBool("beginrun", true);
            }
            else
            {
                if (!petAnim.Equals("begin"))
                {
                    petAnim = "begin";
                    _birdModel._bird._anim.Play("begin");
                }
            }
        }
    }
    #endregion

    #region PowerSlowUp
    /// <summary>
    /// isSlowMotion
    /// </summary>
    private bool _isSlowMotion;
    /// <summary>
    /// Slow-motion state: the saved time scale, physics step and accelerations that EndSlow
    /// restores, plus the running timer coroutine.
    /// </summary>
    public GameObject _parSlow;
    Coroutine _coroutineSlow;
    private float _timeScaleSlow;
    private float _oldFixUpdate;
    float _oldAccelerationSpeedOnAir;
    float _oldAccelertaionSpeedOnGround;
    bool _hasPauseSlo;
    private float _pause_fixedDeltaTime;
    private float _pause_timeScale;
    private float _pause_currentAccelerationSpeedOnAir;
    private float _pause_currentAcceletaionSpeed;
    /// invoke start slow 
    public void StarSlow()
    {
        // Slow motion only starts when it isn't active and the first high-jump hint has been
        // passed and jumped.
        if (!_isSlowMotion && SegmentManager._this.CurrentHintHighJumpPass > 1)
        {
            _activeHint = false;
            Firebase_Analytics.Analytics_Using_Boosts(RewardDesign.PowerItems.Slo_Mo);
            _isSlowMotion = true;
            // Keeps the time scale from before slow motion so EndSlow can return to it.
            _timeScaleSlow = Time.timeScale;
            _parSlow.SetActive(true);

            // Air and ground sideways accelerations are scaled down; the originals are kept for
            // EndSlow and SetConfigValueForSegment.
            _oldAccelerationSpeedOnAir = _currentAccelerationSpeedOnAir;
            _currentAccelerationSpeedOnAir *= GameDesignParam.Instance._speedSlowOnAir;

            _oldAccelertaionSpeedOnGround = _currentAcceletaionSpeed;
            _currentAcceletaionSpeed *= GameDesignParam.Instance._speedSlowOnGround;

            HudController.Instance.DisappearTimeShift();

            if (_coroutineSlow != null)
            {
                StopCoroutine(_coroutineSlow);
            }
            _coroutineSlow = StartCoroutine(WaiteSlowMotion());
            // Eases the time scale to the slow value over 0.2 s instead of switching at once.
            LeanTween.value(gameObject, Time.timeScale, GameDesignParam.Instance._timeScaleSlow, 0.2f).setOnUpdate((float val) =>
              {
                  Time.timeScale = val;
              });
            // Saves the physics step and scales it by the current time scale so physics stays
            // smooth at low time scales.
            _oldFixUpdate = Time.fixedDeltaTime;
            Time.fixedDeltaTime = GameDesignParam.Instance._timeFixedUpdate * Time.timeScale;
        }

    }

    /// <summary>
    /// Duration comes from the Timeshift row at the level in power-up slot 2 and is also stored in
    /// GameDesignParam.
    /// </summary>
    IEnumerator WaiteSlowMotion()
    {
        float time = 0;
        time = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail[SaveGame._this.dataSaveDetail._listPowerUp[2]._level].value;
        GameDesignParam.Instance._timeSlowMotion = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail[SaveGame._this.dataSaveDetail._listPowerUp[2]._level].value;
        // Waits in real time, so the slowed time scale doesn't lengthen the boost.
        yield return new WaitForSecondsRealtime(GameDesignParam.Instance._timeSlowMotion);
        EndSlow(0.25f);
    }

    /// invoke end slow
    void EndSlow(float time = 0)
    {
        // With time 0 everything is restored at once (used on death and pause). Otherwise the time
        // scale is tweened back over one second while the physics step and accelerations are
        // restored at once.
        if (_isSlowMotion)
        {
            if (_coroutineSlow != null)
            {
                StopCoroutine(_coroutineSlow);
            }
            if (time == 0)
            {
                Time.timeScale = _timeScaleSlow;
                HudController.Instance.AppearTimeShift();
                _parSlow.SetActive(false);
                _isSlowMotion = false;

                _currentAccelerationSpeedOnAir = _oldAccelerationSpeedOnAir;
                _currentAcceletaionSpeed = _oldAccelertaionSpeedOnGround;

                Time.fixedDeltaTime = _oldFixUpdate;

            }
            else
            {
                LeanTween.value(gameObject, Time.timeScale, _timeScaleSlow, 1).setOnUpdate((float val) =>
                {
                    Time.timeScale = val;
                });
                HudController.Instance.AppearTimeShift();
                Time.fixedDeltaTime = _oldFixUpdate;
                _parSlow.SetActive(false);
                _isSlowMotion = false;

                _currentAccelerationSpeedOnAir = _oldAccelerationSpeedOnAir;
                _currentAcceletaionSpeed = _oldAccelertaionSpeedOnGround;

            }
        }
    }

    /// use when pause
    public void SetPauseSloMo()
    {
        // Pausing ends slow motion at once rather than pausing it.
        if (_isSlowMotion)
        {
            EndSlow();
        }
    }

    public void ResumePauseSlomo()
    {
    }

    #endregion

    #region PowerCoinMagnet
    /// <summary>
    /// IsUseCoinMagnet
    /// </summary>
    public GameObject _iconCoinMagnet;
    /// <summary>
    /// True while the coin magnet runs; the icon above the character shows meanwhile.
    /// </summary>
    public bool _isUseCoinMagnet;
    Coroutine _coroutineCoinMagnet;
    DateTime timeCoinMagnet;
    /// <summary>
    /// Restarting the magnet stops the previous timer, so the duration restarts from the full
    /// value.
    /// </summary>
    public void StarCoinMagnet()
    {
        Firebase_Analytics.Analytics_Using_Boosts(RewardDesign.PowerItems.Coin_Magnet);
        if (_coroutineCoinMagnet != null)
        {
            StopCoroutine(_coroutineCoinMagnet);
        }
        HudController.Instance.DisappearActiveCoin();
        _coroutineCoinMagnet = StartCoroutine(WaiteCoinMagnet());
    }

    IEnumerator WaiteCoinMagnet()
    {
        _isUseCoinMagnet = true;
        _iconCoinMagnet.SetActive(true);

        Vector3 pos = _iconCoinMagnet.transform.localPosition;
        // Character 35 uses a higher icon position than the others.
        if (SaveGame._this.GetCharacterPlaying() == 35)
        {
            pos = new Vector3(0, 2.75f, -0.103f);
        }
        else
        {
            pos = new Vector3(0, 1.38f, -0.103f);
        }
        _iconCoinMagnet.transform.localPosition = pos;
        timeCoinMagnet = DateTime.Now;

        float time = 0;
        time = GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail[SaveGame._this.dataSaveDetail._listPowerUp[0]._level].value;



        // The CoinMagnet component under the character must exist; it is switched on here and off
        // in EndCoinMaget and Respawn.
        _transform.GetComponentInChildren<CoinMagnet>().SetCoinMagnet(true);
        // Scaled wait, so during slow motion the magnet lasts longer in real time.
        yield return new WaitForSeconds(time);
        EndCoinMaget();
    }

    /// <summary>
    /// Safe to call when the magnet isn't active; OnDie calls it unconditionally.
    /// </summary>
    void EndCoinMaget()
    {
        if (_isUseCoinMagnet)
        {
            if (_coroutineCoinMagnet != null)
            {
                StopCoroutine(_coroutineCoinMagnet);
            }
            HudController.Instance.AppearActiveCoin();
            _transform.GetComponentInChildren<CoinMagnet>().SetCoinMagnet(false);
            _isUseCoinMagnet = false;

            _iconCoinMagnet.SetActive(false);
        }
    }
    public bool IsUseCoinMagnet()
    {
        return _isUseCoinMagnet;
    }

    #endregion

    #region PASS EVENT TREASTURE

    /// <summary>
    /// xu ly quest find treasure
    /// </summary>
    int _roadNo;
    /// <summary>
    /// Weekly treasure event: road numbers where markers sit, a count of big coins, and passed
    /// flags.
    /// </summary>
    int _roadHa;
    public int _numBigCoin;
    public bool _pasNo;
    public bool _pasHa;
    public bool _pasIn;
    /// start play
    private void StartPlayEvent()
    {
        // Road thresholds are percentages of the event's road count, truncated, plus 1: 40 roads
        // at 33% gives 13 + 1 = 14.
        _pasNo = false;
        _pasHa = false;
        _pasIn = false;
        _numBigCoin = 0;
        int maxRoad = SegmentManager._this.GetMaxRoadDesign();
        _roadNo = (int)(maxRoad * (GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].distance_percent / 100f)) + 1;
        _roadHa = (int)(maxRoad * (GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[1].distance_percent / 100f)) + 1;
    }
    #endregion

    #region POWER MAGICIAN
    /// <summary>
    /// StarPassObstacle
    /// </summary>
    /// <returns></returns>
    public int _statePassObstacle;
    /// <summary>
    /// Obstacle pass state: 0 unused, 1 active, 2 used; Respawn resets it to 0, so it works once
    /// per run.
    /// </summary>
    Coroutine _coroutinePassObstaclet;
    public void StarPassObstacle()
    {
        if (_statePassObstacle == 0)
        {
            _statePassObstacle = 1;
            if (_coroutinePassObstaclet != null)
            {
                StopCoroutine(_coroutinePassObstaclet);
            }
            _coroutinePassObstaclet = StartCoroutine(WaitePassObstacle());
        }
    }

    IEnumerator WaitePassObstacle()
    {
        // Obstacle colliders are switched off for five seconds of scaled time, then
        // EndPassObstacle switches them back.
        SegmentManager._this.SetObstacleCheckCollier(false);

        yield return new WaitForSeconds(5);
        EndPassObstacle();
    }

    void EndPassObstacle()
    {
        if (_statePassObstacle == 1)
        {
            if (_coroutinePassObstaclet != null)
            {
                StopCoroutine(_coroutinePassObstaclet);
            }
            _statePassObstacle = 2;
            SegmentManager._this.SetObstacleCheckCollier(true);
        }
    }
    #endregion

    #region OTHER FUCNTION

    /// <summary>
    /// Unity calls this when the component is reset in the editor; it restores the default jump
    /// direction.
    /// </summary>
    void Reset()
    {
        JumpPoint = Vector3.up;
    }

    public void OnSwitchControlType(enumCharacterTypeControl type)
    {
        _typeControl = enumCharacterTypeControl.ControlType3;
    }

    #region START GAME

    public void SetScoreHeadStart(int lvl)
    {

    }

    /// <summary>
    /// Must run before any update: it creates the model, quest list and sound player that Respawn
    /// uses, then resets the run and releases the kinematic body.
    /// </summary>
    public void Init()
    {
        _basePosition = _transform.position;
        JumpPoint.Normalize();
        InitModel(SaveGame._this.GetCharacterPlaying(), SaveGame._this.GetSkinCharacterPlaying());
        _currentScore = 0;
        _currentDistance = 0;

        // Sized to the saved quest slots so ResetQuestVar can index it.
        listQuestStatus = new varQuestStatus[SaveGame._this.dataSaveDetail.questState.Count];

        characterSoundPlay = GetComponentInChildren<CharacterSoundPlay>();

        ResetScore();
        Respawn();

        SunFollow._this.Init(SaveGame._this.GetCurrentWorldPlay());
        AutoPlayAction._this.Init();

        // Physics starts here; until now Awake kept the body kinematic.
        _rigidbody.isKinematic = false;
        _rigidbody.interpolation = RigidbodyInterpolation.Interpolate;

        _isInited = true;
    }
    #endregion

    #region RELATE POINT QUEST
    /// <summary>
    /// AddCountTouch
    /// use when touch left or right
    /// </summary>
    public void AddCountTouch()
    {
        // Called for sideways touches started during a long jump; the total decides one-touch
        // landings.
        _countTouch++;
    }
    /// <summary>
    /// Call method to add obstacle coint collect in a segment
    /// </summary>
    /// <param name="lvlSegment">level segment obstacle</param>
    /// <param name="coin">total coin</param>
    public void AddListCoinSegment(int lvlSegment, int coin)
    {
        /// add to list
        /// && then check at OnDie()
        bool isActiveNew = true;
        // Consecutive calls with the same level merge: (2,5) then (2,3) give one entry of level 2
        // with 8 coins, and (3,4) then adds a new entry.
        ListSegmentCoin _segment;
        _segment = new ListSegmentCoin();
        if (_listSegmentCoin.Count > 0)
        {
            if (_listSegmentCoin[_listSegmentCoin.Count - 1]._levelSegment == lvlSegment)
            {
                _segment._levelSegment = lvlSegment;
                _segment._totalCoin = _listSegmentCoin[_listSegmentCoin.Count - 1]._totalCoin + coin;
                _listSegmentCoin[_listSegmentCoin.Count - 1] = _segment;
                isActiveNew = false;
            }
        }

        if (isActiveNew)
        {
            _segment._totalCoin = coin;
            _segment._levelSegment = lvlSegment;
            _listSegmentCoin.Add(_segment);
        }
    }

    /// <summary>
    /// Check đã lượm hết coin trong 1 segment chưa
    /// use at OnDie and touch middle maker (seg spawn new)
    /// </summary>
    ///  <param name="isTarget">touch middle maker (seg spawn new) and check missing?</param>
    /// <returns>true dont missing coin</returns>
    private bool CheckDontMissCoin(bool isTager)
    {
        // Decides the don't-miss-coin quest. Once its flag is set it returns true. Otherwise,
        // while the run score is at most the quest value, a check with isTager false records a
        // miss if the coins collected in the current segment fall short of its total. When the
        // score exceeds the value, it succeeds unless a miss was recorded.
        if (_varQuestCheck._varQuestDontMissCoin.totalInOneRun == 0)
        {
            /// get quest detail coin_08
            int index = (SaveGame._this.dataSaveDetail.currentQuestGroup * 3);
            // Looks through the three quest rows of the current group for coin_08 to get its score
            // target; with no such quest the target stays 0.
            int value = 0;
            for (int i = 0; i < 3; i++)
            {
                GameDesign.FileSkyDance_Challenges.Sheetquest_design.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[index + i];
                QuestHudManager.enumTypeQuest _quest = QuestHudManager.GetTypeQuest(_detail.quest_id);
                if (_quest == QuestHudManager.enumTypeQuest.coin_08)
                {
                    value = _detail.value;
                }
            }

            // Example with a target of 500: below 500 each segment change checks for misses; the
            // first check above 500 with no miss sets the flag.
            if (GetCurrentScore() <= value)
            {
                if (!isTager)
                {
                    // Only entries of the current segment level are compared with
                    // CoinCollectInSegment.
                    for (int i = 0; i < _listSegmentCoin.Count; i++)
                    {
                        if (_listSegmentCoin[i]._levelSegment == _currentLevelSegment)
                        {
                            if (CoinCollectInSegment < _listSegmentCoin[i]._totalCoin)
                            {
                                hasMissCoin = true;
                            }
                        }
                    }
                    return false;
                }
            }
            else
            {
                if (hasMissCoin)
                {
                    return false;
                }
                _varQuestCheck._varQuestDontMissCoin.totalInOneRun = 1;
                return true;
            }
        }
        else
        {
            return true;
        }
        // Reached when the score is still under the target and isTager is true: no result yet.
        return false;
    }

    #endregion


    public void OnChangeQualitySetting()
    {
        // Above quality level 4, with shadows on in the save, the projector shadow is hidden;
        // otherwise it shows.
        if (QualitySettings.GetQualityLevel() > 4 && SaveGame._this.dataSaveDetail._isShadow)
        {
            ProjectorShadow.gameObject.SetActive(false);
        }
        else
        {
            ProjectorShadow.gameObject.SetActive(true);
        }

        // At quality 3 or lower the sand and dust particles are off; the sand variant follows the
        // world (ice or other).
        if (QualitySettings.GetQualityLevel() <= 3)
        {
            if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Ice_Map)
            {
                ParticalSand_ICE.SetActive(false);
            }
            else
            {
                ParticalSand.SetActive(false);
            }
            ParticalDust.SetActive(false);
        }
        else
        {
            if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Ice_Map)
            {
                ParticalSand_ICE.SetActive(true);
            }
            else
            {
                ParticalSand.SetActive(true);
            }
            ParticalDust.SetActive(true);
        }
    }

    #region MODEL

    /// <summary>
    /// Builds the resource name from the row's Index_In_game and a 1-based skin: Index_In_game 4
    /// with skin 0 gives "Man_4_Skin_1".
    /// </summary>
    public static string GetNameModel(int index, int skin)
    {
        StringBuilder _str = new StringBuilder();

        int type = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].Index_In_game;
        _str.AppendFormat("Man_{0}_Skin_{1}", type, (skin + 1));
        return _str.ToString();
    }


    /// <summary>
    /// Same numbering in short form: "M4_S1".
    /// </summary>
    public static string GetNameAvatar(int index, int skin)
    {
        StringBuilder _str = new StringBuilder();

        int type = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].Index_In_game;
        _str.AppendFormat("M{0}_S{1}", type, (skin + 1));
        return _str.ToString();
    }

    public CharacterModel GetCharacterModel(int index, int skin)
    {
        // Debug override: when _debugChar is set, character 0 is replaced by _debugChar - 1 and
        // skin 0 by _debugSkin - 1.
        if (_debugChar != -1)
        {
            if (index == 0)
            {
                index = _debugChar - 1;
                if (skin == 0)
                {
                    skin = _debugSkin - 1;
                }
            }
        }
        StringBuilder pathFolderModel = new StringBuilder();
        // With both debug values set, the path uses the raw index + 1 rather than Index_In_game.
        if (_debugSkin != -1 && _debugChar != -1)
        {
            pathFolderModel.AppendFormat("CharactersModel/Man_{0}_Skin_{1}", index + 1, skin + 1);
        }
        else
        {
            pathFolderModel.AppendFormat("CharactersModel/{0}", GetNameModel(index, skin));
        }
        // Loads the prefab from Resources and clones it; the prefab must have a CharacterModel
        // component.
        GameObject obj = Instantiate(Resources.Load(pathFolderModel.ToString())) as GameObject;
        return obj.GetComponent<CharacterModel>();
    }

    /// <summary>
    /// Init model change from prefab load from resource folder
    /// </summary>
    /// <param name="type"></param>
    public void InitModel(int index, int skin)
    {
        // Replaces the current model and its clone with freshly loaded ones for the given
        // character and skin.
        if (_currentCharacterModel != null)
        {
            Destroy(_currentCharacterModel._cloneModel.gameObject);
            Destroy(_currentCharacterModel.gameObject);
        }

        // The first instance is the visible model, placed one unit below the root and facing
        // forward.
        CharacterModel newModel = GetCharacterModel(index, skin);

        _currentCharacterModel = newModel;

        newModel.transform.SetParent(_transform);

        newModel.transform.localPosition = Vector3.down;
        newModel.transform.localEulerAngles = Vector3.zero;

        newModel.gameObject.AddComponent<CharacterTriggerAnim>();
        // A second instance becomes the hidden animation clone, with renderers off, always
        // animating and inactive. The start cinematic turns it on and reads its hip position.
        newModel = GetCharacterModel(index, skin);
        _currentCharacterModel._cloneModel = newModel;

        newModel.gameObject.name += "AnimClone";
        newModel._animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
        SkinnedMeshRenderer[] renderSkin = newModel.GetComponentsInChildren<SkinnedMeshRenderer>();
        foreach (SkinnedMeshRenderer render in renderSkin)
        {
            render.enabled = false;
        }
        MeshRenderer[] renderMat = newModel.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer render in renderMat)
        {
            render.enabled = false;
        }
        newModel.gameObject.SetActive(false);

        // The lean effect rotates the visible model, and its child rigidbodies become the death
        // ragdoll.
        _varEffectGroundTurnLR._animTransform = _currentCharacterModel.transform;
        _childRigidBodiesRagdoll = _currentCharacterModel.transform.GetComponentsInChildren<Rigidbody>();

        CharacterSoundPlay._this.SetAudioClipFromModel(_currentCharacterModel);
        _characterName = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index].name;
    }

    public void ConfigValueForSegment(bool update)
    {
        // Picks the config of the current segment level, or the tutorial's current config while
        // the tutorial is unfinished.
        SegConfig currentSegment = SegmentManager._this.GetSegment(_currentLevelSegment);
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            currentSegment = SegmentManager._this.GetCurrentSegmentConfig();
        }

        SetConfigValueForSegment(currentSegment, update);

        // Records in the save that speed 21 or more has been reached, which sets the passHintJump
        // flag.
        if (_currentSpeedMove >= 21 && SaveGame._this.dataSaveDetail.passHintJump == false)
        {
            SaveGame._this.dataSaveDetail.passHintJump = true;
        }
    }

    /// <summary>
    /// Set config for SEGMENT
    /// </summary>
    /// <param name="currentSegment"></param>
    void SetConfigValueForSegment(SegConfig currentSegment, bool update)
    {
        // Copies the segment's tuning into the _current fields; speed is only replaced when update
        // is true, so an active head start keeps its boosted speed.
        _currentAcceletaionSpeed = currentSegment.AccelerationSpeed;
        _currentAccelerationSpeedOnAir = currentSegment.AccelerationSpeedOnAir;


        // During slow motion the new accelerations become the values to restore, and the slowed
        // versions are applied.
        if (_isSlowMotion)
        {
            _oldAccelerationSpeedOnAir = _currentAccelerationSpeedOnAir;
            _currentAccelerationSpeedOnAir *= GameDesignParam.Instance._speedSlowOnAir;

            _oldAccelertaionSpeedOnGround = _currentAcceletaionSpeed;
            _currentAcceletaionSpeed *= GameDesignParam.Instance._speedSlowOnGround;
        }

        _currentAcceletaionSpeedMoveOnAir = currentSegment.AccelerationSpeedMoveOnAir;
        _currentAccelerationSpeedOnAirMax = currentSegment.AccelerationSpeedOnAirMax;

        if (update)
        {
            _currentSpeedMove = currentSegment.SpeedMove;
        }
        _currentMultiplyOnAirSpeed = currentSegment.MultiplyOnAirSpeed;
        _currentMultiplyOnAirShortJumpSpeed = currentSegment.MultiplyOnAirShortJumpSpeed;

        _currentJumpForce = currentSegment.JumpForce;
        _currentJumpForceShortJump = currentSegment.JumpForceShortJump;
        _currentJumpPushForce = currentSegment.JumpPushForce;
        _currentForceGravity_ = currentSegment.ForceGravity;
        _currentForceGravityShortJump = currentSegment.ForceGravityShortJump;
        _currentForceSpeedWhenToGround = currentSegment.ForceSpeedWhenToGround;
        _currentTimeOnAirBeforeDie = currentSegment.TimeOnAirBeforeDie;
    }

    #endregion


    /// <summary>
    /// True freezes the ragdoll bones (normal play); false lets them fall on death.
    /// </summary>
    void SetChildRigidBodiesKinimatic(bool isKinematic)
    {
        if (_childRigidBodiesRagdoll != null)
        {
            foreach (Rigidbody _rb in _childRigidBodiesRagdoll)
            {
                _rb.isKinematic = isKinematic;
            }
        }
    }

    /// <summary>
    /// Back to the start position with zero rotation.
    /// </summary>
    public void RePosition()
    {
        _transform.position = _basePosition;
        /// fix rotation init
        _transform.eulerAngles = Vector3.zero;
    }

    public void Respawn()
    {
        // Resets the whole run state to the start line: physics, control, score, coins, quest
        // counters, boosts, pet and effects. Init calls it, and a new run after a death would too.
        ShardManager.instance.RefreshShardSpawnData();
        _currentCharacterModel._animator.enabled = true;
        ParticalSand.SetActive(false);
        ParticalSand_ICE.SetActive(false);
        _varStartEffect.StartState = 0;
        _isCanControl = false;
        _isCheck = true;
        _currentLevelSegment = 0;

        // Segment level 0 config with speed, before the state and jump values below read from it.
        ConfigValueForSegment(true);

        _rigidbody.useGravity = true;

        _characterStateMode = enumCharacterStateMode.CHARACTER_STATE_NORMAL_MODE;

        _isMoveLeft = false;
        IsMoveRight = false;
        beginCheckDouble = false;
        hasJump = false;

        // RUN state also sets run interpolation through the property setter.
        _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_RUN;
        _currentTimeDelayFlyModeBeforeDie = 0;

        RePosition();
        _rigidbody.velocity = Vector3.zero;

        _controlType = enumControlType.CONTROL_TYPE_MOVE;

        CurrentPath = null;
        CurrentPathModelCurve = null;
        CurrentRoad = null;

        _activeMultiScore = false;
        _currentTimeAddScore = 0;
        _currentCoin = 0;
        _currentShard = 0;
        _coinDouble = 0;
        _startCollect = 0;
        _isChestReward = false;

        _reviveTimes = 0;
        // Counts restarts; Awake sets it to -1, so the first Respawn makes it 0.
        _numRestarNow++;
        HudController.Instance._isActiveChest = 0;
        // The segment where the in-run chest appears, from the row for the saved chest day.
        _segSpawnChest = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetfeet_spawn._propertyDetail[SaveGame._this.dataSaveDetail._dayCollectChest].seg;

        _currentTypeJump = enumTypeJump.TYPE_JUMP_SHORT;
        _currentJumpJumpType = _currentTypeJump;

        // Start with short-jump gravity and air speed until a jump or fall chooses others.
        _currentForceGravityNow = _currentForceGravityShortJump;
        _currentMultiplyOnAirSpeedNow = _currentMultiplyOnAirShortJumpSpeed;

        IsFirstHoldInCurvePathState = -1;

        // Ragdoll bones frozen, and both models put in idle.
        SetChildRigidBodiesKinimatic(true);
        SetIde();

        _varEffectGroundTurnLR._baseY = 0;
        _varEffectGroundTurnLR._currentY = 0;
        _varEffectGroundTurnLR._animTransform.eulerAngles = Vector3.zero;

        _varTrickShot.statePerfectJump = 0;

        _varHelperJump.state = 0;

        // Order matters: lifetime counters from the save, then per-run reset, then achievements.
        SynQuestCheckFromSave();
        ResetQuestVar();
        SynAchivementCheckFromSave();

        characterSoundPlay.Respawn();



        hasQuestTimeCollecetTrophy = SaveGame._this.HasQuest(QuestHudManager.enumTypeQuest.trophy_06);
        _varCheckCharacterStuck.State = 0;

        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Jump1;
        }

        // Relic timers start outside the 10-second bonus window.
        _timePerfectGrind = 20f;
        _timePerfectSingle = 20f;
        _timeHitSandFall = 20f;
        _timePerfectARow = 20f;
        _timePassChasm = 20;
        _timeDoubleJump = 20f;
        _timeImmediately = 20;
        _timeLandingAfterChasm = 20f;

        if (_birdModel._bird != null)
        {
            _birdModel._bird._anim.Play("idle");
        }


        _statePassObstacle = 0;
        _coinAddMidas = 0;
        _coinHand_of_Midas = 0;
        _isSlowMotion = false;
        _isUseCoinMagnet = false;

        // The magnet component is forced off in case a run ended while it was active.
        _transform.GetComponentInChildren<CoinMagnet>().SetCoinMagnet(false);
        AnimCharacterConfig.Instance.Init(SaveGame._this.GetCharacterPlaying());

        petAnim = string.Empty;
        InitPet();
        /// game play
        EffectInstantGame.Instance.FakeIn(false);
        ResetBoost();
    }

    /// <summary>
    /// Shows the clone and returns both animators to idle with the start flags cleared.
    /// </summary>
    public void SetIde()
    {
        _currentCharacterModel._cloneModel.gameObject.SetActive(true);
        _currentCharacterModel._animator.SetBool("HasStartGameNoZ", false);
        _currentCharacterModel._cloneModel._animator.SetBool("HasStartGame", false);

        _currentCharacterModel._animator.Play("idle");
        _currentCharacterModel._cloneModel._animator.Play("idle");
    }

    /// <summary>
    /// Destroys any current pet object and lets BirdFollow spawn a fresh one.
    /// </summary>
    public void InitPet()
    {
        if (!_birdModel.gameObject.activeSelf)
        {
            _birdModel.gameObject.SetActive(true);
        }

        if (_birdModel._bird != null)
        {
            Destroy(_birdModel._bird.gameObject);
            _birdModel._bird = null;
        }
        _birdModel.Respawn();
    }

    /// <summary>
    /// When the trophy_06 quest is held and its reset time has passed, clears the lifetime trophy
    /// count and schedules the next reset with the quest's value_2.
    /// </summary>
    private void UpdateTimeCollectTrophy()
    {
        if (hasQuestTimeCollecetTrophy)
        {
            if ((SaveGame._this.dataSaveDetail.timeResetCollectTrophy - DateTime.Now).TotalSeconds <= 0)
            {
                _varQuestCheck._varQuestTrophy.totalInGame = 0;
                int index = (SaveGame._this.dataSaveDetail.currentQuestGroup * 3);
                for (int i = 0; i < 3; i++)
                {
                    GameDesign.FileSkyDance_Challenges.Sheetquest_design.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[index + i];
                    QuestHudManager.enumTypeQuest _quest = QuestHudManager.GetTypeQuest(_detail.quest_id);
                    if (_quest == QuestHudManager.enumTypeQuest.trophy_06)
                    {
                        SaveGame._this.SetNextTimeResetCollectTrophy(_detail.value_2);
                        break;
                    }
                }
            }
        }
    }

    public void ResetScore()
    {
        _currentScore = 0;
        _currentDistance = 0;
    }

    /// <summary>
    /// Ground means RUN state; push-jump, air, die and revive all count as not on ground.
    /// </summary>
    private bool IsGround()
    {
        return _characterState == enumCharacterState.CHARACTER_STATE_RUN;
    }

    public bool IsFlyMode()
    {
        return _characterStateMode == enumCharacterStateMode.CHARACTER_STATE_FLY_MODE;
    }

    #region COLLIDER

    /// <summary>
    /// Repeats the landing transition while the body still touches ground but is marked airborne,
    /// without any quest counting; touching an obstacle keeps triggering the die check.
    /// </summary>
    void OnCollisionStay(Collision colide)
    {
        if (colide.gameObject.CompareTag(tagGround))
        {
            switch (_characterState)
            {
                case enumCharacterState.CHARACTER_STATE_DIE:
                    return;
                case enumCharacterState.CHARACTER_STATE_ON_AIR:
                    _characterState = enumCharacterState.CHARACTER_STATE_RUN;

                    switch (_currentJumpJumpType)
                    {
                        case enumTypeJump.TYPE_JUMP_LONG:
                            _currentCharacterModel._animator.Play("Roll");
                            break;
                        case enumTypeJump.TYPE_JUMP_SHORT:
                        case enumTypeJump.TYPE_JUMP_FLIP:
                            _currentCharacterModel._animator.Play(_animShortEnd);
                            break;
                    }
                    _rigidbody.velocity = Vector3.zero;

                    if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
                    {
                        // Scaling by 0.02 / fixedDeltaTime keeps the velocity change of a
                        // Force-mode push the same at any physics step: at 0.01 s the force
                        // doubles and lasts half as long.
                        _rigidbody.AddForce(_transform.forward * _currentForceSpeedWhenToGround * (0.02f / Time.fixedDeltaTime));
                    }
                    break;
            }


            // Any ground contact ends fly mode.
            if (_characterStateMode == enumCharacterStateMode.CHARACTER_STATE_FLY_MODE)
            {
                _characterStateMode = enumCharacterStateMode.CHARACTER_STATE_NORMAL_MODE;
            }
        }
        else if (colide.gameObject.CompareTag(tagObstacle))
        {
            CheckTypeDieWhenHitObstacle();
        }
    }

    /// <summary>
    /// The death type follows the state at impact: running, or a long or short jump in the air; in
    /// other states nothing happens.
    /// </summary>
    void CheckTypeDieWhenHitObstacle()
    {
        switch (_characterState)
        {
            case enumCharacterState.CHARACTER_STATE_RUN:
                OnDie(enumTypeDie.HitObstacleWhenRun);
                break;
            case enumCharacterState.CHARACTER_STATE_ON_AIR:
            case enumCharacterState.CHARACTER_STATE_PUSH_JUMP:
                OnDie(_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG ? enumTypeDie.HitObstacleWhenLongJump : enumTypeDie.HitObstacleWhenShortJump);
                break;
        }
    }

    /// <summary>
    /// Handles landing on ground: animation, forward push, quest and relic counting for long
    /// landings, road and segment progress, buffered jumps, and double and triple jump detection.
    /// </summary>
    void OnCollisionEnter(Collision colide)
    {
        if (colide.gameObject.CompareTag(tagObstacle))
        {
            CheckTypeDieWhenHitObstacle();
        }
        else if (colide.gameObject.CompareTag(tagGround))
        {
            if (_characterState == enumCharacterState.CHARACTER_STATE_DIE)
            {
                return;
            }

            bool isLongJump = false;
            bool isLanding = false;
            bool isPerfectLanding = false;
            string animWhenEnd = string.Empty;

            /// log velocity
            /// get before change
            /// if not will loss data velocity
            Vector3 velocity = _rigidbody.velocity;

            // A pending-less helper state (1 or 3) resets on any ground contact; state 2 is kept
            // for the replay below.
            if (_varHelperJump.state == 1 || _varHelperJump.state == 3)
            {
                _varHelperJump.state = 0;
            }

            // Only a change from air to ground counts as a landing; the time is kept for the
            // double-jump check in Jump.
            if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR)
            {
                isLanding = true;
                _characterState = enumCharacterState.CHARACTER_STATE_RUN;

                _stateCheckMomentJump = 1;

                switch (_currentJumpJumpType)
                {
                    case enumTypeJump.TYPE_JUMP_LONG:
                        animWhenEnd = "Roll";
                        _birdModel.SetCharState(BirdFollow.StateChar._EndJumpLong);
                        break;
                    case enumTypeJump.TYPE_JUMP_SHORT:
                    case enumTypeJump.TYPE_JUMP_FLIP:
                        animWhenEnd = _animShortEnd;
                        _birdModel.SetCharState(BirdFollow.StateChar._EndJumpShort);
                        break;
                }
                _rigidbody.velocity = Vector3.zero;

                if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
                {
                    _rigidbody.AddForce(_transform.forward * _currentForceSpeedWhenToGround * (0.02f / Time.fixedDeltaTime));
                    isLongJump = true;


                    // Character 13 skips the long landing sound.
                    if (SaveGame._this.GetCharacterPlaying() != 13)
                    {
                        characterSoundPlay.PlaySoundLongJumpLand();
                    }
                }
                else
                {
                    characterSoundPlay.PlaySoundShortJumpLand();
                }

                _timeCheckMomentJump = DateTime.Now;
            }

            if (_characterStateMode == enumCharacterStateMode.CHARACTER_STATE_FLY_MODE)
            {
                _characterStateMode = enumCharacterStateMode.CHARACTER_STATE_NORMAL_MODE;
            }

            // After a long jump the wind sound stops and a quick re-jump can count as a moment
            // jump (state 1, or 2 if perfect below).
            if (isLongJump)
            {
                CharacterSoundPlay._this.EndWindEffect();

                _varQuestCheck._varQuestMomentLandJump.stateLanding = 1;
            }
            else
            {
                _varQuestCheck._varQuestMomentLandJump.stateLanding = 0;
            }
            // Quest counting runs only on the first contact with a new path piece, so staying on
            // the same piece adds nothing.
            PathModel _pathModel = colide.gameObject.GetComponent<PathModel>();
            if (CurrentPath != _pathModel)
            {
                CurrentPath = _pathModel;
                if (isLongJump)
                {
                    // A perfect landing means a collider tagged TrickshotsPerfectLanding lies
                    // within 5 units below the character.
                    RaycastHit[] hit = Physics.RaycastAll(_transform.position, -_transform.up, 5f);

                    for (int i = 0; i < hit.Length; i++)
                    {
                        if (hit[i].collider.CompareTag(tagTrickshotsPerfectLanding))
                        {
                            isPerfectLanding = true;
                            break;
                        }
                    }

                    if (isPerfectLanding)
                    {
                        CompleteTrickShot(enumTypeTrickShot.LandInTheMiddleOfThePlatform);


                        _varQuestCheck._varQuestComboJumpAfterLanding.isPerfectLanding = true;
                        _varQuestCheck._varQuestMomentLandJump.stateLanding = 2;


                        // One sideways touch during the jump plus a perfect landing counts for
                        // both the landing and one-touch quests.
                        if (_countTouch == 1)
                        {
                            /// quest landing
                            _varQuestCheck._varQuestLanding.totalInGame++;
                            _varQuestCheck._varQuestLanding.totalInOneRun++;
                            /// quest landing 1 touch
                            _varQuestCheck._varQuestPerfectOneTouch.totalInGame++;
                            _varQuestCheck._varQuestPerfectOneTouch.totalInOneRun++;
                            _timePerfectSingle = 0;
                        }

                        // A perfect landing soon after passing a chasm completes the charm-land
                        // combo and opens its relic bonus window.
                        if (_varQuestCheck._varQuestComboCharmLand.isActiveCheck)
                        {
                            _timeLandingAfterChasm = 0;
                            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Landing_PassChasm);

                            _varQuestCheck._varQuestComboCharmLand.totalInOneRun++;
                            _varQuestCheck._varQuestComboCharmLand.totalInGame++;
                        }

                        // Perfect landings count for the sun quest only when the sun is centred,
                        // and for the no-sun-or-moon quest at those times.
                        switch (SunFollow._this.GetCurrentTime())
                        {
                            case SunFollow.TypeTimeEnviorment.sun:
                                if (SunFollow._this.IsSunInCenter())
                                {
                                    _varQuestCheck._varQuestPerfectLanding.totalWhenSun++;
                                }
                                break;
                            case SunFollow.TypeTimeEnviorment.noSunMoon:
                                _varQuestCheck._varQuestPerfectLanding.totalWhenNoSunMoon++;
                                break;
                        }
                    }
                    else
                    {
                        // A non-perfect landing breaks both perfect-landing streaks.
                        if (_countTouch <= 1)
                        {
                            _varQuestCheck._varQuestLanding.totalInGame++;
                            _varQuestCheck._varQuestLanding.totalInOneRun++;
                        }
                        _statusInARow = false;
                        _varQuestCheck._varQuestPerfectLanding.currentInRow = 0;
                        _varQuestCheck._varQuestComboJumpAfterLanding.isPerfectLanding = false;
                    }

                    // Each relic quest type has its own condition on time of day, perfection or
                    // touch count.
                    if (_indexRelicQuest != -1)
                    {
                        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
                        switch (_data._listRelic[_indexRelicQuest]._typeQuest)
                        {
                            case SaveGame.Relic.TypeQuest.Success_Landing:
                                CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Success_Landing);
                                break;
                            case SaveGame.Relic.TypeQuest.Success_Landing_on_Moon:
                                if (SunFollow._this.IsNight())
                                {
                                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Success_Landing_on_Moon);
                                }
                                break;
                            case SaveGame.Relic.TypeQuest.Success_Landing_on_Sun:
                                if (SunFollow._this.IsDay())
                                {
                                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Success_Landing_on_Sun);
                                }
                                break;
                            case SaveGame.Relic.TypeQuest.Pefect_Landing:
                                if (isPerfectLanding)
                                {
                                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Landing);
                                }
                                break;
                            case SaveGame.Relic.TypeQuest.Pefect_Landing_1_Touch:
                                if (isPerfectLanding && _countTouch == 1)
                                {
                                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Landing_1_Touch);
                                }
                                break;
                        }
                    }

                    // Sideways velocity at impact, in the character's local frame, taken before it
                    // was zeroed: -7 counts as landing while moving left, +6 as right, and
                    // anything in -5..5 counts for neither.
                    float valueCheckWhileLanding = 5;
                    Vector3 localVelocity = _transform.InverseTransformDirection(velocity);
                    if (localVelocity.x < -valueCheckWhileLanding)
                    {
                        /// landing while driving left
                        _varQuestCheck._varQuestLandTrick.countFromTheLeft++;
                        _varQuestCheck._varQuestLandTrick.totalFromTheLeft++;
                        if (isPerfectLanding)
                        {
                            /// landing while driving left
                            _varQuestCheck._varQuestLandTrick.countPerfectFromTheLeft++;
                            _varQuestCheck._varQuestLandTrick.totalPerfectFromTheLeft++;
                        }
                    }
                    else if (localVelocity.x > +valueCheckWhileLanding)
                    {
                        /// landing while driving right
                        _varQuestCheck._varQuestLandTrick.countFromTheRight++;
                        _varQuestCheck._varQuestLandTrick.totalFromTheRight++;
                        if (isPerfectLanding)
                        {
                            /// landing while driving right
                            _varQuestCheck._varQuestLandTrick.countPerfectFromTheRight++;
                            _varQuestCheck._varQuestLandTrick.totalPerfectFromTheRight++;
                        }
                    }
                    // The touch count resets after each long landing.
                    _countTouch = 0;
                }
            }

            // Stores the landing time only when the landing can count as a moment jump.
            if (_varQuestCheck._varQuestMomentLandJump.stateLanding > 0)
            {
                _varQuestCheck._varQuestMomentLandJump.timeLanding = DateTime.Now;
            }

            // The road is the first RoadModel above the path piece.
            RoadModel _road = null;
            if (_pathModel != null)
            {
                _road = _pathModel.GetComponentsInParent<RoadModel>()[0];
            }

            // Progress happens when no road is set yet or the new road has a higher spawn index.
            bool _result = false;
            if (CurrentRoad == null)
            {
                _result = true;
            }
            else if (_road != null)
            {
                if (_road._indexSpawn_1 > CurrentRoad._indexSpawn_1)
                {
                    _result = true;
                }
            }

            if (_result)
            {
                if (_road != null)
                {
                    CurrentRoad = _road;
                    if (SegmentManager._this._isSpecialEvent)
                    {
                        // Event progress skips the first road and roads whose names mark revive or
                        // end pieces.
                        if (CurrentRoad._indexSpawn_1 > 0)
                        {
                            if (!CurrentRoad.name.Contains("_Revive_") && !CurrentRoad.name.Contains("EndSpecial"))
                            {
                                // A road from a new segment level starts a new saved list; a road
                                // in the current saved segment is added to it.
                                if (SaveGame._this.dataSaveDetail._segementEventPass.HasData())
                                {
                                    if (CurrentRoad._levelSegment >= SaveGame._this.dataSaveDetail._segementEventPass._listSegment.Count)
                                    {
                                        SaveGame.SegmentEventPass.ListRoad _listRoad = new SaveGame.SegmentEventPass.ListRoad();
                                        _listRoad._roadIndex.Add(CurrentRoad._indexInSegment);
                                        SaveGame._this.dataSaveDetail._segementEventPass.AddSegmentPase(_listRoad);
                                    }
                                    else if (SaveGame._this.dataSaveDetail._segementEventPass.IsCurrentSegment(CurrentRoad._levelSegment))
                                    {
                                        SaveGame._this.dataSaveDetail._segementEventPass.AddRoadPass(CurrentRoad._indexInSegment);
                                    }
                                }
                                else
                                {
                                    SaveGame.SegmentEventPass.ListRoad _listRoad = new SaveGame.SegmentEventPass.ListRoad();
                                    _listRoad._roadIndex.Add(CurrentRoad._indexInSegment);
                                    SaveGame._this.dataSaveDetail._segementEventPass.AddSegmentPase(_listRoad);
                                }
                            }
                        }

                        /// add event
                        if (stateHeadStart == 0)
                        {
                            // During the head start, UpdateHeadStart reports event progress
                            // instead.
                            EffectInstantGame.Instance.UpdateSpecialEvent(CurrentRoad._indexSpawn_Head);
                        }
                    }
                    else
                    {
                        // Outside events, reaching a new road can unlock map areas.
                        CheckUnlockArea();
                    }
                    int lyv = CurrentRoad._levelSegment;
                    // On entering a higher segment level: the previous segment is checked for
                    // missed coins, the coin count resets, and the new config loads (with speed
                    // only when no head start runs).
                    if (lyv > _currentLevelSegment)
                    {
                        CheckDontMissCoin(false);
                        CoinCollectInSegment = 0;
                        _currentLevelSegment = lyv;
                        ConfigValueForSegment(stateHeadStart == 0);
                    }
                    // New roads are spawned for the current level on every progress step.
                    SegmentManager._this.SpawnNewRoad(_currentLevelSegment);
                }
            }

            // The charm-land combo only lasts until the next ground contact.
            _varQuestCheck._varQuestComboCharmLand.isActiveCheck = false;
            if (isLanding)
            {
                // A jump buffered while falling is replayed now that the state is RUN again;
                // otherwise the landing animation plays.
                if (_varHelperJump.state == 2)
                {
                    Jump();
                    _varHelperJump.state = 3;
                }
                else
                {
                    _currentCharacterModel._animator.Play(animWhenEnd);
                }
            }

            /// int _countShortMomentJump
            /// bool beginCheckDouble
            if (beginCheckDouble && hasJump)
            {
                // If the previous jump had no high-jump obstacle it only counts as a short quick
                // re-jump. A long one counts as a double jump, and as a triple jump too when a
                // short quick re-jump came before it.
                if (_checkJumpType == enumTypeJump.TYPE_JUMP_SHORT)
                {
                    _countShortMomentJump++;
                }
                else
                {
                    _varQuestCheck._varQuestDoubleJump.totalInGame++;
                    _varQuestCheck._varQuestDoubleJump.totalInOneRun++;

                    if (isPerfectLanding)
                    {
                        _varQuestCheck._varQuestPerfectDoubleJump.totalInGame++;
                        _varQuestCheck._varQuestPerfectDoubleJump.totalInOneRun++;
                    }

                    _timeDoubleJump = 0;
                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Double_Jump);

                    if (_countShortMomentJump >= 1)
                    {
                        if (isPerfectLanding)
                        {
                            _varQuestCheck._varQuestPerfectTripleJump.totalInGame++;
                            _varQuestCheck._varQuestPerfectTripleJump.totalInOneRun++;
                        }
                        _varQuestCheck._varQuestTripleJump.totalInGame++;
                        _varQuestCheck._varQuestTripleJump.totalInOneRun++;
                    }

                    _countShortMomentJump = 0;
                }

                hasJump = false;
                beginCheckDouble = false;
            }

            // Each ground contact resets the jump check type; a high-jump trigger must mark the
            // next jump as long again.
            _checkJumpType = enumTypeJump.TYPE_JUMP_SHORT;
        }
    }

    /// <summary>
    /// Leaving ground while moving down at 0.05 or faster counts as falling off: it enters the
    /// long-jump air state without any jump force.
    /// </summary>
    void OnCollisionExit(Collision colide)
    {
        if (colide.gameObject.CompareTag(tagGround))
        {
            if (_rigidbody.velocity.y <= -0.05f)
            {
                _currentJumpJumpType = enumTypeJump.TYPE_JUMP_LONG;
                _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR;
                _currentTimeDelayFlyModeBeforeDie = 0;

                string _anim = "JumpMid";
                _currentForceGravityNow = _currentForceGravity_;
                _currentMultiplyOnAirSpeedNow = _currentMultiplyOnAirSpeed;

                _currentCharacterModel._animator.Play(_anim);
                Debug.Log("Leave Groud");

                _birdModel.SetCharState(BirdFollow.StateChar._BeginJumpLong);
            }
        }

    }

    /// <summary>
    /// Segment level where the in-run chest activates, set in Respawn.
    /// </summary>
    private double _segSpawnChest;

    public void SetCollectCoin()
    {
        CoinCollectInSegment++;
    }

    /// <summary>
    /// Coin obstacle touched while a relic is active
    /// </summary>
    /// <param name="isTrickShot"></param>
    public void OnTriggerCoinObstacle(bool isTrickShot)
    {
        // With the Wind Gloves relic, touching a coin obstacle in the air gives one coin and 10
        // score.
        if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Wind_Gloves))
        {
            if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR || _characterState == enumCharacterState.CHARACTER_STATE_PUSH_JUMP)
            {
                AddCoinTrickShot(1);
                AddScore(10, 0);
            }
        }
    }

    /// <summary>
    /// check quest from coin
    /// </summary>
    /// <param name="coinAdd"></param>
    void CheckQuestCoin(double coinAdd)
    {
        // Adds the coins to run and lifetime totals, to the in-air totals when airborne, to
        // matching relic quests and to the coin achievement.
        _varQuestCheck._varQuestCollectCoin.totalInOneRun += coinAdd;
        _varQuestCheck._varQuestCollectCoin.totalInGame += coinAdd;

        if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR || _characterState == enumCharacterState.CHARACTER_STATE_PUSH_JUMP)
        {
            _varQuestCheck._varQuestCollectCoin.whileJumpingTotalInOneRun += coinAdd;
            _varQuestCheck._varQuestCollectCoin.whileJumpingTotalInGame += coinAdd;
        }

        /// update relic check quest
        if (_indexRelicQuest != -1)
        {
            SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
            if (_data._listRelic[_indexRelicQuest]._state == SaveGame.Relic.StateRelic.Relic_IsON)
            {
                if (_data._listRelic[_indexRelicQuest]._characterUse == SaveGame._this.GetCharacterPlaying())
                {
                    switch (_data._listRelic[_indexRelicQuest]._typeQuest)
                    {
                        case SaveGame.Relic.TypeQuest.Collect_Coin:
                            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Collect_Coin);
                            break;
                        case SaveGame.Relic.TypeQuest.Collect_Coin_Jump:
                            if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR || _characterState == enumCharacterState.CHARACTER_STATE_PUSH_JUMP)
                            {
                                CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Collect_Coin_Jump);
                            }
                            break;
                    }
                }
            }
        }

        /// add quest achivement
        _varAchivementCheck._varAchivementCoin.totalInGame += coinAdd;
    }

    /// <summary>
    /// Standing in a high-jump zone while running keeps the next jump marked as long.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        /// same Hint highjump on Trigger Enter
        if (other.gameObject.CompareTag(taghighJumpObstacle))
        {
            if (_characterState == enumCharacterState.CHARACTER_STATE_RUN)
            {
                _checkJumpType = enumTypeJump.TYPE_JUMP_LONG;
            }
        }
    }

    void OnTriggerEnter(Collider colide)
    {
        // Trigger handling by tag; only the first matching branch runs for each collider.
        if (colide.gameObject.CompareTag(tagbeginCurve))
        {
            PathModelCurve _pathModel = colide.gameObject.transform.parent.gameObject.GetComponent<PathModelCurve>();
            // Only the curve's own begin trigger switches control to rotate, so other colliders
            // with the tag do not.
            if (_pathModel._beginCurve.GetInstanceID() == colide.gameObject.GetInstanceID())
            {
                CurrentPathModelCurve = _pathModel;
                _controlType = enumControlType.CONTROL_TYPE_ROTATE;
                IsFirstHoldInCurvePathState = 0;
            }
        }
        else if (colide.gameObject.CompareTag(tagcoinMagnus) || colide.gameObject.CompareTag(tagcoinObstacle))
        {
            CoinObstacle script = colide.gameObject.GetComponentInParent<CoinObstacle>();
            if (script != null)
            {
                script.OnCoinMagnus();
            }
        }
        else if (colide.gameObject.CompareTag(taghighJumpObstacle))
        {
            // Jumps in this zone are long jumps until OnTriggerExit restores short.
            startJumpHigh = true;
            _currentTypeJump = enumTypeJump.TYPE_JUMP_LONG;
            if (_characterState == enumCharacterState.CHARACTER_STATE_RUN)
            {
                _checkJumpType = enumTypeJump.TYPE_JUMP_LONG;
            }
        }
        else if (colide.gameObject.CompareTag(taghintHighJump))
        {
            // Passing a hint arms a perfect jump for the next Jump.
            _varTrickShot.statePerfectJump = 1;
            if (!TutorialControl._this.IsInTutorialState())
            {
                SegmentManager._this.CurrentHintHighJumpPass++;

                // The first hint pass freezes the game (time scale and animator 0) and fades in
                // the tutorial. The fade uses estimated time because scaled time is stopped, and
                // Jump unfreezes.
                if (SegmentManager._this.CurrentHintHighJumpPass == 1)
                {
                    Time.timeScale = 0;
                    _currentCharacterModel._animator.speed = 0;
                    HudManager._this.TutorialHintHighJumpAll.gameObject.SetActive(true);
                    HudManager._this.TutorialHintHighJumpAll.alpha = 0;
                    LeanTween.alphaCanvas(HudManager._this.TutorialHintHighJumpAll, 1, 0.5f).setUseEstimatedTime(true);
                }
            }
        }
        else if (colide.gameObject.CompareTag(tagTrickshotsPassThroughCanyon))
        {
            // Passing a canyon opens the chasm relic window.
            CompleteTrickShot(enumTypeTrickShot.PassThroughCanyon);
            _timePassChasm = 0;
        }
        else if (colide.gameObject.CompareTag(tagEventMissPlatform))
        {
            OnDie(enumTypeDie.MissThePlatform);
        }
        else if (colide.gameObject.CompareTag(tagTrophy))
        {
            Trophy _trophy = colide.gameObject.GetComponent<Trophy>();
            _trophy.OnTakeTrophy();
        }
        else if (colide.gameObject.CompareTag(tagSandFallColide))
        {
            // Sandfall hits count in total, and also as on-air hits during a long jump.
            _varQuestCheck._varQuestHitSandFall.totalHitInOneRun++;
            _varQuestCheck._varQuestHitSandFall.totalHitInGame++;

            if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR && _currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _varQuestCheck._varQuestHitSandFall.totalHitOnAirInOneRun++;
                _varQuestCheck._varQuestHitSandFall.totalHitOnAirInGame++;
            }
            _timeHitSandFall = 0;
            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Hit_Sandfall);
        }
        else if (colide.gameObject.CompareTag(tagTutorialEvent))
        {
            TutorialEvent tutEvent = colide.gameObject.GetComponent<TutorialEvent>();

            switch (tutEvent.StateTutorial)
            {
                case SaveGame.StateTutorial.Jump1: TutorialControl._this.StartTutorialJump1(); break;
                case SaveGame.StateTutorial.Jump2: TutorialControl._this.StartTutorialJump2(); break;

                case SaveGame.StateTutorial.MoveRight: TutorialControl._this.StartTutorialMoveRight(); break;
                case SaveGame.StateTutorial.MoveRightEnd: TutorialControl._this.TutorialMoveRightEventEnd(); break;

                case SaveGame.StateTutorial.TurnLeftAtPlatform: TutorialControl._this.StartTutorialTurnLeftAtPlatform(); break;
                case SaveGame.StateTutorial.TurnRightAtPlatform: TutorialControl._this.StartTutorialTurnRightAtPlatform(); break;

                case SaveGame.StateTutorial.Jump3: TutorialControl._this.StartTutorialJump3(); break;

                case SaveGame.StateTutorial.TrophyText: TutorialControl._this.StartTutorialTrophyText(); break;

                // Reaching the Complete marker ends the tutorial, starts the stuck watchdog and
                // hides the sand particles.
                case SaveGame.StateTutorial.Complete: TutorialControl._this.StartTutorialComplete(); SetCheckCharacterStuck(); ParticalSand.SetActive(false); ParticalSand_ICE.SetActive(false); break;
            }
        }
        else if (colide.gameObject.CompareTag("EndSpecial"))
        {
            CameraControl._this.SetEndLevel();
        }
        else if (colide.gameObject.CompareTag("StartHead"))
        {
        }
        else if (colide.gameObject.CompareTag("HintSlowMo"))
        {
            // The slow-motion hint shows only when the last death was on a road with a slow-motion
            // hint.
            if (_activeHint)
            {
                HudController.Instance.SetActiveHint();
            }
        }
    }

    /// <summary>
    /// Starts the stuck watchdog from the current position.
    /// </summary>
    public void SetCheckCharacterStuck()
    {
        _varCheckCharacterStuck.State = 1;
        _varCheckCharacterStuck.LastPosition = _transform.position;
        _varCheckCharacterStuck.TimeCheck = 0;
    }

    void OnTriggerExit(Collider colide)
    {
        if (colide.gameObject.CompareTag(tagendMarker))
        {
        }
        else if (colide.gameObject.CompareTag(tagendMarkerForceCam))
        {
            // Leaving a force-camera end marker switches to fly mode.
            if (_characterStateMode == enumCharacterStateMode.CHARACTER_STATE_NORMAL_MODE)
            {
                _characterStateMode = enumCharacterStateMode.CHARACTER_STATE_FLY_MODE;
            }
        }
        else if (colide.gameObject.CompareTag(taghighJumpObstacle))
        {
            _currentTypeJump = enumTypeJump.TYPE_JUMP_SHORT;
        }
    }
    #endregion

    #region DIE

    /// <summary>
    /// Set by OnDie when the death road has a slow-motion hint; StarSlow clears it.
    /// </summary>
    bool _activeHint;
    public void OnDie(enumTypeDie typeDie)
    {
        // Boost cleanup runs on every call, even when already dead; the rest runs only on the
        // first death.
        TrophyManager._this.RestChestTimer();
        HudController.Instance._useBoostInGame = false;
        _activeHint = false;
        EndSlow();
        EndCoinMaget();
        EndPassObstacle();
        if(_characterState != enumCharacterState.CHARACTER_STATE_DIE)
        {

            if (CurrentRoad != null)
            {
                if (CurrentRoad._hintSlowMo)
                {
                    _activeHint = true;
                }
            }

            // A death still can count for don't-miss-coin if the score target was passed without
            // misses.
            if (CheckDontMissCoin(false))
            {
                _varQuestCheck._varQuestDontMissCoin.totalInOneRun = 1;
            }

            SaveGame._this.Quest15MinScoreEventCharacterDie(_varQuestCheck._varQuestScorePoint.quest15MinCurrentScore, _varQuestCheck._varQuestScorePoint.quest15MinCurrentSecond);

            // Total distance is added only when the rating state isn't -1, and never during
            // special events.
            if (SaveGame._this.dataSaveDetail.RatingState != -1)
            {
                if (!SegmentManager._this._isSpecialEvent)
                {
                    SaveGame._this.dataSaveDetail.totalDistanceRun += GetCurrentDistance();
                }
            }

            _isCanControl = false;
            _isMoveLeft = false;
            IsMoveRight = false;
            SoundBackGroundManager._this.StopBackGroundMusic();
            // Lifetime quest and achievement counters are saved before the game-over screen.
            SynQuestCheckToSave();
            SynAchivementCheckToSave();
            MainTopHud.Instance.SaveProcessingGame();
            LastTypeDie = typeDie;

            CameraControl._this.SetCameraStateDie();
            // Death hands the body to the ragdoll: the animator stops, the bones go non-kinematic
            // and the extra gravity stops.
            _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_DIE;
            _currentCharacterModel._animator.enabled = false;
            SetChildRigidBodiesKinimatic(false);
            _rigidbody.useGravity = false;

            HudManager._this.StartGameOver(typeDie);

            SunFollow._this.SetFollow(false);
            CloudConfig.Instance.SetFollow(false);
            if (typeDie == enumTypeDie.HitObstacleWhenLongJump || typeDie == enumTypeDie.HitObstacleWhenRun || typeDie == enumTypeDie.HitObstacleWhenShortJump)
            {
                CharacterSoundPlay._this.PlaySoundHitObstacle();
            }
            CharacterSoundPlay._this.EndWindEffect();
            AutoPlayAction._this.EndRecord();
            #region ANALYTICS
            ParticalSand.SetActive(false);
            ParticalSand_ICE.SetActive(false);

            // Death analytics with segment and road names are sent only in normal play on normal
            // difficulty.
            if (CurrentRoad != null && SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal && !SegmentManager._this._isSpecialEvent)
            {
                string _segmentName = SegmentManager._this._listSegment[CurrentRoad._levelSegment].name;
                Debug.Log("Analytics_Tutorial_Segment_Die: " + _segmentName);
                Firebase_Analytics.Analytics_Tutorial_Segment_Die(_segmentName);

                string _roadName = CurrentRoad.name;
                Debug.Log("Analytics_Tutorial_Road_Die: " + _roadName);
                Firebase_Analytics.Analytics_Tutorial_Road_Die(_roadName);
            }

            if (SegmentManager._this._isSpecialEvent)
            {
                Firebase_Analytics.Analytics_Running_State_Event(_currentSpeedMove);
            }
            else
            {
                switch (SaveGame._this.dataSaveDetail._typeCurrentPlay)
                {
                    case SaveGame.TypeDifficult.Normal:
                        Firebase_Analytics.Analytics_Running_State_Mode_Basic_Normal(_currentSpeedMove);
                        break;
                    case SaveGame.TypeDifficult.Insane:
                        Firebase_Analytics.Analytics_Running_State_Mode_Basic_Insane(_currentSpeedMove);
                        break;
                    case SaveGame.TypeDifficult.Hard:
                        Firebase_Analytics.Analytics_Running_State_Mode_Basic_Hard(_currentSpeedMove);
                        break;
                }
            }
            #endregion
            // Cleared each death and set only if the death road has a chest.
            _roadChestDie = string.Empty;
            if (CurrentRoad && TrophyManager._this.HasChestRoadDie(CurrentRoad.name))
            {
                _roadChestDie = CurrentRoad.name;
            }
        }
    }
    #endregion

    #region RELIC
    /// <summary>
    /// The relic row is chosen by the relic type's numeric value.
    /// </summary>
    float GetValueRelic(SaveGame.Relic.typeRelic type)
    {
        return GameDesign.Instance._FileSkyDance_Relic._SheetRelics._propertyDetail[(int)type].multiply_score;
    }

    /// <summary>
    /// Get score multiply score
    /// </summary>
    /// <returns></returns>
    float GetMultiScore(enumTypeTrickShot trickSort = enumTypeTrickShot.None)
    {
        // Builds the score multiplier: the saved base multiplier, plus relic bonuses whose
        // conditions hold (fly mode, event timers within 10 s, time of day, high score progress),
        // or only trick-shot relics for a trick shot. It then applies always-on relics, a speed
        // factor and double score. Example: base 1, one 0.5 relic, speed factor 2 gives 3.
        float _menIdol = SaveGame._this.GetCurrentMultiScore();

        // Tells the HUD whether any relic added to the multiplier.
        bool hasAddTag = false;
        /// _menIdol 
        if (trickSort == enumTypeTrickShot.None)
        {
            /// add 50% quest Running with Heavenly Wings active
            if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Heaven_Wings) && IsFlyMode())
            {
                _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Heaven_Wings);
                hasAddTag = true;
            }

            if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Totem_of_Fortune) && IsFlyMode())
            {
                _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Totem_of_Fortune);
                hasAddTag = true;
            }

            /// 50% Golden Compass
            if (_timeHitSandFall <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Golden_Compass))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Golden_Compass);
                    hasAddTag = true;
                }
            }

            /// 50% grind Relic
            if (_timePerfectGrind <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Hand_of_Champion))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Hand_of_Champion);
                    hasAddTag = true;
                }
                
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Sheriff_Star))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Sheriff_Star);
                    hasAddTag = true;
                }
            }

            if (_timePerfectARow <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.King_Crown))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.King_Crown);
                    hasAddTag = true;
                }
            }

            /// 50% Score in a Run Over Half High Score
            if (!_activeMultiScore && _currentScore / (float)SaveGame._this.dataSaveDetail.highScore >= 0.5)
            {
                // Stays on for the rest of the run once the score reaches half the high score;
                // with a saved high score of 0 any positive score turns it on.
                _activeMultiScore = true;
            }

            if (_activeMultiScore)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.God_Staff))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.God_Staff);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Pegasus_Horn))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Pegasus_Horn);
                    hasAddTag = true;
                }
            }

            // Night and day relic groups exclude each other; at neither time both are skipped.
            if (SunFollow._this.IsNight())
            {
                /// at night
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Face_of_Hade))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Face_of_Hade);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Santa_Candy))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Lighting_of_Zeus);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Moon_Walker))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Moon_Walker);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Snow_White_apple))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Snow_White_apple);
                    hasAddTag = true;
                }
            }
            else if (SunFollow._this.IsDay())
            {
                /// in the morning
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Eternal_snowflake))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Face_of_Hade);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Lighting_of_Zeus))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Lighting_of_Zeus);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Lighting_Orb))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Lighting_Orb);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Eye_of_horus))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Eye_of_horus);
                    hasAddTag = true;
                }
            }


            /// pass chasm
            if (_timePassChasm <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Thief_Dagger))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Thief_Dagger);
                    hasAddTag = true;
                }
            }

            if (_timeDoubleJump <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Yggdrasil_Berry))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Yggdrasil_Berry);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Calaravera))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Calaravera);
                    hasAddTag = true;
                }
            }

            if (_timeImmediately <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Invisible_Helmet))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Invisible_Helmet);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Cleansing_rope))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Cleansing_rope);
                    hasAddTag = true;
                }
            }

            // Silver Hook applies after surviving longer than one day-night cycle.
            if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Silver_Hook) && _varQuestCheck._varQuestSurvice.timeSurvice > SunFollow._this.DayNightCycleTime)
            {
                _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Silver_Hook);
                hasAddTag = true;
            }

            if (_timePerfectSingle <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Lotus_Pendant))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Silver_Hook);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Mysterious_Flasks))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Mysterious_Flasks);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Wooden_heart))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Wooden_heart);
                    hasAddTag = true;
                }
            }

            if (_timeLandingAfterChasm <= 10)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Sakura_Fan))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Sakura_Fan);
                    hasAddTag = true;
                }

                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Zunari_kabuto))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Zunari_kabuto);
                    hasAddTag = true;
                }
            }
        }

        /// _menIdol of Trickshot special Relic
        else
        {
            // For trick shots only the relic matching the trick type applies, plus the two trick
            // relics below.
            if (trickSort == enumTypeTrickShot.PerformPerfectJump)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Travel_Boots))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Travel_Boots);
                    hasAddTag = true;
                }
            }
            else if (trickSort == enumTypeTrickShot.LandInTheMiddleOfThePlatform)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Gravity_Bracelet))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Gravity_Bracelet);
                    hasAddTag = true;
                }
            }
            else if (trickSort == enumTypeTrickShot.PassThroughCanyon)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Blood_Ring))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Blood_Ring);
                    hasAddTag = true;
                }
            }
            else if (trickSort == enumTypeTrickShot.CollectCompleteFormOfCoin)
            {
                if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Hand_of_Midas))
                {
                    _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Hand_of_Midas);
                    hasAddTag = true;
                }
            }

            if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Matryoshka_Doll))
            {
                _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Matryoshka_Doll);
                hasAddTag = true;
            }

            if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.FengShui_coin))
            {
                _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.FengShui_coin);
                hasAddTag = true;
            }
        }

        /// active anyway
        if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Padulum_of_Time))
        {
            _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Padulum_of_Time);
            hasAddTag = true;
        }

        /// active anyway
        if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Yawning_Jar))
        {
            _menIdol += GetValueRelic(SaveGame.Relic.typeRelic.Yawning_Jar);
            hasAddTag = true;
        }
        //so do toc do
        float valueSpeed = 1;

        if(stateHeadStart == 0)
        {
            // Outside the head start the speed factor comes from the ScoreBySpeed row at integer
            // speed minus 20, clamped to the table: speed 25.7 uses row 5, speed 18 uses row 0.
            int index = (int)(_currentSpeedMove - 20);
            if(index < 0)
            {
                index = 0;
            }
            if(index > GameDesign.Instance._FileSkyDance_Overall._SheetScoreBySpeed.totalData - 1)
            {
                index = GameDesign.Instance._FileSkyDance_Overall._SheetScoreBySpeed.totalData - 1;
            }
            
            valueSpeed = GameDesign.Instance._FileSkyDance_Overall._SheetScoreBySpeed._propertyDetail[index].multiply_score;
        }
        else
        {
            // During the head start the factor depends only on difficulty: 0.55 on Hard, 4.5 on
            // Insane, 1 otherwise.
            if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Hard)
            {
                valueSpeed = 0.55f;
            }
            else if(SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Insane)
            {
                valueSpeed = 3;
                valueSpeed *= 1.5f;
            }
        }

        // The double score boost doubles the multiplier except in special events.
        if (SaveGame._this.dataSaveDetail._autoDoubleScore == 1 && !SegmentManager._this._isSpecialEvent)
        {
            _menIdol *= 2;
        }

        // The HUD shows the multiplier before the speed factor, and only when it is above 1.
        if (_menIdol > 1)
        {
            MainTopHud.Instance.ShowMullScore(_menIdol, hasAddTag);
        }


        return _menIdol * valueSpeed;
    }

    /// <summary>
    /// Update time relic
    /// </summary>
    void UpdateTimeRelic(float deltaTime)
    {
        // Every relic timer grows by the frame time and resets to 0 on its event.
        _timePerfectGrind += deltaTime;
        _timePerfectSingle += deltaTime;
        _timeHitSandFall += deltaTime;
        _timePerfectARow += deltaTime;
        _timePassChasm += deltaTime;
        _timeDoubleJump += deltaTime;
        _timeImmediately += deltaTime;
        _timeLandingAfterChasm += deltaTime;
    }
    #endregion

    #region UPDATE

    /// <summary>
    /// Per-frame logic: push-jump timeout, air time limits, scoring ticks, the 15-minute quest,
    /// quest and achievement completion, the stuck watchdog, wind sound and HUD updates.
    /// </summary>
    private void UpdateCharacterState(float _deltaTime)
    {
        switch (_characterState)
        {
            // Push-jump turns into ON_AIR after TimeCanPushJump unless JumpEnd came first.
            case enumCharacterState.CHARACTER_STATE_PUSH_JUMP:
                _currentTimePushJump += _deltaTime;
                if (_currentTimePushJump >= TimeEachPushJump)
                {
                    _currentTimePushJump = 0;
                }

                _currentTimeDelayPushJump += _deltaTime;
                if (_currentTimeDelayPushJump >= TimeCanPushJump)
                {
                    _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR;
                }
                break;
        }

        // Air time switches to fly mode after TimeBeforeCameraChange and kills after
        // _currentTimeOnAirBeforeDie.
        if (_characterState == MainCharacter.enumCharacterState.CHARACTER_STATE_PUSH_JUMP || _characterState == MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR)
        {
            _currentTimeDelayFlyModeBeforeDie += _deltaTime;
            if (_currentTimeDelayFlyModeBeforeDie >= TimeBeforeCameraChange)
            {
                if (_characterStateMode == enumCharacterStateMode.CHARACTER_STATE_NORMAL_MODE)
                {
                    _characterStateMode = enumCharacterStateMode.CHARACTER_STATE_FLY_MODE;
                }
            }

            if (_currentTimeDelayFlyModeBeforeDie >= _currentTimeOnAirBeforeDie)
            {
                OnDie(enumTypeDie.MissThePlatform);
            }
        }

        if (_characterState != enumCharacterState.CHARACTER_STATE_DIE)
        {
            // The HUD counts as in play only after the cinematic with the tutorial finished.
            if (_varStartEffect.StartState >= 2 && SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
            {
                HudController.Instance._isPlayGame = true;
            }
            else
            {
                HudController.Instance._isPlayGame = false;
            }
            UpdateTimeRelic(_deltaTime);

            #region ÐIEM
            /// score is added every 0.125 seconds
            _currentTimeAddScore += _deltaTime;
            // Score comes in fixed 0.125 s ticks so the rate doesn't depend on frame rate: a 0.3 s
            // frame runs two ticks and keeps 0.05 s. Each tick adds the multiplier (×0.9 on
            // Normal; ×1.5 at speed 26 or more, or in events, on other difficulties) and one
            // distance unit.
            while (_currentTimeAddScore >= 0.125f)
            {
                _currentTimeAddScore -= 0.125f;
                float scoreMultiplyAdd = 1 * GetMultiScore();
                float scoreAdd = scoreMultiplyAdd;
                if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
                {
                    scoreAdd *= 0.9f;
                }
                else if (_currentSpeedMove >= 26 || SegmentManager._this._isSpecialEvent)
                {
                    scoreAdd *= 1.5f;
                }

                // While the head start holds scoring, ticks still pass but add nothing.
                if (addScore)
                {
                    AddScore(scoreAdd, 0);
                    AddDistance(1, 0);
                }
            }

            _varQuestCheck._varQuestScorePoint.quest15MinCurrentSecond += _deltaTime;
            // Each full minute the minute's score goes to the 15-minute store, the best total is
            // kept, and the minute restarts.
            if (_varQuestCheck._varQuestScorePoint.quest15MinCurrentSecond >= 60)
            {
                SaveGame._this.OnCompelteIndexOfStorePool(_varQuestCheck._varQuestScorePoint.quest15MinCurrentScore, (totalScoreGet) =>
                {
                    /// set max
                    if (totalScoreGet > _varQuestCheck._varQuestScorePoint.currentQuest15MinTotalScore)
                    {
                        _varQuestCheck._varQuestScorePoint.currentQuest15MinTotalScore = totalScoreGet;
                    }
                });

                _varQuestCheck._varQuestScorePoint.quest15MinCurrentSecond -= 60;
                _varQuestCheck._varQuestScorePoint.quest15MinCurrentScore = 0;
            }
            #endregion

            #region QUEST
            /// Quest
            _varQuestCheck._varQuestSurvice.timeSurvice += _deltaTime;

            // In special events the quest counters are reloaded from the save every frame, so
            // event play doesn't change them.
            if (SegmentManager._this._isSpecialEvent)
            {
                /// check data tu save details
                SynQuestCheckFromSave();
                ResetQuestVar();
                SynAchivementCheckFromSave();
            }
            #endregion
        }

        #region QUEST RELATE POINT
        /// add them khi nhay tu lan thu 2
        if (_varHelperJump.state == 2)
        {
            // A buffered jump waits at most 0.75 s for a landing, then falls back to state 1.
            _varHelperJump.timeDelay -= _deltaTime;
            if (_varHelperJump.timeDelay <= 0)
            {
                _varHelperJump.state = 1;
            }
        }
        #endregion

        #region CHECK COMPLETE QUEST
        // Completion popups wait while HUD effects play, and are off in special events.
        if (!HudController.Instance.IsPlayEffect() && !HudManager._this.IsEffectDoing && !SegmentManager._this._isSpecialEvent)
        {
            CheckHasQuestCompleteInstance();
            CheckHasAchivementCompleteInstance();
        }
        #endregion

        // Skipped after death and while the camera is in head start mode.
        if (_characterState != enumCharacterState.CHARACTER_STATE_DIE && CameraControl._this.GetCameraState() != CameraControl.enumCameraState.cameraHeadStart)
        {
            /// fix character stuck
            if (_varCheckCharacterStuck.State == 1)
            {
                _varCheckCharacterStuck.TimeCheck += _deltaTime;
                // After one second, moving 0.5 units or less kills the character as an obstacle
                // hit. Otherwise half a second is removed, so the next check comes 0.5 s later
                // from the new position.
                if (_varCheckCharacterStuck.TimeCheck >= 1f)
                {
                    float _distance = Vector3.Distance(_transform.position, _varCheckCharacterStuck.LastPosition);
                    if (_distance <= 0.5f)
                    {
                        OnDie(enumTypeDie.HitObstacleWhenRun);
                    }
                    else
                    {
                        _varCheckCharacterStuck.TimeCheck -= 0.5f;
                        _varCheckCharacterStuck.LastPosition = _transform.position;
                    }
                }
            }

            /// check achivement
            _varAchivementCheck._varAchivementTimePlay.totalTimePlay += _deltaTime;

        }

        /// sound on wind
        if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR && _currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
        {
            // The wind sound starts once a long jump begins to descend.
            if (_rigidbody.velocity.y < 0f)
            {
                CharacterSoundPlay._this.StartWindEffect();
            }
        }

        CharacterSoundPlay._this.UpdateSoundCharacterRun();
        TouchControl._this.UpdateTouch();

        // The relic HUD bar follows the active relic quest while it is ON.
        if(_indexRelicQuest != -1)
        {
            if (SaveGame._this.dataSaveDetail._listRelic[_indexRelicQuest]._state == SaveGame.Relic.StateRelic.Relic_IsON)
            {
                HudRelicUnlockProcess.Instance._relicUnlockFill.fillAmount = SaveGame._this.GetPercentRelicQuest(_indexRelicQuest);
            }
        }

        // The slow-motion particles turn with the camera.
        if (_isSlowMotion)
        {
            _parSlow.transform.eulerAngles = CameraControl._this.transform.eulerAngles;
        }
    }

    #endregion

    #region FIX UPDATE

    /// <summary>
    /// Use addforce
    /// </summary>
    /// <param name="_timeDiff"></param>
    public void MainCharacterFixedUpdate(float _timeDiff)
    {
        // Physics step: advances the start effect, then moves the character by curve rotation or
        // straight movement, runs the head start, and adds extra gravity while falling.
        if (_isInited == false)
        {
            return;
        }
        UpdateEffectStartGame(_timeDiff);
        // Until the start effect reaches state 10 only the start effect runs.
        if (_varStartEffect.StartState < 10)
        {
            return;
        }

        TutorialControl._this.UpdateCheckTutorial();

        // After an obstacle death the ragdoll moves freely; other deaths still run the movement
        // below.
        if (_characterState == enumCharacterState.CHARACTER_STATE_DIE &&
            (LastTypeDie == enumTypeDie.HitObstacleWhenLongJump || LastTypeDie == enumTypeDie.HitObstacleWhenRun || LastTypeDie == enumTypeDie.HitObstacleWhenShortJump))
        {
            return;
        }

        // On a curve, holding the curve's side turns along it; holding both sides or neither moves
        // straight ahead.
        if (_controlType == enumControlType.CONTROL_TYPE_ROTATE)
        {
            bool isRotate = false;
            if (CurrentPathModelCurve._currentTypeTurn == PathModelCurve.enumTypeTurn.TurnRight)
            {
                if (IsMoveRight)
                    isRotate = true;
            }
            else if (CurrentPathModelCurve._currentTypeTurn == PathModelCurve.enumTypeTurn.TurnLeft)
            {
                if (_isMoveLeft)
                    isRotate = true;
            }

            if (_isMoveLeft && IsMoveRight)
            {
                isRotate = false;
            }

            _currentTimeRotate += _timeDiff;
            _currentTimeRotateChar += _timeDiff;

            // Auto-pass keeps turning without input once the curve is mostly done.
            if (IsFirstHoldInCurvePathState == 3)
            {
                isRotate = true;
            }

            if (isRotate)
            {
                // First hold: the curve gives its total time and turning starts from 0.
                if (IsFirstHoldInCurvePathState == 0)
                {
                    float _first=0;

                    CurrentPathModelCurve.InitPoint(_transform, true, out _first, out TimeRotate);
                    _currentTimeRotate = 0;
                    IsFirstHoldInCurvePathState = 1;

                    _currentTimeRotateChar = 0;
                    _currentTimeNeedRotateChar = TimeRotate;
                }
                else if (IsFirstHoldInCurvePathState == 2)
                {
                    /// End curve
                    float time = 0;
                    // Resume after a release: the curve maps the current position to a progress
                    // fraction, the turn restarts from that fraction of TimeRotate, and the yaw
                    // rotates from the current angle over the rest of the time.
                    float tempNeedTime = 0;
                    CurrentPathModelCurve.InitPoint(_transform, false, out tempNeedTime, out time);
                    _currentTimeRotate = tempNeedTime * TimeRotate;
                    IsFirstHoldInCurvePathState = 1;

                    CurrentPathModelCurve._baseAngle = _transform.eulerAngles.y;

                    _currentTimeNeedRotateChar = TimeRotate - _currentTimeRotate;
                    _currentTimeRotateChar = 0;
                }

                // Progress along the curve: 0.96 s of 1.2 s gives 0.8, which reaches the default
                // auto-pass point.
                float rate = _currentTimeRotate / TimeRotate;

                if (rate >= TimeToAutoPass)
                {
                    IsFirstHoldInCurvePathState = 3;
                }


                // Follows the curve in the horizontal plane and keeps the current height.
                Vector3 _pos = CurrentPathModelCurve.GetCurrentPosition(rate);

                Vector3 pos = _pos;
                pos.y = _transform.position.y;

                SetBodyPosition(pos);

                // Below full progress the yaw uses its own timer, which matters after a resume.
                if (rate < 1)
                {
                    rate = _currentTimeRotateChar / _currentTimeNeedRotateChar;
                }

                float valueAngle = Mathf.LerpAngle(CurrentPathModelCurve._baseAngle, CurrentPathModelCurve._targetAngle, rate);
                Vector3 euler = _transform.eulerAngles;
                euler.y = valueAngle;

                // During playback the recording controls rotation and position.
                if (!AutoPlayAction._this.IsPlayingRecord())
                {
                    _rigidbody.MoveRotation(Quaternion.Euler(euler));
                }

                // At full progress control goes back to straight movement.
                if (rate >= 1)
                {
                    _controlType = enumControlType.CONTROL_TYPE_MOVE;
                }
            }


            else
            {
                // Releasing mid-curve marks the curve for resume, and the body moves straight
                // along its facing.
                if (IsFirstHoldInCurvePathState == 1)
                {
                    IsFirstHoldInCurvePathState = 2;
                }

                Vector3 pos = _transform.position;
                float speedMove = _currentSpeedMove;
                if (IsGround())
                {
                    speedMove = _currentSpeedMove * _timeDiff;
                }
                else
                {
                    speedMove = _currentSpeedMove * _currentMultiplyOnAirSpeedNow * _timeDiff;
                }
                pos += _transform.forward * speedMove;
                if (!AutoPlayAction._this.IsPlayingRecord())
                {
                    SetBodyPosition(pos);
                }
            }
            // On a curve the lean decays back to 0.
            _varEffectGroundTurnLR._currentY = Mathf.MoveTowards(_varEffectGroundTurnLR._currentY, 0, EffectGroundTurnLRSpeedTurn * _timeDiff);
            Vector3 animEuler = _varEffectGroundTurnLR._animTransform.localEulerAngles;
            animEuler.y = _varEffectGroundTurnLR._baseY + _varEffectGroundTurnLR._currentY;
            _varEffectGroundTurnLR._animTransform.localEulerAngles = animEuler;
        }
        else if (_controlType == enumControlType.CONTROL_TYPE_MOVE)
        {
            // Straight movement is skipped while reviving.
            if (_characterState == enumCharacterState.CHARACTER_STATE_REVIVE)
            {
                return;
            }
            Vector3 pos = _transform.position;
            // Forward step: speed × step on the ground, times the air factor in the air.
            if (IsGround())
            {
                pos += _transform.forward * _currentSpeedMove * _timeDiff;
            }
            else
            {
                pos += _transform.forward * _currentSpeedMove * _currentMultiplyOnAirSpeedNow * _timeDiff;
            }

            Vector3 currentDir = Vector3.zero;
            if (_isMoveLeft)
            {
                currentDir -= _transform.right;
            }
            if (IsMoveRight)
            {
                currentDir += _transform.right;
            }

            // On the ground sideways input moves the body directly and leans the model toward the
            // side.
            if (IsGround())
            {
                pos += currentDir * _currentAcceletaionSpeed * _timeDiff;

                float turnAngle = 0;
                if (_isMoveLeft)
                {
                    turnAngle -= EffectGroundTurnLRMaxAngle;
                }
                if (IsMoveRight)
                {
                    turnAngle += EffectGroundTurnLRMaxAngle;
                }
                _varEffectGroundTurnLR._currentY = Mathf.MoveTowards(_varEffectGroundTurnLR._currentY, turnAngle, EffectGroundTurnLRSpeedTurn * _timeDiff);
                Vector3 animEuler = _varEffectGroundTurnLR._animTransform.localEulerAngles;
                animEuler.y = _varEffectGroundTurnLR._baseY + _varEffectGroundTurnLR._currentY;
                _varEffectGroundTurnLR._animTransform.localEulerAngles = animEuler;
            }
            else
            {
                switch (_typeControl)
                {
                    // ControlType1 moves sideways only in long jumps, scaled by touchAxis.
                    case enumCharacterTypeControl.ControlType1:
                        if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
                        {
                            pos += currentDir * _currentAcceletaionSpeedMoveOnAir * ControlType1_AirOffset * _timeDiff * touchAxis;
                        }
                        break;

                    case enumCharacterTypeControl.ControlType2:

                        // ControlType2 pushes with a force and clamps the world x velocity to the
                        // air maximum.
                        _rigidbody.AddForce(currentDir * _currentAccelerationSpeedOnAir * _timeDiff);
                        Vector3 limitVelocity = _rigidbody.velocity;
                        if (limitVelocity.x < -_currentAccelerationSpeedOnAirMax)
                        {
                            limitVelocity.x = -_currentAccelerationSpeedOnAirMax;
                        }
                        else if (limitVelocity.x > _currentAccelerationSpeedOnAirMax)
                        {
                            limitVelocity.x = _currentAccelerationSpeedOnAirMax;
                        }
                        _rigidbody.velocity = limitVelocity;
                        break;

                    case enumCharacterTypeControl.ControlType3:

                        // ControlType3 works in the character's local frame so the clamp follows
                        // its facing.
                        Vector3 localVelocity = _transform.InverseTransformDirection(_rigidbody.velocity);

                        // When pushing against the current sideways motion, an extra half force is
                        // added so the turn-around is quicker.
                        float coeff = 0.5f;

                        if (_isMoveLeft && !IsMoveRight && !AutoPlayAction._this.IsPlayingRecord())
                        {
                            if (localVelocity.x > 0)
                            {
                                _rigidbody.AddForce(-_transform.right * _currentAccelerationSpeedOnAirLeft * coeff * _timeDiff);
                            }
                            _rigidbody.AddForce(-_transform.right * _currentAccelerationSpeedOnAirLeft * _timeDiff);
                            // The held side's force grows by the growth rate each second: at 2 per
                            // second and 0.02 s steps it grows 4% per step, so 6000 becomes about
                            // 16000 after 0.5 s.
                            _currentAccelerationSpeedOnAirLeft += _currentAccelerationSpeedOnAirLeft * AccelerationSpeedOnAirForControlType3 * _timeDiff;
                        }

                        if (IsMoveRight && !_isMoveLeft && !AutoPlayAction._this.IsPlayingRecord())
                        {
                            if (localVelocity.x < 0)
                            {
                                _rigidbody.AddForce(_transform.right * _currentAccelerationSpeedOnAirRight * coeff * _timeDiff);
                            }
                            _rigidbody.AddForce(_transform.right * _currentAccelerationSpeedOnAirRight * _timeDiff);
                            _currentAccelerationSpeedOnAirRight += _currentAccelerationSpeedOnAirRight * AccelerationSpeedOnAirForControlType3 * _timeDiff;
                        }

                        // Side velocity cap: AccelerationSpeedOnAirMaxShortJump for short jumps,
                        // the segment maximum for long ones.
                        float maxValue = AccelerationSpeedOnAirMaxShortJump;
                        if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
                        {
                            maxValue = _currentAccelerationSpeedOnAirMax;
                        }
                        localVelocity = _transform.InverseTransformDirection(_rigidbody.velocity);
                        if (localVelocity.x < -maxValue)
                        {
                            localVelocity.x = -maxValue;
                        }
                        else if (localVelocity.x > maxValue)
                        {
                            localVelocity.x = maxValue;
                        }

                        if (!AutoPlayAction._this.IsPlayingRecord())
                        {
                            _rigidbody.velocity = _transform.TransformDirection(localVelocity);
                        }
                        break;
                }

                // The air lean is shown only during long jumps.
                if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
                {
                    float turnAngle = 0;
                    if (_isMoveLeft)
                    {
                        turnAngle -= EffectAirTurnLRMaxAngle;
                    }
                    if (IsMoveRight)
                    {
                        turnAngle += EffectAirTurnLRMaxAngle;
                    }
                    _varEffectGroundTurnLR._currentY = Mathf.MoveTowards(_varEffectGroundTurnLR._currentY, turnAngle, EffectAirTurnLRSpeedTurn * _timeDiff);
                    Vector3 animEuler = _varEffectGroundTurnLR._animTransform.localEulerAngles;
                    animEuler.y = _varEffectGroundTurnLR._baseY + _varEffectGroundTurnLR._currentY;
                    _varEffectGroundTurnLR._animTransform.localEulerAngles = animEuler;
                }
            }

            if (!AutoPlayAction._this.IsPlayingRecord())
            {
                SetBodyPosition(pos);
            }
        }

        //UpdateHeadStart
        UpdateHeadStart();

        // Extra gravity applies only while moving down, so it shapes the fall and not the rise.
        if (!IsGround())
        {
            if (_rigidbody.velocity.y < 0)
            {
                Vector3 vectorGravity = -_transform.up;
                if (_isSlowMotion)
                {
                    // In slow motion the extra gravity uses a fixed 0.02 factor instead of the
                    // reduced step.
                    _rigidbody.AddForce(vectorGravity * _currentForceGravityNow * 0.02f);
                }
                else
                {
                    _rigidbody.AddForce(vectorGravity * _currentForceGravityNow * _timeDiff);
                }
            }
        }
    }

    /// <summary>
    /// MovePosition moves the body through physics so interpolation and collisions still apply.
    /// </summary>
    public void SetBodyPosition(Vector3 _pos)
    {
        _rigidbody.MovePosition(_pos);
    }

    #endregion

    #region TOUCH

    /// <summary>
    /// Per-frame entry point; waits until Init and the start effect are done.
    /// </summary>
    public void MainCharacterUpdate(float _deltaTime)
    {
        if (_isInited == false)
        {
            return;
        }
        if (_varStartEffect.StartState < 10)
        {
            return;
        }
        UpdateCharacterState(_deltaTime);
    }

    /// <summary>
    /// Control By mobile by touch
    /// </summary>
    public void TouchLeftBegin()
    {
        // All touch handlers ignore input while control is off, during the head start, and when
        // the tutorial blocks that action.
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanTouchLeftBegin())
        {
            return;
        }



        // Repeated begin events while already held are ignored.
        if (!_isMoveLeft)
        {
            _varQuestCheck._varQuestRunNotTouch = DateTime.Now;
            _isMoveLeft = true;

            // During a long jump a touch counts for the one-touch quest, and the side force starts
            // from the segment's air force; otherwise it starts from the short-jump value.
            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _currentAccelerationSpeedOnAirLeft = _currentAccelerationSpeedOnAir;
                AddCountTouch();
            }
            else
            {
                _currentAccelerationSpeedOnAirLeft = AccelerationSpeedOnAirShortJump;
            }
            // Each accepted action is recorded for playback.
            AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.left);
        }
    }

    public void TouchLeftEnd()
    {
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanTouchLeftEnd())
        {
            return;
        }

        // Release resets that side's force to its starting value.
        if (_isMoveLeft)
        {
            _isMoveLeft = false;


            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _currentAccelerationSpeedOnAirLeft = _currentAccelerationSpeedOnAir;
            }
            else
            {
                _currentAccelerationSpeedOnAirLeft = AccelerationSpeedOnAirShortJump;
            }
            AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.leftEnd);
        }
    }

    public void TouchRightBegin()
    {
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanTouchRightBegin())
        {
            return;
        }

        if (!IsMoveRight)
        {
            _varQuestCheck._varQuestRunNotTouch = DateTime.Now;
            IsMoveRight = true;

            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _currentAccelerationSpeedOnAirRight = _currentAccelerationSpeedOnAir;
                AddCountTouch();
            }
            else
            {
                _currentAccelerationSpeedOnAirRight = AccelerationSpeedOnAirShortJump;
            }
            AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.right);
        }
    }

    public void TouchRightEnd()
    {
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanTouchRightEnd())
        {
            return;
        }

        if (IsMoveRight)
        {
            IsMoveRight = false;
            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _currentAccelerationSpeedOnAirRight = _currentAccelerationSpeedOnAir;
            }
            else
            {
                _currentAccelerationSpeedOnAirRight = AccelerationSpeedOnAirShortJump;
            }
            AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.rightEnd);
        }
    }

    /// <summary>
    /// Asks AnimCharacterConfig to choose jump animations, then stores the state names used by Jump
    /// and landings.
    /// </summary>
    public void GetAnimCharacter()
    {
        AnimCharacterConfig.Instance.AnimShortJump();
        _animShortBegin = AnimCharacterConfig.Instance.JumpShortBegin();
        _animShortEnd = AnimCharacterConfig.Instance.JumpShortEnd();

        AnimCharacterConfig.Instance.AnimLongJump();
        _animLongBegin = AnimCharacterConfig.Instance.JumpBegin();
    }

    public void Jump()
    {
        // Starts a jump from RUN (or any state during playback): sets the jump type, gravity, air
        // speed, impulse and animation. It also scores perfect jumps and checks buffered, double
        // and moment jumps. In the air it can only buffer a jump.
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanJumpBegin())
        {
            return;
        }

        if (!TutorialControl._this.IsInTutorialState())
        {
            // The first jump after the frozen hint unfreezes the game and brings the HUD back.
            if (SegmentManager._this.CurrentHintHighJumpPass == 1)
            {
                SegmentManager._this.CurrentHintHighJumpPass++;
                Time.timeScale = 1;
                _currentCharacterModel._animator.speed = 1;
                HudManager._this.TutorialHintHighJumpAll.gameObject.SetActive(false);
                HudController.Instance.AppearTimeShift();
                HudController.Instance.AppearActiveCoin();
            }
            if (HudController.Instance._dailyQuest.DoingDailyQuest)
            {
                HudController.Instance._btPause.gameObject.SetActive(true);
            }
            else
            {
                if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
                {
                    HudController.Instance._btPause.gameObject.SetActive(true);
                    HudController.Instance._touchPause = false;
                }
            }
        }

        #region QUEST RELATE POINT
        /// add them khi nhay tu lan thu 2
        if (_varHelperJump.state == 1)
        {
            // A jump pressed while falling is buffered for 0.75 s.
            if (_rigidbody.velocity.y < 0)
            {
                _varHelperJump.state = 2;
                _varHelperJump.timeDelay = 0.75f;
            }
        }
        #endregion

        if (_characterState == MainCharacter.enumCharacterState.CHARACTER_STATE_RUN || AutoPlayAction._this.IsPlayingRecord())
        {
            _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_PUSH_JUMP;
            _currentTimeDelayPushJump = 0;
            _currentTimePushJump = 0;
            _currentTimeDelayFlyModeBeforeDie = 0;
            _currentJumpJumpType = _currentTypeJump;
            string _anim = string.Empty;
            // Short jumps become flips half of the time.
            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_SHORT)
            {
                if (UnityEngine.Random.value < 0.5f)
                {
                    _currentJumpJumpType = enumTypeJump.TYPE_JUMP_FLIP;
                }
            }

            float currentForce = _currentJumpForce;

            GetAnimCharacter();

            _varQuestCheck._varQuestRunNotTouch = DateTime.Now;
            hasJump = true;

            _birdModel.SetCharState(BirdFollow.StateChar._BeginJumpLong);
            switch (_currentJumpJumpType)
            {
                case enumTypeJump.TYPE_JUMP_SHORT:
                case enumTypeJump.TYPE_JUMP_FLIP:
                    _currentForceGravityNow = _currentForceGravityShortJump;
                    currentForce = _currentJumpForceShortJump;
                    _currentMultiplyOnAirSpeedNow = _currentMultiplyOnAirShortJumpSpeed;
                    _anim = _animShortBegin;

                    _birdModel.SetCharState(BirdFollow.StateChar._BeginJumpShort);
                    break;
                case enumTypeJump.TYPE_JUMP_LONG:
                    _currentForceGravityNow = _currentForceGravity_;
                    _currentMultiplyOnAirSpeedNow = _currentMultiplyOnAirSpeed;
                    _anim = _animLongBegin;
                    _countTouch = 0;
                    break;
            }
            // The impulse is scaled by 0.02 / fixedDeltaTime so the jump height doesn't depend on
            // the physics step: at 0.01 s the force is doubled.
            _rigidbody.AddForce(JumpPoint * currentForce * (0.02f / Time.fixedDeltaTime));

            /// reset play animation
            _currentCharacterModel._animator.Play(_anim, -1, 0);

            // Each jump resets both side forces to the start value for its type.
            if (_currentJumpJumpType == enumTypeJump.TYPE_JUMP_LONG)
            {
                _currentAccelerationSpeedOnAirLeft = _currentAccelerationSpeedOnAir;
                _currentAccelerationSpeedOnAirRight = _currentAccelerationSpeedOnAir;
            }
            else
            {
                _currentAccelerationSpeedOnAirLeft = AccelerationSpeedOnAirShortJump;
                _currentAccelerationSpeedOnAirRight = AccelerationSpeedOnAirShortJump;
            }

            // A jump after passing a hint is a perfect jump; any other jump breaks the
            // perfect-jump streak.
            if (_varTrickShot.statePerfectJump == 1)
            {
                CompleteTrickShot(enumTypeTrickShot.PerformPerfectJump);
                if (_varQuestCheck._varQuestComboJumpAfterLanding.isPerfectLanding)
                {
                    _varQuestCheck._varQuestComboJumpAfterLanding.totalInOneRun++;
                    _varQuestCheck._varQuestComboJumpAfterLanding.totalInGame++;
                }

                if (SunFollow._this.IsSunInCenter())
                {
                    switch (SunFollow._this.GetCurrentTime())
                    {
                        case SunFollow.TypeTimeEnviorment.moon:
                            _varQuestCheck._varQuestPerfectJump.totalWhenMoon++;
                            break;
                    }
                }
            }
            else
            {
                _varQuestCheck._varQuestPerfectJump.currentInRow = 0;
            }
            _varTrickShot.statePerfectJump = 0;

            #region QUEST RELATE POINT
            /// add them khi nhay tu lan thu 2
            if (_varHelperJump.state == 0)
            {
                // The first jump arms the buffered jump helper.
                _varHelperJump.state = 1;
            }

            /// check double jump
            /// check landing
            _varQuestCheck._varQuestComboJumpAfterLanding.isPerfectLanding = false;

            // A jump within 0.8 s of the last landing starts a double-jump check; a later one
            // clears the short re-jump count.
            TimeSpan time = DateTime.Now - _timeCheckMomentJump;
            if (_stateCheckMomentJump > 0)
            {
                if (time.TotalSeconds <= 0.8)
                {
                    beginCheckDouble = true;
                }
                else
                {
                    _countShortMomentJump = 0;
                }
                _stateCheckMomentJump = 0;
            }

            /// task touch landing then immediately jump again
            if (_varQuestCheck._varQuestMomentLandJump.stateLanding > 0)
            {
                // A jump within 400 ms of a qualifying landing counts as a moment jump, and as a
                // perfect one after a perfect landing.
                time = DateTime.Now - _varQuestCheck._varQuestMomentLandJump.timeLanding;
                if (time.TotalMilliseconds < 400)
                {
                    _varQuestCheck._varQuestMomentLandJump.totalInOneRun++;
                    _varQuestCheck._varQuestMomentLandJump.totalInGame++;
                    if (_varQuestCheck._varQuestMomentLandJump.stateLanding == 2)
                    {
                        _varQuestCheck._varQuestMomentLandJump.totalPerfectInOneRun++;
                        _varQuestCheck._varQuestMomentLandJump.totalPerfectInGame++;
                    }

                    _timeImmediately = 0;
                    CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Immediately);
                }
                _varQuestCheck._varQuestMomentLandJump.stateLanding = 0;
            }
            #endregion
            characterSoundPlay.PlaySoundJump();
            AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.jump);
        }
    }

    /// <summary>
    /// Releasing the jump ends push-jump early and starts the air phase.
    /// </summary>
    public void JumpEnd()
    {
        if (!_isCanControl || stateHeadStart != 0)
        {
            return;
        }

        if (!TutorialControl._this.CanJumpEnd())
        {
            return;
        }

        if (_characterState == MainCharacter.enumCharacterState.CHARACTER_STATE_PUSH_JUMP)
        {
            _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR;
        }
        AutoPlayAction._this.AddAction(AutoPlayAction.enumAutoPlayAction.jumpEnd);
    }
    #endregion

    #region EVENT

    public void StartGame()
    {
        // Begins a run: the camera follows, the start cinematic starts (state 1), the stuck
        // watchdog starts and the relic quest index is picked.
        HudController.Instance.SetScreenStatus(HudController.ScreenStatus._PLAYGAME);
        CameraControl._this._currentChar = SaveGame._this.GetCharacterPlaying();
        CameraControl._this._currentSkin = SaveGame._this.GetSkinCharacterPlaying();

        CameraControl._this.StartFollow();
        _varStartEffect.StartState = 1;
        _currentCharacterModel._animator.SetBool("HasStartGameNoZ", true);
        _currentCharacterModel._cloneModel._animator.SetBool("HasStartGame", true);
        // Offset between the root and the clone's hip, so state 1 can keep the body with the
        // animated clone.
        _varStartEffect.OffsetZ = _transform.position.z - _currentCharacterModel._cloneModel._hip.position.z;

        _varCheckCharacterStuck.State = 1;
        _varCheckCharacterStuck.LastPosition = _transform.position;
        _varCheckCharacterStuck.TimeCheck = 0;

        StartCoroutine(StartPaticalSandC());

        /// update quest index
        _indexRelicQuest = GetRelicCheckQuest(SaveGame._this.GetCharacterPlaying());

        // The relic quest index is set just before this from the playing character; normal-run
        // analytics are sent only for normal unlock, non-event play after the tutorial.
        if (SaveGame._this.dataSaveDetail._typeCurrentUnlock == SaveGame.TypeDifficult.Normal && !SegmentManager._this._isSpecialEvent && SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            Firebase_Analytics.Analytics_Normal_Run();
        }

        _pasNo = false;
        _pasHa = false;
        _pasIn = false;
        _numBigCoin = 0;
        if (SegmentManager._this._isSpecialEvent)
        {
            StartPlayEvent();
        }

        // Speed is only reset when no head start has started.
        ConfigValueForSegment(stateHeadStart == 0);

        TrophyManager._this.RestChestTimer();
    }

    /// <summary>
    /// Shows the boost HUD, then after timeDelaySandC starts the pet following and turns on sand
    /// particles above quality 3.
    /// </summary>
    public IEnumerator StartPaticalSandC()
    {
        HudController.Instance._boostsActive.PlayIn();
        yield return new WaitForSeconds(timeDelaySandC);
        _birdModel.StarFollow(false);
        ParticalSand.SetActive(false);
        ParticalSand_ICE.SetActive(false);
        if (QualitySettings.GetQualityLevel() > 3)
        {
            if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Ice_Map)
            {
                ParticalSand_ICE.SetActive(true);
            }
            else
            {
                ParticalSand.SetActive(true);
            }
        }
    }


    /// <summary>
    /// Ends the cinematic (only from state 1): the speed ramp starts, the clone hides and control
    /// turns on.
    /// </summary>
    public void SetEndCinematic()
    {
        if (_varStartEffect.StartState == 1)
        {
            _varStartEffect.StartState = 2;
            _varStartEffect.TimeDelta = 0;
            _currentCharacterModel._cloneModel.gameObject.SetActive(false);

            SetCanControl(true);
        }
    }

    /// <summary>
    /// Skips the cinematic for a quick restart and goes straight to the speed ramp with control on.
    /// </summary>
    public void SetRestartNow()
    {
        HudController.Instance.SetScreenStatus(HudController.ScreenStatus._PLAYGAME);
        ResetScore();
        _currentCharacterModel._animator.Play("Run");
        _varCheckCharacterStuck.State = 1;
        _varCheckCharacterStuck.LastPosition = _transform.position;
        _varCheckCharacterStuck.TimeCheck = 0;

        _varStartEffect.StartState = 2;
        _varStartEffect.TimeDelta = 0;
        _currentCharacterModel._cloneModel.gameObject.SetActive(false);

        SetCanControl(true);
        CameraControl._this.SetCameraNormal();
    }

    /// <summary>
    /// State 1 pins the body's z to the clone's hip. State 2 ramps forward speed from
    /// EffectBeginSpeedStart to full, then moves to state 10.
    /// </summary>
    private void UpdateEffectStartGame(float deltaTime)
    {
        switch (_varStartEffect.StartState)
        {
            case 1:
                {
                    Vector3 effectVector = new Vector3(
                           _rigidbody.position.x,
                           _rigidbody.position.y,
                           _currentCharacterModel._cloneModel._hip.position.z + _varStartEffect.OffsetZ);

                    _rigidbody.position = effectVector;
                }
                break;
            case 2:
                {
                    // Rate is read before the time grows, so the first step runs at the start
                    // fraction. With a 2 s ramp, after 1 s the rate is 0.5 and the speed is 0.9 ×
                    // speed.
                    float rate = _varStartEffect.TimeDelta / EffectBeginTimeToMaxSpeed;
                    _varStartEffect.TimeDelta += deltaTime;

                    float speedStart = Mathf.Lerp(EffectBeginSpeedStart, 1, rate);
                    float currentSpeedStart = speedStart * _currentSpeedMove;
                    Vector3 effectVector = _rigidbody.position + _transform.forward * (currentSpeedStart * deltaTime);
                    _rigidbody.position = effectVector;
                    if (rate >= 1)
                    {
                        _varStartEffect.StartState = 10;
                    }
                }
                break;
        }
    }

    public void SetCanControl(bool IsCanControl)
    {
        _isCanControl = IsCanControl;
    }
    public double _coinAddMidas;
    public double _coinHand_of_Midas;
    /// <summary>
    /// Coin gain is 1 plus the pet's coin booster values (for skills of type 0), plus 2 with double
    /// coin or collector. Example: booster 0.5 gives 1.5, and with double coin 3.5. No coins are
    /// given during the tutorial.
    /// </summary>
    public void AddCoin(bool isTrickShot)
    {
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            return;
        }
        float coinAdd = 1;
        int indexPet = SaveGame._this.GetIndexPetChoosing();
        float pv = 0;
        if (indexPet != -1)
        {
            if (SaveGame._this.dataSaveDetail._listPet[indexPet]._state == SaveGame.Pets.enumPetState.chossing)
            {
                GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[indexPet];
                if (_detail.skill_1 == 0)
                {
                    pv += 1 * GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster._propertyDetail[_detail.skill_1_lvl].value;
                }
                if (_detail.skill_2 == 0)
                {
                    pv += 1 * GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster._propertyDetail[_detail.skill_2_lvl].value;
                }
                if (_detail.skill_3 == 0)
                {
                    pv += 1 * GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster._propertyDetail[_detail.skill_3_lvl].value;
                }
                coinAdd += pv;
            }
        }

        // Double coin also adds 3 to the displayed multiplier and records the extra 2 coins
        // separately.
        if (SaveGame._this.dataSaveDetail.isDoubleCoin || SaveGame._this.dataSaveDetail._isCollector)
        {
            pv += 3;
            _coinDouble += 2;
            SaveGame._this.dataSaveDetail.coinDouble += 2;
            coinAdd += 2;
        }

        // The coin multiplier popup shows only when the pet and double values total more than 1.
        if (pv > 1)
        {
            MainTopHud.Instance.ShowMullCoin(pv, false);
        }

        _currentCoin += coinAdd;
        SaveGame._this.dataSaveDetail.currentCoin += coinAdd;
        CheckQuestCoin(coinAdd);

        if (SaveGame._this.RelicIsActive(SaveGame.Relic.typeRelic.Tradesman_Medal))
        {
            AddScore(10, 0);
        }
    }


    /// <summary>
    /// Trick shot coins skip the pet and double bonuses.
    /// </summary>
    public void AddCoinTrickShot(double value)
    {
        _currentCoin += value;
        SaveGame._this.dataSaveDetail.currentCoin += (float)value;
        CheckQuestCoin(value);
    }

    public double GetCurrentCoin()
    {
        return _currentCoin;
    }

    /// <summary>
    /// Shards go to the shop entry at the index; index 0 and out-of-range indices are ignored.
    /// </summary>
    public void AddShard(int charIndex, int num)
    {
        if (charIndex > 0 && charIndex < SaveGame._this.dataSaveDetail.listCharacterShop.Count)
        {
            SaveGame._this.dataSaveDetail.listCharacterShop[charIndex].currentShard += num;
        }
    }

    public double GetCurrentScore()
    {
        return _currentScore;
    }

    public double GetCurrentShard()
    {
        return _currentShard;
    }

    public double GetCurrentDistance()
    {
        return _currentDistance;
    }

    /// <summary>
    /// Counts a trick shot for quests, relics and achievements, then plays its score popup. Nothing
    /// happens during playback, tutorial or special events.
    /// </summary>
    public void CompleteTrickShot(enumTypeTrickShot type)
    {
        if (AutoPlayAction._this.IsPlayingRecord())
        {
            return;
        }

        if (TutorialControl._this.IsInTutorialState())
        {
            return;
        }
        if (SegmentManager._this._isSpecialEvent)
        {
            return;
        }
        // A perfect grind opens the grind relic window.
        if (type == enumTypeTrickShot.CollectCompleteFormOfCoin)
        {
            _varQuestCheck._varQuestPerfectGrinds.totalInGame++;
            _varQuestCheck._varQuestPerfectGrinds.totalInOneRun++;
            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Grind);

            _timePerfectGrind = 0;
        }
        else if (type == enumTypeTrickShot.PassThroughCanyon)
        {
            _varQuestCheck._varQuestAcrossAChasm.totalInGame++;
            _varQuestCheck._varQuestAcrossAChasm.totalInOneRun++;

            // A chasm pass lets the next perfect landing count for the charm-land combo.
            _varQuestCheck._varQuestComboCharmLand.isActiveCheck = true;
            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pass_Chasm);
        }
        else if (type == enumTypeTrickShot.LandInTheMiddleOfThePlatform)
        {
            _varQuestCheck._varQuestPerfectLanding.totalInGame++;
            _varQuestCheck._varQuestPerfectLanding.totalInOneRun++;
            _varQuestCheck._varQuestPerfectLanding.currentInRow++;
            if (_varQuestCheck._varQuestPerfectLanding.currentInRow > _varQuestCheck._varQuestPerfectLanding.maxInRow)
            {
                _varQuestCheck._varQuestPerfectLanding.maxInRow = _varQuestCheck._varQuestPerfectLanding.currentInRow;
            }

            // The streak relic counts once when a streak reaches two; a non-perfect landing lets
            // it count again.
            if (_varQuestCheck._varQuestPerfectLanding.currentInRow > 1 && !_statusInARow)
            {
                CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Landing_A_Row);
                _timePerfectARow = 0;
                _statusInARow = true;
            }

            _varAchivementCheck._varAchivementLanding.totalInGame++;
        }
        else if (type == enumTypeTrickShot.PerformPerfectJump)
        {
            _varQuestCheck._varQuestPerfectJump.totalInGame++;
            _varQuestCheck._varQuestPerfectJump.totalInOneRun++;
            _varQuestCheck._varQuestPerfectJump.currentInRow++;
            if (_varQuestCheck._varQuestPerfectJump.currentInRow > _varQuestCheck._varQuestPerfectJump.maxInRow)
            {
                _varQuestCheck._varQuestPerfectJump.maxInRow = _varQuestCheck._varQuestPerfectJump.currentInRow;
            }

            _varAchivementCheck._varAchivementJump.totalInGame++;
            CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Pefect_Jump);
        }

        /// check relic quest trickshot
        CheckRelicQuest(1, SaveGame.Relic.TypeQuest.Trickshot);

        StartCoroutine(PlayCompleteTrickShot(type));
    }

    IEnumerator PlayCompleteTrickShot(enumTypeTrickShot type)
    {
        // Trick score is the row's points times the trick multiplier, halved on Normal and ×1.5 on
        // Insane: 200 points at ×1.5 give 300, or 150 on Normal.
        float scoreAdd = GameDesign.Instance._FileDesign._SheetTrickShot._propertyDetail[(int)type].point * GetMultiScore();
        if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
        {
            scoreAdd *= 0.5f;
        }
        else if (SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Insane || SegmentManager._this._isSpecialEvent)
        {
            scoreAdd *= 1.5f;
        }
        // The popup shows at once and the score is added one second later.
        string stringShow = string.Format(FormatTrickShotString, scoreAdd, GameDesign.Instance._FileDesign._SheetTrickShot._propertyDetail[(int)type].text);
        EffectTrickShot._this.PlayAnim(stringShow);
        yield return new WaitForSeconds(1);
        AddScore(scoreAdd, 0);
        _varQuestCheck._varQuestBonusScore.totalInGame += scoreAdd;
        _varQuestCheck._varQuestBonusScore.totalInOneRun += scoreAdd;
    }

    /// <summary>
    /// {0:n0} prints the score rounded with group separators in the current culture, for example
    /// 1234.6 as 1,235.
    /// </summary>
    private static string FormatTrickShotString = "<size=32>+</size><size=32>{0:n0}</size>\n{1}";

    /// <summary>
    /// Snapshot taken when the head start begins; head start scoring adds the boost score to these
    /// values instead of adding on each step.
    /// </summary>
    void GetQuestValue()
    {
        oldValueRelicQuest = GetValueRelicQuest();
        valueQuest_1 = _varQuestCheck._varQuestScorePoint.totalInOneRun;
        valueQuest_2 = _varQuestCheck._varQuestScorePoint.totalInGame;
        valueQuest_3 = _varQuestCheck._varQuestScorePoint.quest15MinCurrentScore;
        valueQuest_4 = _varAchivementCheck._varAchivementScore.totalInGame;
        valueQuest_5 = _varAchivementCheck._varAchivementScore.totalInGameOnAir;
    }
    double valueQuest_1;
    double valueQuest_2;
    double valueQuest_3;
    double valueQuest_4;
    double valueQuest_5;
    
    /// <summary>
    /// add: score from collect coin or bonus point
    /// </summary>
    /// <param name="scoreAdd"></param>
    /// <returns></returns>
    public void AddScore(double scoreAdd, int headStart)
    {
        // Adds score and updates the relic, quest and achievement score counters. A zero headStart
        // adds the amount. A non-zero one treats it as the total boost score so far, keeps the
        // larger of it and the current score, and sets each counter to its snapshot plus the
        // amount. No score is given during the tutorial.
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            return;
        }

        if (headStart == 0)
        {
            _currentScore += scoreAdd;
        }
        else
        {
            if (scoreAdd > _currentScore)
            {
                _currentScore = scoreAdd;
            }
        }

        /// check realic type score
        if (_indexRelicQuest != -1)
        {
            SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
            if (_data._listRelic[_indexRelicQuest]._typeQuest == SaveGame.Relic.TypeQuest.Runing_Score)
            {
                CheckRelicQuest(scoreAdd, SaveGame.Relic.TypeQuest.Runing_Score, headStart);
            }
        }

        // Normal scoring adds to run, lifetime and 15-minute counters; head start scoring sets
        // them from the snapshot.
        if (headStart == 0)
        {
            _varQuestCheck._varQuestScorePoint.totalInOneRun += scoreAdd;
            _varQuestCheck._varQuestScorePoint.totalInGame += scoreAdd;

            _varQuestCheck._varQuestScorePoint.quest15MinCurrentScore += scoreAdd;
        }
        else
        {
            _varQuestCheck._varQuestScorePoint.totalInOneRun = valueQuest_1 + scoreAdd;
            _varQuestCheck._varQuestScorePoint.totalInGame = valueQuest_2 + scoreAdd;
            _varQuestCheck._varQuestScorePoint.quest15MinCurrentScore = valueQuest_3 + scoreAdd;
        }

        // Each score change can finish the don't-miss-coin quest once the score target is passed.
        if (CheckDontMissCoin(true))
        {
            _varQuestCheck._varQuestDontMissCoin.totalInOneRun = 1;
        }
        if (headStart == 0)
        {
            /// add achivement
            _varAchivementCheck._varAchivementScore.totalInGame += scoreAdd;
        }
        else
        {
            _varAchivementCheck._varAchivementScore.totalInGame = valueQuest_4 + scoreAdd;
        }

        // Score earned in the air also counts for the on-air achievement.
        if (_characterState == enumCharacterState.CHARACTER_STATE_ON_AIR || _characterState == enumCharacterState.CHARACTER_STATE_PUSH_JUMP)
        {
            if (headStart == 0)
            {
                _varAchivementCheck._varAchivementScore.totalInGameOnAir += scoreAdd;
            }
            else
            {
                _varAchivementCheck._varAchivementScore.totalInGameOnAir = valueQuest_5 + scoreAdd;
            }
        }

        /// update for event
        if (EffectInstantGame.Instance.HasEffect(EffectInstantGame.TypeEffectInstant._FriendChallenge))
        {
            EffectInstantGame.Instance.UpdateCheckFriendChallenge();
        }
    }

    /// <summary>
    /// Unlocks the first locked area of the current world whose segment ID the current road's area
    /// has reached, at most one per call, and shows its notice.
    /// </summary>
    private void CheckUnlockArea()
    {
        if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Mars_Map)
        {
            for (int i = 0; i < SaveGame._this.dataSaveDetail._listWorld[0]._unlockArea.Count; i++)
            {
                if (!SaveGame._this.dataSaveDetail._listWorld[0]._unlockArea[i])
                {
                    GameDesign.FileSkyDance_Overall.SheetMars_Area.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Overall._SheetMars_Area._propertyDetail[i];
                    if (CurrentRoad._indexArea >= _detail.Segment_ID)
                    {
                        SaveGame._this.dataSaveDetail._listWorld[0]._unlockArea[i] = true;

                        // Reaching the Ice map's unlock area in the Mars world unlocks the second
                        // world.
                        if (!SaveGame._this.dataSaveDetail._listWorld[1]._unlock && CurrentRoad._indexArea >= RewardDesign.GetAreaUnlockWorld(TextureManager.WorldMap.Ice_Map))
                        {
                            SaveGame._this.dataSaveDetail._listWorld[1]._unlock = true;

                            EffectInstantGame.Instance.AddUnlockMap();
                        }

                        // Unlocking the first Mars area while on Normal switches unlock and play
                        // to Hard once, recorded by _isNewUnlockMode.
                        if (!SaveGame._this.dataSaveDetail._isNewUnlockMode && i == 0 && SaveGame._this.dataSaveDetail._typeCurrentUnlock == SaveGame.TypeDifficult.Normal && SaveGame._this.dataSaveDetail._typeCurrentPlay == SaveGame.TypeDifficult.Normal)
                        {
                            SaveGame._this.dataSaveDetail._isNewUnlockMode = true;
                            SaveGame._this.dataSaveDetail._typeCurrentUnlock = SaveGame.TypeDifficult.Hard;
                            SaveGame._this.dataSaveDetail._typeCurrentPlay = SaveGame.TypeDifficult.Hard;
                            EffectInstantGame.Instance.AddUnlockMode(SaveGame.TypeDifficult.Hard);

                            Firebase_Analytics.Analytics_Unlock_Hard(SaveGame._this.dataSaveDetail._dayLogin._day);
                        }
                        EffectInstantGame.Instance.AddNotify(_detail.Notify);
                        break;
                    }
                }
            }
        }
        else if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Ice_Map)
        {
            for (int i = 0; i < SaveGame._this.dataSaveDetail._listWorld[1]._unlockArea.Count; i++)
            {
                if (!SaveGame._this.dataSaveDetail._listWorld[1]._unlockArea[i])
                {

                    GameDesign.FileSkyDance_Overall.SheetIce_Area.PropertyDetail _detail = GameDesign.Instance._FileSkyDance_Overall._SheetIce_Area._propertyDetail[i];
                    if (CurrentRoad._indexArea >= _detail.Segment_ID)
                    {
                        SaveGame._this.dataSaveDetail._listWorld[1]._unlockArea[i] = true;
                        EffectInstantGame.Instance.AddNotify(_detail.Notify);
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// The active relic quest's saved value, or 0 when there is none.
    /// </summary>
    double GetValueRelicQuest()
    {
        if (_indexRelicQuest != -1)
        {
            return SaveGame._this.dataSaveDetail._listRelic[_indexRelicQuest]._currentValue;
        }
        return 0;
    }

    /// <summary>
    /// Quest Count Total Score Only
    /// </summary>
    /// <param name="distance"></param>
    private void AddDistance(double distance, int headStar)
    {
        // Adds distance; a non-zero headStar keeps the larger of the current and given distance,
        // as AddScore does.
        if (headStar == 0)
        {
            _currentDistance += distance;
        }
        else
        {
            if (distance > _currentDistance)
            {
                _currentDistance = distance;
            }
        }

        // The in-run chest activates once the segment level reaches the chest segment, when the
        // HUD allows a chest.
        if (HudController.Instance._isSpawnChest && HudController.Instance._isActiveChest == 0)
        {
            if (_currentLevelSegment >= _segSpawnChest)
            {
                HudController.Instance._isActiveChest = 1;
            }
        }
    }

    /// <summary>
    /// True only after the cinematic, on the ground, and for characters other than 13.
    /// </summary>
    public bool IsCharacterRunning()
    {
        return _varStartEffect.StartState >= 2 && _characterState == enumCharacterState.CHARACTER_STATE_RUN && SaveGame._this.GetCharacterPlaying() != 13;
    }



    #endregion

    /// <summary>
    /// Stars are doubled by double star or collector, and count toward quests and achievements; a
    /// chest, magnet or shard has its own effect.
    /// </summary>
    public void OnTakeTrophy(ItemConfig.TypeItem type, int value)
    {
        if (type == ItemConfig.TypeItem._Star_)
        {
            /// check is collector
            if (SaveGame._this.dataSaveDetail._isDoubleStar || SaveGame._this.dataSaveDetail._isCollector)
            {
                value *= 2;
                MainTopHud.Instance.ShowMullCoin(2, false);
            }

            Firebase_Analytics.Analytics_Star_Collected();


            /// add achivement
            _startCollect += value;
            SaveGame._this.dataSaveDetail._star += value;

            /// quest trophy
            _varQuestCheck._varQuestTrophy.totalInGame += value;
            _varQuestCheck._varQuestTrophy.totalInOneRun += value;
            if (SunFollow._this.IsNight())
            {
                _varQuestCheck._varQuestTrophy.totalInOneRunAtNight += value;
                _varQuestCheck._varQuestTrophy.totalInGameAtNight += value;
            }

            /// add trophy save
            _varAchivementCheck._varAchivementTrophy.totalInGame += value;
        }
        else if (type == ItemConfig.TypeItem._Chest)
        {
            _isChestReward = true;
        }
        else if (type == ItemConfig.TypeItem._CoinMagnet)
        {
            StarCoinMagnet();
        }
        else if (type == ItemConfig.TypeItem._Shard)
        {
            Debug.Log("OnTakeTrophy SHARD");
            // Shards collected this run; AddShard credits them to a character separately.
            _currentShard++;
        }
    }

    public int GetReviveTimes()
    {
        return _reviveTimes;
    }

    public bool IsDie()
    {
        return _characterState == enumCharacterState.CHARACTER_STATE_DIE;
    }

    /// <summary>
    /// Revives at the base position and rebuilds play state. The state passes through REVIVE, then
    /// ends as RUN. CurrentRoad must be set because its segment level picks the config.
    /// </summary>
    public void SetRevive()
    {
        RePosition();
        _characterState = enumCharacterState.CHARACTER_STATE_REVIVE;
        _varCheckCharacterStuck.State = 0;
        _controlType = enumControlType.CONTROL_TYPE_MOVE;

        SunFollow._this.Respawn();
        SunFollow._this.SetFollow(true);
        CloudConfig.Instance.SetFollow(true);

        _isCanControl = true;
        _rigidbody.useGravity = true;

        _reviveTimes++;

        // The revived run uses the config of the segment where the character died, with its speed.
        _currentLevelSegment = CurrentRoad._levelSegment;
        ConfigValueForSegment(true);
        StartCoroutine(StartPaticalSandC());
        _currentCharacterModel._animator.Play("Run");
        _currentCharacterModel._animator.enabled = true;

        HudController.Instance.PlayIn_TopLeft();
        HudController.Instance.PlayIn_TopRight();
        HudController.Instance.AppearTimeShift();
        HudController.Instance.AppearActiveCoin();
        HudController.Instance._boostsActive.PlayIn();
        if (!SegmentManager._this._isSpecialEvent)
        {
            HudRelicUnlockProcess.Instance.SetAppearRelicUnlock();

            EffectInstantGame.Instance.AddDailyChallenge(SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex, false);
            if (!EffectInstantGame.Instance.HasEffect(EffectInstantGame.TypeEffectInstant._DailyChallenge))
            {
                EffectInstantGame.Instance.AddFriendChallenge(false);
            }
        }
        else
        {
            EffectInstantGame.Instance.AddSpecialEvent(SegmentManager._this._maxRoadEvent, false);
        }

        HudManager._this.CloseDarkScreen();

        // An ad revive shows the ready effect.
        if (HudManager._this._isReviveAds)
        {
            HudController.Instance.SetReadyEffectPrepare();
        }

        _varCheckCharacterStuck.State = 0;
        _characterState = MainCharacter.enumCharacterState.CHARACTER_STATE_RUN;
        SoundBackGroundManager._this.SetBackgroundMusicGamePlay();
        // For character 14, or the debug setup shown, the camera's RockMonkey object is hidden.
        if ((SaveGame._this.GetCharacterPlaying() == 14) || (_this._debugChar == 15 && SaveGame._this.GetCharacterPlaying() == 0 && SaveGame._this.GetSkinCharacterPlaying() == 0))
        {
            CameraControl._this.RockMonkey.SetActive(false);
        }

        InitPet();

        _birdModel.StarFollow(true);
        _birdModel.SetCharState(BirdFollow.StateChar._EndJumpLong);
    }

    /// <summary>
    /// index quest use for character
    /// </summary>
    /// <param name="character"></param>
    /// <returns></returns>
    public int GetRelicCheckQuest(int character)
    {
        // Returns the first saved relic whose character is the given one, or -1 when none matches.
        SaveGame.DataSaveDetailNew _data = SaveGame._this.dataSaveDetail;
        for (int i = 0; i < _data._listRelic.Count; i++)
        {
            if (_data._listRelic[i]._characterUse == character)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Unity's own shadows are turned off; the mobile fast shadow or the projector gives the
    /// shadow.
    /// </summary>
    public void UpdateShadow(bool isShadow)
    {
        QualitySettings.shadows = ShadowQuality.Disable;
        if (isShadow)
        {
            mobileFastShadow.gameObject.SetActive(true);
            ProjectorShadow.gameObject.SetActive(false);
        }
        else
        {
            mobileFastShadow.gameObject.SetActive(false);
            ProjectorShadow.gameObject.SetActive(true);
        }
    }

    #endregion

    /// Struct Var 
    private struct varHelperJump
    {
        /// <summary>
        /// state: 0 none, 1 armed by a jump, 2 jump buffered while falling, 3 buffered jump
        /// replayed. timeDelay is the buffer time left.
        /// </summary>
        public int state;
        public float timeDelay;
    }
    #region VAR QUEST

    /// <summary>
    /// Per-slot quest view: state, type, progress 0–100, design row and display text.
    /// </summary>
    public struct varQuestStatus
    {
        public SaveGame.enumQuestState state;
        public QuestHudManager.enumTypeQuest typeQuest;
        public float PercentComplete;
        public GameDesign.FileSkyDance_Challenges.Sheetquest_design.PropertyDetail questDetail;
        public string Text;
    }

    /// <summary>
    /// Per-run and lifetime counters for every quest type; DontMissCoin uses only totalInOneRun as
    /// a 0 or 1 flag.
    /// </summary>
    private struct varQuestCheck
    {
        public varQuestPerfectLanding _varQuestPerfectLanding;
        public varQuestScorePoint _varQuestScorePoint;
        public varQuestPerfectJump _varQuestPerfectJump;
        public varQuestLandTrick _varQuestLandTrick;
        public varQuestCollectCoin _varQuestCollectCoin;
        public varQuestCollectCoin _varQuestDontMissCoin;
        public varQuestPerfectGrinds _varQuestPerfectGrinds;
        public varQuestAcrossAChasm _varQuestAcrossAChasm;
        public varQuestSurvice _varQuestSurvice;
        public varQuestTrophy _varQuestTrophy;
        public varQuestComboJumpAfterLanding _varQuestComboJumpAfterLanding;
        public varQuestMomentLandJump _varQuestMomentLandJump;
        public varQuestComboCharmLand _varQuestComboCharmLand;
        public varQuestHitSandFall _varQuestHitSandFall;
        public varQuestBonusScore _varQuestBonusScore;

        /// <summary>
        /// Time of the last touch or jump, for the run-not-touch quest.
        /// </summary>
        public System.DateTime _varQuestRunNotTouch;
        public varQuestBonusScore _varQuestLanding;
        public varQuestBonusScore _varQuestPerfectOneTouch;
        public varQuestBonusScore _varQuestDoubleJump;
        public varQuestBonusScore _varQuestTripleJump;
        public varQuestBonusScore _varQuestPerfectDoubleJump;
        public varQuestBonusScore _varQuestPerfectTripleJump;


    }

    /// <summary>
    /// Generic run and lifetime pair, also reused for the landing and jump count quests.
    /// </summary>
    private struct varQuestBonusScore
    {
        public double totalInOneRun;
        public double totalInGame;
    }

    private struct varQuestHitSandFall
    {
        public int totalHitInOneRun;
        public int totalHitInGame;
        public int totalHitOnAirInOneRun;
        public int totalHitOnAirInGame;
    }

    private struct varQuestComboCharmLand
    {
        public int totalInOneRun;
        public int totalInGame;
        public bool isActiveCheck;
    }

    private struct varQuestMomentLandJump
    {
        public int totalInOneRun;
        public int totalInGame; 

        public int totalPerfectInOneRun;
        public int totalPerfectInGame;

        /// <summary>
        /// 0 no qualifying landing, 1 after a long landing, 2 after a perfect long landing;
        /// timeLanding is set with it.
        /// </summary>
        public int stateLanding;
        public System.DateTime timeLanding;
    }

    private struct varQuestComboJumpAfterLanding
    {
        public int totalInOneRun;
        public int totalInGame;
        public bool isPerfectLanding;
    }

    private struct varQuestTrophy
    {
        public int totalInOneRun;
        public int totalInGame;
        public int totalInOneRunAtNight;
        public int totalInGameAtNight;
    }

    private struct varQuestSurvice
    {
        public float timeSurvice;
    }

    private struct varQuestAcrossAChasm
    {
        public int totalInOneRun;
        public int totalInGame;
    }

    private struct varQuestPerfectGrinds
    {
        public int totalInOneRun;
        public int totalInGame;
    }

    private struct varQuestCollectCoin
    {
        public double totalInOneRun;
        public double totalInGame;
        public double whileJumpingTotalInOneRun;
        public double whileJumpingTotalInGame;
    }

    private struct varQuestLandTrick
    {
        public int countFromTheLeft;
        public int countFromTheRight;
        public int totalFromTheLeft;
        public int totalFromTheRight;

        public int countPerfectFromTheLeft;
        public int countPerfectFromTheRight;
        public int totalPerfectFromTheLeft;
        public int totalPerfectFromTheRight;
    }

    private struct varQuestPerfectJump
    {
        public int totalInGame;
        public int totalInOneRun;
        public int currentInRow;
        public int maxInRow;
        public int totalWhenMoon;
    }

    private struct varQuestPerfectLanding
    {
        public int totalInGame;
        public int totalInOneRun;
        public int currentInRow;
        public int maxInRow;
        public int totalWhenSun;
        public int totalWhenNoSunMoon;
    }

    private struct varQuestScorePoint
    {
        public double totalInGame;
        public double totalInOneRun;
        public float quest15MinCurrentSecond;
        public double quest15MinCurrentScore;
        public double currentQuest15MinTotalScore;
    }
    #endregion

    #region VAR START EFFECT
    /// <summary>
    /// StartState 0 idle, 1 cinematic, 2 speed ramp, 10 normal play; OffsetZ ties the body to the
    /// clone's hip; TimeDelta is ramp time.
    /// </summary>
    private struct varStartEffect
    {
        /// <summary>
        /// Updates do nothing below 10, so any new start state must still end at 10.
        /// </summary>
        public int StartState;
        public float OffsetZ;
        public float TimeDelta;
    }
    #endregion

    #region VAR GROUND TURN L-R
    /// <summary>
    /// Base yaw, current lean angle and the model transform it rotates.
    /// </summary>
    private struct varEffectGroundTurnLR
    {
        public float _baseY;
        public float _currentY;
        public Transform _animTransform;
    }
    #endregion

    #region VAR CHECK CHARACTER STUCK
    /// <summary>
    /// State 1 turns the watchdog on; TimeCheck and LastPosition hold the current check window.
    /// </summary>
    private struct varCheckCharacterStuck
    {
        public int State;
        public float TimeCheck;
        public Vector3 LastPosition;
    }
    #endregion

    #region VAR TRICK SHOT
    /// <summary>
    /// 1 when the next jump is a perfect jump.
    /// </summary>
    private struct varTrickShot
    {
        public int statePerfectJump;
    }
    #endregion
    #region VAR ACHIVEMENT
    /// <summary>
    /// Lifetime achievement counters mirrored in the save by SynAchivementCheckFromSave and
    /// SynAchivementCheckToSave.
    /// </summary>
    private struct varAchivementCheck
    {
        public varAchivementScore _varAchivementScore;
        public varAchivementTimePlay _varAchivementTimePlay;
        public varAchivementJump _varAchivementJump;
        public varAchivementLanding _varAchivementLanding;
        public varAchivementCoin _varAchivementCoin;
        public varAchivementTrophy _varAchivementTrophy;
    }
    private struct varAchivementScore
    {
        public double totalInGame;
        public double totalInGameOnAir;
    }
    private struct varAchivementTimePlay
    {
        public float totalTimePlay;
    }
    private struct varAchivementJump
    {
        public int totalInGame;
    }
    private struct varAchivementLanding
    {
        public int totalInGame;
    }
    private struct varAchivementCoin
    {
        public double totalInGame;
    }
    private struct varAchivementTrophy
    {
        public int totalInGame;
    }
    #endregion

    /// <summary>
    /// The _characterState setter picks interpolation from this: RUN uses the run mode, every other
    /// state the jump mode.
    /// </summary>
    public enum enumCharacterState
    {
        CHARACTER_STATE_RUN = 0,
        CHARACTER_STATE_PUSH_JUMP = 1,
        CHARACTER_STATE_ON_AIR = 2,
        CHARACTER_STATE_DIE = 3,
        CHARACTER_STATE_REVIVE = 4,
    }

    /// <summary>
    /// Fly mode after long air time or a force-camera marker; it also turns on some relic score
    /// bonuses.
    /// </summary>
    private enum enumCharacterStateMode
    {
        CHARACTER_STATE_NORMAL_MODE = 0,
        CHARACTER_STATE_FLY_MODE = 1,
    }

    public enum enumCharacterTypeControl
    {
        ControlType1 = 0,
        ControlType2 = 1,
        ControlType3 = 2,
    }

    public enum enumControlType
    {
        CONTROL_TYPE_MOVE = 0,
        CONTROL_TYPE_ROTATE = 1
    }

    public enum enumTypeDie
    {
        HitObstacleWhenLongJump = 0,
        MissThePlatform = 1,
        HitObstacleWhenShortJump = 2,
        HitObstacleWhenRun = 3,
        EndSpecialEvent = 4,
        Drown = 5,
    }

    /// <summary>
    /// Short and flip jumps share the short jump's force, gravity and landing animation; long uses
    /// the long values and the "Roll" landing.
    /// </summary>
    private enum enumTypeJump
    {
        TYPE_JUMP_SHORT = 0,
        TYPE_JUMP_FLIP = 1,
        TYPE_JUMP_LONG = 2,
        TYPE_JUMP_NONE = 3,
    }

    /// <summary>
    /// The numeric values index the trick shot design sheet, and None is the default in
    /// GetMultiScore that selects the general relic bonuses.
    /// </summary>
    public enum enumTypeTrickShot
    {
        CollectCompleteFormOfCoin = 0,  /// Perfect grind
        PassThroughCanyon = 1,          /// dive across a chasm
        PerformPerfectJump = 2,         /// perfect jump 
        LandInTheMiddleOfThePlatform = 3,/// Perfect landing
        None = 4,
    }
}
