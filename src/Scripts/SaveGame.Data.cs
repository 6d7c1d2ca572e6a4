// SaveGame's saved data: DataSaveDetailNew (the live save) and the records and timed features it holds.
using System;
using System.Collections.Generic;

public partial class SaveGame
{
    public enum TypeDifficult { Normal, Hard, Insane, Tutorial, SpecialEvent }
    public enum StateTutorial { Jump1, Jump2, MoveRight, MoveRightEnd, TurnLeftAtPlatform, TurnRightAtPlatform, Jump3, TrophyText, Complete }
    // Challenges: NotComplete -> PreCompete (done this run) -> Complete; daily quest: None -> Doing -> PreCompete -> Complete;
    // achievements: None -> PreCompete -> Complete.
    public enum enumQuestState { None, NotComplete, PreCompete, Complete, Doing }
    public enum SynResult { NotSupport, Error, ServerIsNew, LocalIsNew, NotDataInServer, HasDataInServer }
    public enum enumDataCloudStatus { LocalData }
    public enum StatusShopCharacter { Normal }

    [Serializable]
    public class DataSaveDetail
    {
    }

    [Serializable]
    public class CharacterShop
    {
        public enum enumCharacterShopState { Lock, bough, chossing }
        public enumCharacterShopState state;
        public StatusShopCharacter status;
        /// <summary>
        /// Shards collected so far toward the design's shard total for this dancer. The missing
        /// count is that total minus this value. Example: a total of 50 with 30 collected leaves
        /// 20, so DialogShardCharacter keeps its number between 1 and 20.
        /// </summary>
        public int currentShard;
        /// <summary>
        /// Indexed by skin number. HudDancer treats skin 0 as the dancer itself, so skin 0 is
        /// unlocked from shards and the higher skins with stars.
        /// </summary>
        public List<SkinCharacter> ListSkin = new List<SkinCharacter>();
    }

    [Serializable]
    public class SkinCharacter
    {
        public enum enumSkinState { Lock, bough, chossing }
        public enumSkinState state;
    }

    [Serializable]
    public class Pets
    {
        public enum enumPetState { locked, bough, chossing }
        public enumPetState _state;
        public bool[] _slot = new bool[3];
    }

    [Serializable]
    public class Relic
    {
        public enum StateRelic { NONE, Relic_Lock, Relic_IsON, Relic_Complete, Relic_Active }
        public enum TypeQuest
        {
            Success_Landing, Success_Landing_on_Moon, Success_Landing_on_Sun, Pefect_Landing, Pefect_Landing_1_Touch,
            Pefect_Landing_A_Row, Pefect_Landing_PassChasm, Pass_Chasm, Pefect_Jump, Double_Jump, Immediately,
            Collect_Coin, Collect_Coin_Jump, Hit_Sandfall, Pefect_Grind, Trickshot, Runing_Score
        }
        public enum typeRelic
        {
            Wind_Gloves, Heaven_Wings, Totem_of_Fortune, Golden_Compass, Hand_of_Champion, Sheriff_Star, King_Crown,
            God_Staff, Pegasus_Horn, Face_of_Hade, Santa_Candy, Lighting_of_Zeus, Moon_Walker, Snow_White_apple,
            Eternal_snowflake, Lighting_Orb, Eye_of_horus, Thief_Dagger, Yggdrasil_Berry, Calaravera, Invisible_Helmet,
            Cleansing_rope, Silver_Hook, Lotus_Pendant, Mysterious_Flasks, Wooden_heart, Sakura_Fan, Zunari_kabuto,
            Travel_Boots, Gravity_Bracelet, Blood_Ring, Hand_of_Midas, Matryoshka_Doll, FengShui_coin, Padulum_of_Time,
            Yawning_Jar, Tradesman_Medal
        }
        public StateRelic _state;
        public TypeQuest _typeQuest;
        public int _characterUse;
        public double _currentValue;
    }

    [Serializable]
    public class PowerUp
    {
        public enum enumPowerUp { Coin_Magnet, Star_Magnet, Timeshift, Head_Start }
        public int _level;
    }

    [Serializable]
    public class World
    {
        public bool _unlock;
        public List<bool> _unlockArea = new List<bool>();
    }

    [Serializable]
    public class AchivementDetail
    {
        public enumQuestState state;
        public float _percent;
    }

    [Serializable]
    public class QuestScoreIn15MinDetail
    {
        public double ScoreGet;
        public float SecondEnd;
    }

    [Serializable]
    public class ShardSpawn
    {
        public enum enumRarity { none, common, rare, epic, legendary }
        public int _charIndex;
        public float _percent;
        public enumRarity _rarity;
    }

    /// <summary>
    /// Records which roads were passed in each segment of an event run. Each ListRoad is one
    /// segment, and the last one in _listSegment is the current segment.
    /// RandomNumObjectInList.SortList takes a ListRoad and moves its road indices behind the
    /// others.
    /// </summary>
    [Serializable]
    public class SegmentEventPass
    {
        [Serializable]
        public class ListRoad
        {
            public List<int> _roadIndex = new List<int>();
        }

        public List<ListRoad> _listSegment = new List<ListRoad>();

        /// <summary>
        /// HasData is true once at least one segment was added. RestAll drops every segment, and
        /// AddSegmentPase appends one, which becomes the segment AddRoadPass writes to.
        /// </summary>
        public bool HasData() { return _listSegment.Count > 0; }
        public void RestAll() { _listSegment.Clear(); }
        public void AddSegmentPase(ListRoad listRoad) { _listSegment.Add(listRoad); }
        /// <summary>
        /// True only for the index of the last segment. With no segments the last index is -1, so
        /// only -1 matches.
        /// </summary>
        public bool IsCurrentSegment(int levelSegment) { return levelSegment == _listSegment.Count - 1; }

        /// <summary>
        /// Needs at least one segment: with an empty list the index Count - 1 is -1 and the indexer
        /// throws ArgumentOutOfRangeException.
        /// </summary>
        public void AddRoadPass(int indexRoad)
        {
            List<int> roads = _listSegment[_listSegment.Count - 1]._roadIndex;
            // Keeps each road index once per segment, so a road passed twice is recorded once.
            if (!roads.Contains(indexRoad)) roads.Add(indexRoad);
        }
    }

    // Challenge of the day: the run distance of design row CurrentGroup, day CurrentIndex (0..4); resets at midnight.
    [Serializable]
    public class DailyQuest
    {
        public enumQuestState QuestState;
        public DateTime TimeToReset;
        public int CurrentIndex;
        public int CurrentDay5;
        public int CurrentGroup;
        public bool hadViewReward;

        /// <summary>
        /// The reset falls at the next local midnight, whatever the time of the call.
        /// </summary>
        public void SetNextTimeReset() { TimeToReset = DateTime.Today.AddDays(1); }
    }

    [Serializable]
    public class DailyBonus
    {
        public enum enumStateBonus { Bonus_Lock, Bonus_Active, Bonus_Complete }
        public enumStateBonus stateBonus;
        public DateTime _timeNextBonus;
        public int dayBonus;
    }

    // Counts the days the game was opened on; a new day restarts the per-day counters and, after a day with chests
    // collected, moves on to the next ChestInGame/feet_spawn day.
    [Serializable]
    public class DayLogin
    {
        public int _day;
        public DateTime _lastDay;

        /// <summary>
        /// Runs at most once per calendar day. If today is not later than _lastDay, nothing
        /// changes, and a clock set back waits until that day is passed again. On a fresh save
        /// _lastDay is DateTime.MinValue, so the first call counts day 1.
        /// </summary>
        public void SetDayLogin()
        {
            if (DateTime.Today <= _lastDay) return;
            _lastDay = DateTime.Today;
            _day++;
            DataSaveDetailNew data = SaveGame._this.dataSaveDetail;
            int rows = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetfeet_spawn.totalData;
            // The chest day advances only if chests were collected on the last counted day, and it
            // stops at the last feet_spawn row. Example: with 5 rows, _dayCollectChest grows to at
            // most 4.
            if (data._chestCollectInDay > 0 && data._dayCollectChest < rows - 1) data._dayCollectChest++;
            // The per-day counters restart on every new day, whether or not the chest day moved.
            data._chestCollectInDay = 0;
            data._numAdsShowInDay = 0;
        }
    }

    // Free gift: gift _count of the design's FreeGift/Time rows opens `minutes` after the previous one was taken;
    // after the last row of the day the gifts are DONE until midnight.
    [Serializable]
    public class FreeGift
    {
        public enum Status { COOL_DOWN, COLLECT, DONE }
        public Status _state;
        public DateTime _timeNext;
        public int _count;
        public int _value;
        public int _countOpen;

        /// <summary>
        /// isReset starts again from gift row 0; otherwise it moves on to the next row. Example:
        /// with 3 rows, taking gift 2 makes _count 3, which is past the last row, so the state is
        /// DONE until midnight.
        /// </summary>
        public void SetNextCollect(bool isReset)
        {
            GameDesign.FileSkyDance_FreeGift.SheetTime sheet = GameDesign.Instance._FileSkyDance_FreeGift._SheetTime;
            _count = isReset ? 0 : _count + 1;
            if (_count >= sheet.totalData)
            {
                _state = Status.DONE;
                _timeNext = DateTime.Today.AddDays(1);
                return;
            }
            _state = Status.COOL_DOWN;
            // The cooldown is the row's minutes counted from now, not from the previous gift's
            // opening time.
            _timeNext = DateTime.Now.AddMinutes(sheet._propertyDetail[_count].minutes);
        }

        /// <summary>
        /// Updates the state lazily when it is read. Once _timeNext has passed, a DONE state
        /// restarts at row 0, and any cooldown that has already run out becomes COLLECT. A fresh
        /// save starts in COOL_DOWN with _timeNext at MinValue, so the first call gives COLLECT.
        /// The result is true in COOL_DOWN and COLLECT alike; only DONE returns false.
        /// </summary>
        public bool IsEnable()
        {
            if (_state != Status.COLLECT && DateTime.Now >= _timeNext)
            {
                if (_state == Status.DONE) SetNextCollect(true);
                // Checked again because SetNextCollect just moved _timeNext. A row of 0 minutes
                // opens at once, while a sheet with no rows stays DONE until the next midnight.
                if (DateTime.Now >= _timeNext) _state = Status.COLLECT;
            }
            return _state != Status.DONE;
        }
    }

    // Daily reward: day _day of the 30-day table; after a claim the next day opens at the daily reset hour
    // (daily_reward_time_reset o'clock). VIP: one claim a day, same reset, until vip_max_day days are claimed.
    [Serializable]
    public class DailyReward
    {
        public enum State { _ACTIVE, _COUNT_DOWN, _COMPLETE }
        public int _day;
        public State _state;
        public DateTime _nextTime;
        public int _dayVip;
        /// <summary>
        /// The VIP claim starts COMPLETE, so IsEnableVip is false until SetNextTimeVip14 puts it in
        /// COUNT_DOWN.
        /// </summary>
        public State _stateVip14 = State._COMPLETE;
        public DateTime _nextTimeVip;

        /// <summary>
        /// Moves to the next day of the table and holds it until the next reset hour.
        /// </summary>
        public void SetNextTimeReset()
        {
            _day++;
            _state = State._COUNT_DOWN;
            _nextTime = NextReset();
        }

        public void SetNextTimeVip14()
        {
            _stateVip14 = State._COUNT_DOWN;
            _nextTimeVip = NextReset();
        }

        /// <summary>
        /// Returns the next reset hour after now. Example: with a reset at 5, a call at 03:00 gives
        /// today 05:00. A call at 06:00, or exactly at 05:00, gives tomorrow 05:00.
        /// </summary>
        static DateTime NextReset()
        {
            DateTime reset = DateTime.Today.AddHours(GameDesignParam.Instance.daily_reward_time_reset);
            return reset > DateTime.Now ? reset : reset.AddDays(1);
        }

        /// <summary>
        /// A countdown turns ACTIVE once _nextTime has passed. _COMPLETE is never left here. The
        /// default state is _ACTIVE, so a fresh save can claim its first day at once.
        /// </summary>
        public bool IsEnable()
        {
            if (_state == State._COUNT_DOWN && DateTime.Now >= _nextTime) _state = State._ACTIVE;
            return _state != State._COMPLETE;
        }

        public bool IsEnableVip()
        {
            if (_stateVip14 == State._COUNT_DOWN && DateTime.Now >= _nextTimeVip) _stateVip14 = State._ACTIVE;
            return _stateVip14 != State._COMPLETE;
        }
    }

    // Star rule: after a star spawned in a run the rule cools down until the next day.
    [Serializable]
    public class StarRule
    {
        public enum State { NONE, COOL_DOWN }
        public State _state;
        public DateTime _timeNext;
        public bool _active = true;

        /// <summary>
        /// The cooldown ends at the next midnight. Reset puts the rule back to NONE and active.
        /// </summary>
        public void SetTime()
        {
            _state = State.COOL_DOWN;
            _timeNext = DateTime.Today.AddDays(1);
        }

        public void Reset()
        {
            _state = State.NONE;
            _active = true;
        }
    }

    // Weekly sale-off: the character of the WeeklySaleOff/Promotion_Line row whose week (from its date) is running; the
    // rows' weeks repeat in turn from the first row's date.
    [Serializable]
    public class WeeklyEvent
    {
        public DateTime _timeEnd;
        public bool _bough;
        public int _charIndex = -1;

        /// <summary>
        /// Runs IsEnable first so that _charIndex matches the week running now, or is -1 when none
        /// is.
        /// </summary>
        public int GetCharBonus()
        {
            IsEnable();
            return _charIndex;
        }

        public bool IsEnable()
        {
            // The sheet needs at least one row: the first row's date anchors the rotation, and 7
            // times the row count is the divisor.
            GameDesign.FileSkyDance_WeeklySaleOff.SheetPromotion_Line sheet = GameDesign.Instance._FileSkyDance_WeeklySaleOff._SheetPromotion_Line;
            var first = sheet._propertyDetail[0];
            // Counts the whole rotations since the first row's date. Example: with 3 rows, one
            // rotation is 21 days; 45 days after that date cycles is 2, so every row's date is
            // moved 42 days later. Before the first date, integer division truncates toward zero,
            // so a negative day count under 21 also gives 0.
            int cycles = (DateTime.Now - new DateTime(first.year, first.month, first.day)).Days / (7 * sheet.totalData);
            for (int i = 0; i < sheet.totalData; i++)
            {
                var row = sheet._propertyDetail[i];
                DateTime start = new DateTime(row.year, row.month, row.day).AddDays(7 * sheet.totalData * cycles);
                // A row matches only while now falls within 7 days from its moved date. If the
                // rows' dates are not a week apart, some days match no row and the result is -1.
                if (DateTime.Now >= start && DateTime.Now < start.AddDays(7))
                {
                    // A new end date means a new week has begun, so the purchase flag is cleared.
                    // The sale can then be bought once per week, and it is enabled only while it
                    // has not been bought.
                    if (_timeEnd != start.AddDays(7))
                    {
                        _timeEnd = start.AddDays(7);
                        _bough = false;
                    }
                    _charIndex = row.character_id;
                    return !_bough;
                }
            }
            _charIndex = -1;
            return false;
        }
    }

    // Weekly treasure hunt: opens once the player reached the Mars intermediate area; each event runs Monday to Sunday
    // with the prize of Event_Line row _week (weeks counted in turn). One free play, the next one free_time_in_a_day
    // times a day; on Sunday (the last day) play is free.
    [Serializable]
    public class SpecialEvent
    {
        public enum Status { START, ACTIVE, FREEE, CLOSE }
        public Status _state;
        public Status _stateFree;
        public DateTime _timeEnd;
        public DateTime _timeResetDay;
        public int _week;
        public int _numPlay;

        public bool IsEnable()
        {
            GameDesign.FileSkyDance_WeeklyTreasureHunt.SheetEvent_Line sheet = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line;
            // Until the event area is reached, the event stays START and this returns true without
            // opening a week.
            if (_state == Status.START && !SaveGame._this.ReachedEventArea()) return true;
            // Opens a week on the first check after the event area is reached, or once the current
            // week's end has passed. The event ends at the next Monday, midnight.
            if (_state == Status.START || DateTime.Now >= _timeEnd)
            {
                DateTime monday = NextMonday();
                _timeEnd = monday;
                // With no rows the event is CLOSE until that Monday. It is checked again then,
                // because _timeEnd is set.
                if (sheet.totalData == 0)
                {
                    _state = Status.CLOSE;
                    return false;
                }
                _state = Status.ACTIVE;
                // monday.AddDays(-7) is the start of the current week. The number of whole weeks
                // since the fixed reference day, taken modulo the row count, picks the Event_Line
                // row. Example: with 3 rows and 100 weeks elapsed, the row is 1.
                _week = (int)((monday.AddDays(-7) - new DateTime(2018, 1, 1)).TotalDays / 7) % sheet.totalData;
                SetPlayFree();
            }
            // Free play returns once the interval started by SetNextPlayFree has passed.
            if (_stateFree == Status.CLOSE && DateTime.Now >= _timeResetDay) SetPlayFree();
            // Called on every check, so on Sunday free play is set to FREEE whatever the play
            // count.
            CheckFreeOnSunday();
            return _state != Status.CLOSE;
        }

        public bool CheckFreeOnSunday()
        {
            if (DateTime.Now.DayOfWeek != DayOfWeek.Sunday) return false;
            _stateFree = Status.FREEE;
            return true;
        }

        /// <summary>
        /// Reopens free play and restarts the play count.
        /// </summary>
        public void SetPlayFree()
        {
            _stateFree = Status.ACTIVE;
            _numPlay = 0;
        }

        public void SetNextPlayFree()
        {
            // Closes free play for one interval, counted from now.
            _stateFree = Status.CLOSE;
            _timeResetDay = DateTime.Now.AddHours(FreeInterval());
        }

        static double FreeInterval()
        {
            int perDay = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetParameter._propertyDetail[0].free_time_in_a_day;
            // Example: 3 free plays a day gives one every 8 hours. A value of 0 or below falls
            // back to 24 hours instead of dividing by zero.
            return perDay > 0 ? 24.0 / perDay : 24.0;
        }

        static DateTime NextMonday()
        {
            // Days until the next Monday. Example: on Wednesday (3), (1 - 3 + 7) % 7 is 5. On
            // Sunday the result is 1. On Monday the result is 0, which becomes 7, so the end date
            // is always in the future.
            int days = ((int)DayOfWeek.Monday - (int)DateTime.Today.DayOfWeek + 7) % 7;
            return DateTime.Today.AddDays(days == 0 ? 7 : days);
        }
    }

    // Daily flow: the promotion of the day from PromotionConfig's daily list (counted from its start day), until midnight.
    [Serializable]
    public class DailyFlow
    {
        public enum Status { NONE, ACTIVE }
        public Status _state;
        public PromotionConfig.Promotion _typePromo = PromotionConfig.Promotion.None;
        public int _indexBonus = 1;
        public DateTime _timeEnd;

        public void SetDailyFlow()
        {
            PromotionConfig.DailyFlow flow = PromotionConfig.Instance._dailyFlow;
            // With no daily list the stored offer is left as it was.
            if (flow == null || flow._listPromo == null || flow._listPromo.Length == 0) return;
            DateTime start;
            // _dayStart is parsed with the invariant culture. A value that does not parse counts
            // from today, which gives day 0.
            if (!DateTime.TryParse(flow._dayStart, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out start)) start = DateTime.Today;
            // Days before the start day are clamped to 0.
            int day = Math.Max(0, (int)(DateTime.Today - start.Date).TotalDays);
            // The list repeats. Example: 7 entries and 10 days since the start give index 3, and a
            // bonus index of 3 % 5 + 1 = 4.
            int index = day % flow._listPromo.Length;
            _typePromo = PromotionConfig.GetTypePromo(flow._listPromo[index]);
            // The bonus index cycles through 1..5, the range GetBonusValueRewardPromo takes.
            _indexBonus = index % 5 + 1;
            // An entry that maps to Promotion.None leaves no offer for that day.
            _state = _typePromo == PromotionConfig.Promotion.None ? Status.NONE : Status.ACTIVE;
            _timeEnd = DateTime.Today.AddDays(1);
        }

        public bool IsEnable()
        {
            // Refreshes only once a promotion or an end time has been stored. A fresh save has
            // neither, so IsEnable stays false until SetDailyFlow is called. After Close the type
            // is kept, so the next midnight refresh can reopen the offer.
            if ((_typePromo != PromotionConfig.Promotion.None || _timeEnd != DateTime.MinValue) && DateTime.Now >= _timeEnd) SetDailyFlow();
            return _state == Status.ACTIVE;
        }

        public void Close() { _state = Status.NONE; }
    }

    // Retention flow: the one-time offer (first pack of PromotionConfig's retention list) for the pack's Duration hours.
    [Serializable]
    public class RetensionFlow
    {
        public enum Status { NONE, ACTIVE, BOUGHT }
        public Status _state;
        public PromotionConfig.Promotion _typePromo = PromotionConfig.Promotion.None;
        public DateTime _timeEnd;

        public void SetRetensionFlow()
        {
            PromotionConfig.RetentionFlow flow = PromotionConfig.Instance._retentionFlow;
            if (flow == null || flow._listPromo == null || flow._listPromo.Length == 0) return;
            _typePromo = PromotionConfig.GetTypePromo(flow._listPromo[0]);
            // An entry that maps to Promotion.None leaves the state untouched.
            if (_typePromo == PromotionConfig.Promotion.None) return;
            GameDesign.FilePromotion.SheetGeneral general = GameDesign.Instance._FilePromotion._SheetGeneral;
            // The Duration is read from the General row at the promotion's enum index. An index
            // past the sheet, or a Duration of 0, falls back to 24 hours. Example: a Duration of
            // 48 ends the offer 48 hours from now.
            int hours = (int)_typePromo < general.totalData ? general._propertyDetail[(int)_typePromo].Duration : 0;
            _state = Status.ACTIVE;
            _timeEnd = DateTime.Now.AddHours(hours > 0 ? hours : 24);
        }

        public bool IsEnable()
        {
            // An expired offer drops to NONE.
            if (_state == Status.ACTIVE && DateTime.Now >= _timeEnd) Close();
            return _state == Status.ACTIVE;
        }

        /// <summary>
        /// Only an ACTIVE offer is closed, so a BOUGHT state is kept.
        /// </summary>
        public void Close()
        {
            if (_state == Status.ACTIVE) _state = Status.NONE;
        }
    }

    [Serializable]
    public class DataSaveDetailNew
    {
        public double highScore;
        public double bestDistance;
        /// <summary>
        /// DialogShardCharacter compares this with its whole-coin price before calling
        /// Dialog.BuyShardCharacter; if it is short, the coin popup opens instead.
        /// </summary>
        public float currentCoin;
        /// <summary>
        /// HudDancer compares this with the shown skin's star price before it opens the unlock
        /// dialog.
        /// </summary>
        public float _star;
        public int coinDouble;

        public StateTutorial StateTutorial;
        public bool passHintJump;
        public TypeDifficult _typeCurrentPlay;
        public TypeDifficult _typeCurrentUnlock;
        public bool _isNewUnlockMode;
        public int _typeMapPlay;
        /// <summary>
        /// One entry per world; World._unlockArea holds one flag per area of that world.
        /// </summary>
        public List<World> _listWorld = new List<World>();

        /// <summary>
        /// Indexed by dancer index, the same index as the rows of the Character/Character_shard
        /// sheet. HudDancer and DialogShardCharacter read entry [dancer].ListSkin[skin] and
        /// currentShard through it.
        /// </summary>
        public List<CharacterShop> listCharacterShop = new List<CharacterShop>();
        public int _newCharIndex = -1;
        public bool _notifyDancer;
        public List<Pets> _listPet = new List<Pets>();
        public int indexPetChossing = -1;
        public List<Relic> _listRelic = new List<Relic>();
        public List<PowerUp> _listPowerUp = new List<PowerUp>();
        public List<ShardSpawn> _listShardSpawn = new List<ShardSpawn>();
        public List<ShardSpawn> _listShardChest = new List<ShardSpawn>();

        public int _numHeadStart;
        public int _numDoubleScore;
        public int _numTimeShift;
        public int _numActiveCoin;
        // 1 a boost is used at the next run, 2 it is off (HudActivePower toggles between them)
        public int _autoHeadStart = 2;
        public int _autoDoubleScore = 2;
        public bool _hadUseHeadStart;
        public bool isDoubleCoin;
        public bool _isDoubleStar;
        public bool _isCollector;
        public bool isPremium;
        public bool isPayingUser;

        // challenges: group of 3 quests, their states, the counters they read; score of the rolling 15 minutes
        public int currentQuestGroup;
        public List<enumQuestState> questState = new List<enumQuestState>();
        public DateTime timeResetCollectTrophy;
        public List<QuestScoreIn15MinDetail> listQuestScoreIn15MinDetail = new List<QuestScoreIn15MinDetail>();
        public int _indexQuest15Min;
        public int countTreasure;
        public int countGoldTreasure;
        public int countPerfectLanding;
        public double totalScorePoint;
        public int countPerfectJump;
        public int countLandingWhileDrivingLeft;
        public int countLandingWhileDrivingRight;
        public int countPerfectLandingWhileDrivingLeft;
        public int countPerfectLandingWhileDrivingRight;
        public double totalCoinCollect;
        public double totalCoinCollectWhileJumping;
        public int countPerfectGrinds;
        public int countDiveAcrossChasm;
        public int countTrophyTake;
        public int countTrophyTakeAtNight;
        public int countComboJumpAfterLanding;
        public int countMomentLandJump;
        public int countPerfectMomentLandJump;
        public int countComboCharmLand;
        public int countHitSandFall;
        public int countHitSandFallOnAir;
        public double bonusScorePoint;
        public double countLanding;
        public double countPerfectOneTouch;
        public double countDoubleJump;
        public double countTripleJump;
        public double countPerfectDoubleJump;
        public double countPerfectTripleJump;
        public int countPerfectLandingWhenSun;
        public int countPerfectLandingWhenNoSunMoon;
        public int countPerfectJumpWhenMoon;
        public float countZicZac;

        public List<AchivementDetail> listAchivementDetail = new List<AchivementDetail>();
        public double achivementScorePoint;
        public double achivementScorePointOnAir;
        public float achivementSecondPlay;
        public int achivementCountPerfectJump;
        public int achivementCountPerfectLanding;
        public double achivementCoinCollect;
        public int achivementTrophyTake;

        /// <summary>
        /// Every timed feature starts as a new object with its field defaults, so a new save begins
        /// from the states described on each class.
        /// </summary>
        public DailyQuest dailyQuest = new DailyQuest();
        public DailyBonus dailyBonus = new DailyBonus();
        public DayLogin _dayLogin = new DayLogin();
        public FreeGift _freeGift = new FreeGift();
        public DailyReward _dailyReward = new DailyReward();
        public StarRule _starRule = new StarRule();
        public WeeklyEvent _weeklyEvent = new WeeklyEvent();
        public SpecialEvent _specialEvent = new SpecialEvent();
        /// <summary>
        /// Its ListRoad entries are what RandomNumObjectInList.SortList reads to put roads already
        /// passed last.
        /// </summary>
        public SegmentEventPass _segementEventPass = new SegmentEventPass();
        public DailyFlow _dailyFlow = new DailyFlow();
        public RetensionFlow _retentionFlow = new RetensionFlow();
        public bool _notifyPromo;

        public int _countPlay;
        public int _countRun;
        public double countPlayGame;
        public int ActionPlay;
        public double totalDistanceRun;
        public int RatingState;
        public int countDayRating;
        public int dayNewApp;
        /// <summary>
        /// DayLogin.SetDayLogin zeroes this on each new day and uses it to decide whether
        /// _dayCollectChest advances.
        /// </summary>
        public int _chestCollectInDay;
        public int _numRunCollectChest;
        /// <summary>
        /// The ChestInGame/feet_spawn row used for today. It only grows, one step per login day
        /// that follows a day with chests collected, and stops at the sheet's last row.
        /// </summary>
        public int _dayCollectChest;
        public int maxRoadChestPerDay = -1;
        public int currentRoadChestCollected;
        public bool spawnedFistChestInDay;
        public int _stateConvertTrophy;
        public int _stateRewardLogin;
        public int _stateLikeFB;
        public int _stateTopboxAds;
        public bool _beginShowAds;
        public bool _showBeginning;
        public float _timeShowAds;
        /// <summary>
        /// DayLogin.SetDayLogin zeroes this on each new day.
        /// </summary>
        public int _numAdsShowInDay;
        public bool isNewUserApr2017;

        public string _Auth_ID;
        public string _FB_ID;
        public string _User_Name;
        public bool _isLoginFB;
        public bool _signInGoogle;
        public enumDataCloudStatus _dataCloudStatus;

        public bool isSoundOn = true;
        public bool isMusicOn = true;
        public bool enabledNotify;
        public bool isShowAskNotify;
        public bool _showPermissionFaceCame;
        public bool _isTopFriend = true;
        public bool _isShadow = true;
        public int currentQualitySetting = -1;
    }
}
