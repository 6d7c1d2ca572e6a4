/*
 * Builds and maintains an endless road by chaining road prefabs end to end, taking them in order
 * from segment configurations loaded per world. LoadSegmentWorldConfig or StartEventMode must set
 * _segFirst (and _segRun for normal play) before Respawn runs, because Respawn rebuilds
 * _listSegment from them. Respawn then resets every counter and lays the starting road. During
 * play, SpawnNewRoad appends one piece and retires pieces far behind. SetRevive rebuilds the road
 * around the character's current piece. Every placement reads and advances the shared counters
 * _currentIndexSegment, _currentIndexSpawn_1 and _currentIndexSpawn_Head. Each new piece starts at
 * the end marker of _lastRoadSpawn.
 */
using ASK;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SegmentManager : MonoBehaviour
{
    /// <summary>
    /// Singleton instance, set by the first Awake. The character, pools and other managers reach
    /// this object through it.
    /// </summary>
    public static SegmentManager _this;

    /// <summary>
    /// SetRevive picks a revive road by the head width of the next road: this one for X_00 and
    /// X_10, _roadRevive_X2 for X_20, and _roadRevive_X1_5 for X_15.
    /// </summary>
    public RoadModel _roadRevive;
    public RoadModel _roadRevive_X2;
    public RoadModel _roadRevive_X1_5;
    /// <summary>
    /// Placed once when an event run reaches the end of its last segment. Once it is placed,
    /// SpawnNextRoad stops adding roads.
    /// </summary>
    public RoadModel _roadEndSpecial;
    /// <summary>
    /// Respawn places one of these three after the begin road when auto head start is on. The
    /// choice follows the event flag, then the world being played.
    /// </summary>
    public RoadModel _roadHeadStartMar;
    public RoadModel _roadHeadStartJungle;
    public RoadModel _roadHeadStartIce;

    /// <summary>
    /// Overwritten in AddFirstSegment from road takes 0, 1 and 2 of _segFirst's first segment.
    /// Respawn picks one of them to match the width of the road that follows.
    /// </summary>
    [Header("Road First")]
    public RoadModel _roadFirstX10;

    public RoadModel _roadFirstX15;
    public RoadModel _roadFirstX20;

    /// <summary>
    /// Read lazily through SegTutorial. Changing the path after the first read has no effect,
    /// because the loaded params are cached.
    /// </summary>
    [Header("Tutorial")] public string _segTutorialPath = "Segments/Tutorial";

    private DiffSegParams _segTutorial;

    [Header("Event")] public string _segSpecialEventPath = "Segments/SpecialEvent";

    private DiffSegParams _segSpecialEvent;

    /// <summary>
    /// Number of upcoming SpawnNewRoad calls that skip recycling. A head start sets it to 2 on
    /// every call, and a revive adds 2.
    /// </summary>
    private int countResetLimit;

    #region MAR_PARAM

    [Header("Mar Maps")] public string _segMarsEasyPath;

    public string _segMarsNormalPath;
    public string _segMarsHardPath;
    public string _segMarsFirstPath = "Segments/MarsFirst";
    private DiffSegParams _segMarsFirst;
    public string _segMarsCoinPath = "Segments/MarsCoin";
    private SegCoinParams _segMarsCoin;
    public string _segMarsRunPath = "Segments/MarsRun";
    private DiffSegParams _segMarsRun;

    #endregion

    #region ICE_PARAM

    [Header("Ice Maps")] public string _segIceEasyPath;

    public string _segIceNormalPath;
    public string _segIceHardPath;
    public string _segIceFirstPath = "Segments/IceFirst";
    private DiffSegParams _segIceFirst;
    public string _segIceCoinPath = "Segments/IceCoin";
    private SegCoinParams _segIceCoin;
    public string _segIceRunPath = "Segments/IceRun";
    private DiffSegParams _segIceRun;

    #endregion

    #region SEGMENT_CONFIG

    /// <summary>
    /// Index into _listSegment for the segment now supplying roads. When the list runs out it is
    /// clamped to the last entry.
    /// </summary>
    [Header("Param")] public int _currentIndexSegment;

    /// <summary>
    /// Segments for the current run, rebuilt by AddFirstSegment/AddSegment from _segRun or the
    /// special event params.
    /// </summary>
    public List<SegConfig> _listSegment;

    [HideInInspector]
    public DiffSegParams _segFirst;

    [HideInInspector]
    public DiffSegParams _segRun;

    /// <summary>
    /// Coin roads come from here. SpawnNextRoad inserts one at every odd spawn count above 3.
    /// </summary>
    public SegCoinParams _segCoin;

    #endregion SEGMENT_CONFIG

    #region HINT_HIGHJUMP

    /// <summary>
    /// Reset to 0 by Respawn.
    /// </summary>
    [HideInInspector]
    public int CurrentHintHighJumpPass;

    #endregion

    public bool _isSpecialEvent;
    /// <summary>
    /// Running count of pieces placed since Respawn. Each piece stores it as its _indexSpawn_1, and
    /// that value keys its coins, trophies and hints in the other pools. The recycling distance and
    /// the coin-road parity are also worked out from it.
    /// </summary>
    public int _currentIndexSpawn_1;
    /// <summary>
    /// Advances with every placed piece, and also for each road that GetRoadPass skips during a
    /// head start.
    /// </summary>
    public int _currentIndexSpawn_Head;
    /// <summary>
    /// How many pieces stay built ahead. oldCached holds the baseline, and head start and revive
    /// raise this value temporarily.
    /// </summary>
    public int CachedRoadSpawn = 5;
    /// <summary>
    /// When false, non-first spawns in CheckAndSpawnRoad are dropped. Nothing shown here sets it
    /// false.
    /// </summary>
    public bool CompleteLoadRoad = true;
    /// <summary>
    /// Extra margin added to CachedRoadSpawn before a piece behind the player is retired.
    /// </summary>
    public int _limitDestroy = 1;
    /// <summary>
    /// Every built road piece, active or parked, in spawn order. Reuse is matched by prefab name.
    /// </summary>
    private List<VarriableOfList> _listPool;

    /// <summary>
    /// Most recently placed piece. The next piece starts at its end position with its end marker's
    /// rotation, so this must be non-null before SpawnNextRoad runs.
    /// </summary>
    private RoadModel _lastRoadSpawn;
    /// <summary>
    /// Tail width of the last piece, used to choose a matching coin road.
    /// </summary>
    private RoadModel.WidthRoad _lastWidthRoadTail;
    private int _currentIndexRoadTake;
    /// <summary>
    /// Set once the event end road is placed. Until Respawn or SetRevive clears it, no further
    /// roads spawn.
    /// </summary>
    private bool _hadSpawnEndSpecial;
    /// <summary>
    /// Stored so pieces built later get the same collider setting as SetObstacleCheckCollier
    /// applied to the existing ones.
    /// </summary>
    private bool _isCheckCollider = true;
    private Tile.TileInterface _tileInterface;
    private bool IsSpawnTutorial;
    /// <summary>
    /// Number of pieces ChangeMode removed. AddSegment spawns the same number back when spamNow is
    /// true.
    /// </summary>
    private int numRemove;
    /// <summary>
    /// Baseline value of CachedRoadSpawn. AddFirstSegment restores it, and head start and revive
    /// add to it.
    /// </summary>
    private int oldCached;

    #region GET

    /// <summary>
    /// Fetched from DiffSegManager on first read and cached. The getters below follow the same lazy
    /// pattern for each world's first, run and coin params.
    /// </summary>
    public DiffSegParams SegTutorial
    {
        get
        {
            if (_segTutorial == null)
            {
                _segTutorial = DiffSegManager._this.getParams(_segTutorialPath);
            }

            return _segTutorial;
        }
    }

    public DiffSegParams SegSpecialEvent
    {
        get
        {
            if (_segSpecialEvent == null)
            {
                _segSpecialEvent = DiffSegManager._this.getParams(_segSpecialEventPath);
            }

            return _segSpecialEvent;
        }
    }

    public DiffSegParams SegMarsFirst
    {
        get
        {
            if (_segMarsFirst == null)
            {
                _segMarsFirst = DiffSegManager._this.getParams(_segMarsFirstPath);
            }

            return _segMarsFirst;
        }
    }

    /// <summary>
    /// Coin params come through getCoinParams rather than getParams.
    /// </summary>
    public SegCoinParams SegMarsCoin
    {
        get
        {
            if (_segMarsCoin == null)
            {
                _segMarsCoin = DiffSegManager._this.getCoinParams(_segMarsCoinPath);
            }

            return _segMarsCoin;
        }
    }

    public DiffSegParams SegMarsRun
    {
        get
        {
            if (_segMarsRun == null)
            {
                _segMarsRun = DiffSegManager._this.getParams(_segMarsRunPath);
            }

            return _segMarsRun;
        }
    }

    public DiffSegParams SegIceFirst
    {
        get
        {
            if (_segIceFirst == null)
            {
                _segIceFirst = DiffSegManager._this.getParams(_segIceFirstPath);
            }

            return _segIceFirst;
        }
    }

    public SegCoinParams SegIceCoin
    {
        get
        {
            if (_segIceCoin == null)
            {
                _segIceCoin = DiffSegManager._this.getCoinParams(_segIceCoinPath);
            }

            return _segIceCoin;
        }
    }

    public DiffSegParams SegIceRun
    {
        get
        {
            if (_segIceRun == null)
            {
                _segIceRun = DiffSegManager._this.getParams(_segIceRunPath);
            }

            return _segIceRun;
        }
    }

    #endregion

    /// <summary>
    /// The saved quality value modulo 3 picks the tier. Values 2 and 5 count as high, while 0, 1, 3
    /// and 4 do not.
    /// </summary>
    public bool IsHighQuality()
    {
        return SaveGame._this.dataSaveDetail.currentQualitySetting % 3 == 2;
    }

    /// <summary>
    /// High quality keeps 3 pieces ahead with a retire margin of 2; other tiers keep 1 ahead with a
    /// margin of 1. Setting oldCached too makes later restores and temporary raises start from the
    /// new baseline.
    /// </summary>
    public void ChangeQuality()
    {
        if (IsHighQuality())
        {
            oldCached = CachedRoadSpawn = 3;
            _limitDestroy = 2;
        }
        else
        {
            oldCached = CachedRoadSpawn = 1;
            _limitDestroy = 1;
        }
    }
    /// <summary>
    /// The first instance becomes the singleton and survives scene loads. Any later copy destroys
    /// itself.
    /// </summary>
    private void Awake()
    {
        if (_this == null)
        {
            _this = this;
            _tileInterface = transform.GetComponent<Tile.TileInterface>();
            _listPool = new List<VarriableOfList>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
        // Captures the inspector value of CachedRoadSpawn as the baseline.
        oldCached = CachedRoadSpawn;
    }

    public void LoadSegmentWorldConfig(TextureManager.WorldMap world, bool isSwapNow)
    {
        // Both are cleared first. For Jungle_Map they stay null and _segCoin keeps its previous
        // value.
        _segFirst = null;
        _segRun = null;
        switch (world)
        {
            case TextureManager.WorldMap.Mars_Map:
                TextureManager.Instance.LoadTexture(TextureManager.WorldMap.Mars_Map);
                _segFirst = SegMarsFirst;
                _segRun = SegMarsRun;
                _segCoin = SegMarsCoin;
                break;

            case TextureManager.WorldMap.Ice_Map:
                // Ice play is forced to Hard difficulty. A saved unlock of Tutorial is also raised
                // to Hard.
                if (SaveGame._this.dataSaveDetail._typeCurrentUnlock == SaveGame.TypeDifficult.Tutorial)
                {
                    SaveGame._this.dataSaveDetail._typeCurrentUnlock = SaveGame.TypeDifficult.Hard;
                }
                SaveGame._this.dataSaveDetail._typeCurrentPlay = SaveGame.TypeDifficult.Hard;
                TextureManager.Instance.LoadTexture(TextureManager.WorldMap.Ice_Map);
                _segFirst = SegIceFirst;
                _segRun = SegIceRun;
                _segCoin = SegIceCoin;
                break;

            case TextureManager.WorldMap.Jungle_Map:
                break;

            default:
                // Any other world value throws.
                throw new ArgumentOutOfRangeException(nameof(world), world, null);
        }

        // When true, the road is rebuilt at once with the newly selected segments.
        if (isSwapNow)
        {
            Respawn(false);
        }
    }

    public void Init()
    {
        if (_tileInterface != null)
        {
            _tileInterface.Init();
        }

        _hadSpawnEndSpecial = false;
        _isSpecialEvent = false;
        // Only the high tier changes the cache here. Other tiers keep whatever CachedRoadSpawn
        // already holds.
        if (IsHighQuality())
        {
            oldCached = CachedRoadSpawn = 3;
            _limitDestroy = 2;
        }
        // Destroy is deferred to the end of the frame, so childCount stays stable while this loop
        // runs.
        for (var child = 0; child < transform.childCount; child++)
        {
            Destroy(transform.GetChild(child).gameObject);
        }
        Respawn(false);
    }

    public void AddFirstSegment(bool spamNow, bool isEventMode)
    {
        if (_listSegment.Count > 0)
        {
            _listSegment.Clear();
        }
        // The first segment of _segFirst needs at least three road takes here: index 0 for width
        // 1.0, index 1 for 1.5 and index 2 for 2.0.
        _roadFirstX10 = _segFirst._listSeg[0]._listRoadTake[0];
        _roadFirstX15 = _segFirst._listSeg[0]._listRoadTake[1];
        _roadFirstX20 = _segFirst._listSeg[0]._listRoadTake[2];
        if (isEventMode)
        {
            AddSegment(SaveGame.TypeDifficult.SpecialEvent, spamNow);
        }
        else
        {
            AddSegment(SaveGame._this.dataSaveDetail._typeCurrentPlay, spamNow);
        }
        // Undoes any temporary raise from a head start or revive.
        CachedRoadSpawn = oldCached;
    }

    /// <summary>
    /// Respawn rebuilds the whole road, then every piece after the first a is removed. The segment
    /// list is then rebuilt with spamNow true, which spawns numRemove fresh pieces after the kept
    /// ones. For example, with 6 pieces and a = 2, four are removed and four new ones follow the
    /// second piece.
    /// </summary>
    public void ChangeMode()
    {
        Respawn(false);
        numRemove = 0;
        int a = 2;
        if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
        {
            a = 3;
        }

        // Runs backwards so RemoveAt does not shift entries that are still to be visited.
        for (int i = _listPool.Count - 1; i >= a; i--)
        {
            CoinPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1, true);
            TrophyManager._this.Destroy(_listPool[i]._roadModel._indexSpawn_1);
            HighJumpHintPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1);
            _listPool[i]._isActive = false;
            var outPos = Vector3.zero;
            outPos.z = -1000;
            _listPool[i]._roadModel.transform.position = outPos;
            _listPool[i]._roadModel.ResetToDefault();
            Destroy(_listPool[i]._roadModel.gameObject);
            _listPool.RemoveAt(i);
            numRemove++;
        }

        AddFirstSegment(true, false);
    }

    /// <summary>
    /// Sums RoadTake over all segments and adds 2. For example, segments of 10, 12 and 14 give 38,
    /// and _distanceRoadSpawmStar becomes 38 / 4 = 9 by integer division.
    /// </summary>
    public int GetMaxRoadDesign()
    {
        int RoadTake = 2;
        for (int i = 0; i < _listSegment.Count; i++)
        {
            RoadTake += _listSegment[i].RoadTake;
        }
        _distanceRoadSpawmStar = RoadTake / 4;
        return RoadTake;
    }

    public int _maxRoadEvent = 0;
    public int _roadSpawmStar = 0;
    public int _distanceRoadSpawmStar = 0;

    /// <summary>
    /// Loads the jungle textures but takes the first roads from the Mars first segment.
    /// Respawn(true) then fills _listSegment from the special event params. Unused assets are
    /// unloaded afterwards.
    /// </summary>
    public void StartEventMode(int mode)
    {
        _isSpecialEvent = true;
        TextureManager.Instance.LoadTexture(TextureManager.WorldMap.Jungle_Map);
        _segFirst = SegMarsFirst;
        Respawn(true);
        GC.Collect();
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Appends segments from the chosen start index to the end of the source list and stamps each
    /// with its position in that list as _indexArea. Normal starts at _startNormal, while Hard and
    /// Insane both start at _startHard. SpecialEvent starts at 0 from the event params. Any other
    /// mode adds nothing.
    /// </summary>
    public void AddSegment(SaveGame.TypeDifficult mode, bool spamNow)
    {
        int max = 0;
        int start = 0;
        switch (mode)
        {
            case SaveGame.TypeDifficult.Normal:
                max = _segRun._listSeg.Count;
                start = _segRun._startNormal;
                for (var i = start; i < max; i++)
                {
                    // The index is written onto the shared SegConfig object itself, not onto a
                    // copy.
                    _segRun._listSeg[i]._indexArea = i;
                    _listSegment.Add(_segRun._listSeg[i]);
                }
                break;

            case SaveGame.TypeDifficult.Hard:
                max = _segRun._listSeg.Count;
                start = _segRun._startHard;
                for (var i = start; i < max; i++)
                {
                    _segRun._listSeg[i]._indexArea = i;
                    _listSegment.Add(_segRun._listSeg[i]);
                }
                break;

            case SaveGame.TypeDifficult.Insane:
                max = _segRun._listSeg.Count;
                start = _segRun._startHard;
                for (var i = start; i < max; i++)
                {
                    _segRun._listSeg[i]._indexArea = i;
                    _listSegment.Add(_segRun._listSeg[i]);
                }
                break;

            case SaveGame.TypeDifficult.SpecialEvent:
                max = SegSpecialEvent._listSeg.Count;
                for (var i = start; i < max; i++)
                {
                    SegSpecialEvent._listSeg[i]._indexArea = i;
                    _listSegment.Add(SegSpecialEvent._listSeg[i]);
                }
                break;
        }

        if (spamNow)
        {
            // Index 1 and spawn count 2 match the state after the begin road and first road. These
            // are the pieces ChangeMode keeps when auto head start is off.
            _currentIndexSegment = 1;
            _currentIndexSpawn_1 = 2;
            InitNewSegment();
            // Relies on _listPool holding at least one piece to chain from.
            _lastRoadSpawn = _listPool[_listPool.Count - 1]._roadModel;
            for (int i = 0; i < numRemove; i++)
            {
                SpawnNextRoad(true);
            }
        }
    }

    /// <summary>
    /// In event mode, when saved progress covers the current segment, that segment is initialised
    /// with the stored road list. Otherwise it gets an empty ListRoad.
    /// </summary>
    public void InitNewSegment()
    {
        SaveGame.SegmentEventPass.ListRoad listRoad = new SaveGame.SegmentEventPass.ListRoad();
        if (_isSpecialEvent == true && SaveGame._this.dataSaveDetail._segementEventPass.HasData() && _currentIndexSegment < SaveGame._this.dataSaveDetail._segementEventPass._listSegment.Count)
        {
            listRoad = SaveGame._this.dataSaveDetail._segementEventPass._listSegment[_currentIndexSegment];
        }
        GetCurrentSegmentConfig().Init(listRoad);
    }
    /// <summary>
    /// Full reset. It rebuilds the segment list, clears the coin, trophy and hint pools, zeroes
    /// every counter and destroys all pieces. It then lays the begin road, the optional head-start
    /// roads and enough pieces to fill the cache.
    /// </summary>
    public void Respawn(bool isEventMode = false)
    {
        AddFirstSegment(false, isEventMode);
        if (MainCharacter._this._listSegmentCoin != null)
        {
            MainCharacter._this._listSegmentCoin.Clear();
        }
        MainCharacter._this._listSegmentCoin = new List<MainCharacter.ListSegmentCoin>();
        CurrentHintHighJumpPass = 0;
        // While the tutorial is incomplete, GetCurrentSegmentConfig returns the tutorial segment
        // instead of _listSegment entries.
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            IsSpawnTutorial = false;
        }
        else
        {
            IsSpawnTutorial = true;
        }
        CoinPool._this.ResetPool();
        TrophyManager._this.ReSpawn(false);
        HighJumpHintPool._this.ResetPool();
        // The first star point sits one quarter of the way into the road total. For example, a
        // total of 38 gives a distance of 9 and a first star at 9.
        _roadSpawmStar = 0;
        _maxRoadEvent = GetMaxRoadDesign();
        _distanceRoadSpawmStar = _maxRoadEvent / 4;
        _roadSpawmStar += _distanceRoadSpawmStar;
        _currentIndexSpawn_1 = 0;
        _currentIndexSpawn_Head = 0;
        _currentIndexSegment = 0;
        _currentIndexRoadTake = 0;
        _lastRoadSpawn = null;
        _hadSpawnEndSpecial = false;
        // clear all road int scene
        Vector3 outPos = new Vector3(0, 0, -1000);
        for (int i = 0, listPoolCount = _listPool.Count; i < listPoolCount; i++)
        {
            _listPool[i]._isActive = false;
            _listPool[i]._roadModel.transform.position = outPos;
            Destroy(_listPool[i]._roadModel.gameObject);
        }

        _listPool.Clear();
        // Init first road
        InitNewSegment();
        // The begin road is placed at the origin with no rotation and no random flip.
        CheckAndSpawnRoad(true, TextureManager.Instance.RoadBegin(TextureManager.Instance._useMap), Vector3.zero, Vector3.zero,
            false);
        int temp = 0;

        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
        {
            if (SaveGame._this.dataSaveDetail._autoHeadStart == 1)
            {
                if (_isSpecialEvent)
                {
                    CheckAndSpawnRoad(true, _roadHeadStartJungle, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }
                else if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Mars_Map)
                {
                    CheckAndSpawnRoad(true, _roadHeadStartMar, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }
                else if (SaveGame._this.GetCurrentWorldPlay() == TextureManager.WorldMap.Ice_Map)
                {
                    CheckAndSpawnRoad(true, _roadHeadStartIce, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }

                // The level of power-up 3 selects a row of the head-start sheet, and its road_pass
                // gives how many roads to skip ahead.
                int level = SaveGame._this.dataSaveDetail._listPowerUp[3]._level;
                var roadPassCount =
                    GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail[level].road_pass;

                // Advances road_pass + 1 roads through the segments and returns the last one,
                // which becomes the road the head start lands on.
                var headStartRoadTest = GetRoadPass(roadPassCount);

                // A first road matching the landing road's head width is placed before it, so
                // widths line up at the join.
                if (headStartRoadTest._roadWidthHead == RoadModel.WidthRoad.X_00 || headStartRoadTest._roadWidthHead == RoadModel.WidthRoad.X_10)
                {
                    CheckAndSpawnRoad(true, _roadFirstX10, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }
                else if (headStartRoadTest._roadWidthHead == RoadModel.WidthRoad.X_15)
                {
                    CheckAndSpawnRoad(true, _roadFirstX15, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }
                else if (headStartRoadTest._roadWidthHead == RoadModel.WidthRoad.X_20)
                {
                    CheckAndSpawnRoad(true, _roadFirstX20, _lastRoadSpawn.GetEndPosition(),
                        _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                }

                CheckAndSpawnRoad(true, headStartRoadTest, _lastRoadSpawn.GetEndPosition(),
                    _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
                // The landing road counts as one of the cached pieces, so one fewer follow-up
                // spawn is needed.
                temp = 1;
            }
            else
            {
                CheckAndSpawnRoad(true, _roadFirstX20, _lastRoadSpawn.GetEndPosition(),
                    _lastRoadSpawn._endMarkerDesignTF.eulerAngles, true);
            }
        }

        if (IsSpawnTutorial == true)
        {
            // Moves the index past segment 0. Roads still come from the tutorial segment while
            // IsSpawnTutorial is true.
            _currentIndexSegment++;
        }

        if (IsSpawnTutorial == false)
        {
            // Fills the cache. For example, CachedRoadSpawn 3 and temp 0 give 2 more pieces, while
            // temp 1 gives 1. During the tutorial, 4 more are always spawned.
            for (int i = 1; i < CachedRoadSpawn - temp; i++)
            {
                SpawnNextRoad(true);
            }
        }
        else
        {
            for (int i = 1; i < 5; i++)
            {
                SpawnNextRoad(true);
            }
        }
    }

    /// <summary>
    /// Pulls numpas + 1 roads and returns the last. For example, numpas 2 makes three pulls and
    /// returns the third. When a segment is exhausted it moves to the next one, clamped to the
    /// last. Each pull increments _currentIndexSpawn_Head, so the skipped roads still count toward
    /// the head index.
    /// </summary>
    private RoadModel GetRoadPass(int numpas)
    {
        RoadModel result = null;
        for (int i = 0; i <= numpas; i++)
        {
            result = GetCurrentSegmentConfig().GetNextSpawnRoad();
            if (result == null)
            {
                _currentIndexSegment += 1;
                if (_currentIndexSegment >= _listSegment.Count)
                {
                    _currentIndexSegment = _listSegment.Count - 1;
                }

                InitNewSegment();
                result = GetCurrentSegmentConfig().GetNextSpawnRoad();
            }
            _currentIndexSpawn_Head++;
        }
        return result;
    }

    /// <summary>
    /// Performs the same one-step advance as SpawnNextRoad without placing anything. lvl receives
    /// the segment index the road came from.
    /// </summary>
    public RoadModel GetNextRoadInit(bool firstInit, ref int lvl)
    {
        var result = GetCurrentSegmentConfig().GetNextSpawnRoad();
        if (result == null)
        {
            _currentIndexSegment += 1;
            if (_currentIndexSegment >= _listSegment.Count)
            {
                _currentIndexSegment = _listSegment.Count - 1;
            }

            InitNewSegment();
            result = GetCurrentSegmentConfig().GetNextSpawnRoad();
        }

        lvl = _currentIndexSegment;
        return result;
    }

    private void SpawnNextRoad(bool firstInit)
    {
        // Nothing is added after the event end road.
        if (_hadSpawnEndSpecial) return;
        RoadModel nextRoad = null;
        if (_isSpecialEvent)
        {
            nextRoad = GetCurrentSegmentConfig().GetNextSpawnRoad();
        }
        else if (_currentIndexSpawn_1 > 3 && _currentIndexSpawn_1 % 2 == 1 && SaveGame._this.dataSaveDetail._typeCurrentPlay != SaveGame.TypeDifficult.Tutorial)
        {
            // Reached only outside events, in non-Tutorial play, when _currentIndexSpawn_1 is odd
            // and above 3 (5, 7, 9, ...). The coin road's head is matched to the previous tail:
            // index 0 for widths X_00 and X_10, 1 for X_15 and 2 for X_20. Any other width leaves
            // nextRoad null.
            if (_lastWidthRoadTail == RoadModel.WidthRoad.X_20)
            {
                nextRoad = _segCoin._listRoadCoin[2].GetRoadCoin();
            }
            else if (_lastWidthRoadTail == RoadModel.WidthRoad.X_15)
            {
                nextRoad = _segCoin._listRoadCoin[1].GetRoadCoin();
            }
            else if (_lastWidthRoadTail == RoadModel.WidthRoad.X_00 || _lastWidthRoadTail == RoadModel.WidthRoad.X_10)
            {
                nextRoad = _segCoin._listRoadCoin[0].GetRoadCoin();
            }
        }
        else
        {
            nextRoad = GetCurrentSegmentConfig().GetNextSpawnRoad();
        }
        // A null road means the current segment is exhausted or no coin road matched. Past the end
        // of the list, the index stays on the last segment, which is re-initialised and supplies
        // roads again.
        if (nextRoad == null)
        {
            if (_isSpecialEvent && _currentIndexSegment == _listSegment.Count - 1)
            {
                _hadSpawnEndSpecial = true;
                nextRoad = _roadEndSpecial;
            }
            else
            {
                _currentIndexSegment += 1;
                if (_currentIndexSegment >= _listSegment.Count)
                {
                    _currentIndexSegment = _listSegment.Count - 1;
                }
                InitNewSegment();
                nextRoad = GetCurrentSegmentConfig().GetNextSpawnRoad();
            }
        }
        Vector3 newPosition = _lastRoadSpawn.GetEndPosition();
        bool randomScaleX = true;
        // Random mirroring is turned off until the tutorial is complete.
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete) randomScaleX = false;
        CheckAndSpawnRoad(firstInit, nextRoad, newPosition,
            _lastRoadSpawn._endMarkerDesignTF.eulerAngles,
            randomScaleX);
    }

    /// <summary>
    /// Deferred build used by CheckAndSpawnRoad when no parked piece fits during play. After one
    /// frame it instantiates the prefab under this object, adds it to the pool as active and places
    /// it. The shared counters and _lastRoadSpawn advance only then. Any exception is logged and
    /// rethrown, which ends the coroutine.
    /// </summary>
    public IEnumerator LoadAsyncRoad(RoadModel roadToSpawn, Vector3 position, Vector3 eul, bool IsRandomScaleX)
    {
        yield return null;
        try
        {
            RoadModel a = Instantiate(roadToSpawn, transform);
            a.transform.SetParent(transform);
            var v = new VarriableOfList
            {
                Type = roadToSpawn.gameObject.name,
                _roadModel = a.GetComponent<RoadModel>()
            };
            v._roadModel.FirstInit(_isCheckCollider);
            _listPool.Add(v);
            _listPool[_listPool.Count - 1]._num = 0;
            _listPool[_listPool.Count - 1]._isActive = true;
            v._roadModel.transform.position = position;
            // Uses one less than the segment config's current road-take index.
            _currentIndexRoadTake = GetCurrentSegmentConfig().GetCurrentIndexRoadTake() - 1;
            // After a bend, the mirroring follows the sign of the previous piece's scaleX instead
            // of the requested value.
            if (_lastRoadSpawn != null && _lastRoadSpawn._isBend)
            {
                IsRandomScaleX = _lastRoadSpawn._scaleX > 0;
            }

            v._roadModel.Init(IsRandomScaleX, IsCurvePath(), _currentIndexSegment, _currentIndexSpawn_1,
                _currentIndexSpawn_Head, _currentIndexRoadTake, eul, true);
            _currentIndexSpawn_1++;
            _currentIndexSpawn_Head++;
            _lastRoadSpawn = v._roadModel;
            _lastWidthRoadTail = v._roadModel._roadWidthTail;
            CompleteLoadRoad = true;
        }
        catch (Exception e)
        {
            Debug.Log("@@@ LoadAsyncRoad:" + roadToSpawn.name + ",error: " + e);
            throw;
        }
    }

    /// <summary>
    /// Reuses the first parked piece with the same prefab name. If none is parked, it builds one
    /// immediately on first init, or otherwise hands off to LoadAsyncRoad a frame later. Only the
    /// immediate paths place the piece and advance the counters in this call.
    /// </summary>
    private void CheckAndSpawnRoad(bool FirstInit, RoadModel roadToSpawn, Vector3 position, Vector3 eul,
        bool IsRandomScaleX)
    {
        if (FirstInit)
        {
            CompleteLoadRoad = true;
        }
        else if (!CompleteLoadRoad)
        {
            return;
        }

        VarriableOfList _fitRoadModel = null;
        for (int i = 0, p_listPoolCount = _listPool.Count; i < p_listPoolCount; i++)
        {
            // Type holds the prefab's name, not the clone's, so later requests for the same prefab
            // match it.
            if (!_listPool[i]._isActive && _listPool[i].Type.Equals(roadToSpawn.gameObject.name))
            {
                _fitRoadModel = _listPool[i];
                _listPool[i]._isActive = true;
                break;
            }
        }

        if (_fitRoadModel == null)
        {
            if (FirstInit)
            {
                // Instantiated without a parent; it is reparented to this object further down.
                RoadModel a = Instantiate(roadToSpawn);
                _fitRoadModel = new VarriableOfList {_roadModel = a.GetComponent<RoadModel>(), Type = roadToSpawn.gameObject.name };
                _fitRoadModel._roadModel.FirstInit(_isCheckCollider);
                _listPool.Add(_fitRoadModel);
                _listPool[_listPool.Count - 1]._num = 0;
                _listPool[_listPool.Count - 1]._isActive = true;
            }
            else
            {
                StartCoroutine(LoadAsyncRoad(roadToSpawn, position, eul, IsRandomScaleX));
            }
        }
        else 
        {
            // A reused piece is always placed now, whatever mode the caller asked for.
            FirstInit = true; 
        }

        // On the deferred path nothing more happens here. LoadAsyncRoad does the placement and
        // counter updates.
        if (FirstInit)
        {
            if(_lastRoadSpawn != null && _lastRoadSpawn._isBend)
            {
                if (_lastRoadSpawn._scaleX > 0)
                {
                    IsRandomScaleX = true;
                }
                else
                {
                    IsRandomScaleX = false;
                }
            }
            _fitRoadModel._roadModel.transform.parent = transform;
            _fitRoadModel._roadModel.transform.position = position;
            _currentIndexRoadTake = GetCurrentSegmentConfig().GetCurrentIndexRoadTake() - 1;

            _fitRoadModel._roadModel.Init(IsRandomScaleX, IsCurvePath(), _currentIndexSegment, _currentIndexSpawn_1,
                _currentIndexSpawn_Head, _currentIndexRoadTake, eul, true);
            // Both counters move forward once per placed piece, and the next placement chains from
            // this piece.
            _currentIndexSpawn_1++;
            _currentIndexSpawn_Head++;
            _lastRoadSpawn = _fitRoadModel._roadModel;
            _lastWidthRoadTail = _fitRoadModel._roadModel._roadWidthTail;
        }
    }

    public SegConfig GetSegment(int index)
    {
        // An index outside the list throws ArgumentOutOfRangeException.
        return _listSegment[index];
    }

    /// <summary>
    /// In tutorial mode the first tutorial segment is returned regardless of _currentIndexSegment.
    /// </summary>
    public SegConfig GetCurrentSegmentConfig()
    {
        if (IsSpawnTutorial)
        {
            return SegTutorial._listSeg[0];
        }
        else
        {
            return _listSegment[_currentIndexSegment];
        }
    }

    /// <summary>
    /// True only when the last piece turns (its end marker's y rotation differs from its own) and
    /// it is mirrored with x scale exactly -1. With no last piece it returns false.
    /// </summary>
    private bool IsCurvePath()
    {
        if (_lastRoadSpawn == null) return false;
        if (_lastRoadSpawn.transform.eulerAngles.y != _lastRoadSpawn._endMarkerDesignTF.eulerAngles.y)
        {
            if (_lastRoadSpawn.transform.localScale.x == -1)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Passes the call on to every pooled piece, parked ones included.
    /// </summary>
    public void ConfigSoundForDecord()
    {
        for (int i = 0; i < _listPool.Count; i++)
        {
            _listPool[i]._roadModel.ConfigSoundForDecord();
        }
    }

    /// <summary>
    /// Per call outside the tutorial, one road is appended and then pieces far behind are retired.
    /// While a head start runs on a non-high tier, the cache is raised to oldCached + 3 and the
    /// counter is reset to 2 on every call, so recycling is skipped for the whole head start and
    /// for one call after it.
    /// </summary>
    public void SpawnNewRoad(int currentSegmentLevel)
    {
        if (!TutorialControl._this.IsInTutorialState())
        {
            SpawnNextRoad(false);
            if (MainCharacter._this.stateHeadStart == 1 && !IsHighQuality())
            {
                CachedRoadSpawn = oldCached + 3;
                countResetLimit = 2;
            }
            if (countResetLimit > 0)
            {
                countResetLimit--;
                return;
            }

            for (int i = 0; i < _listPool.Count; i++)
            {
                _listPool[i]._num++;
                // A piece is retired once it is more than CachedRoadSpawn + _limitDestroy spawns
                // behind. For example, with 1 and 1, the piece with index 4 goes once
                // _currentIndexSpawn_1 reaches 7 (7 - 4 = 3 > 2).
                if (_currentIndexSpawn_1 - _listPool[i]._roadModel._indexSpawn_1 > CachedRoadSpawn + _limitDestroy
                    && _listPool[i]._isActive)
                {
                    // Coins, trophies and hints belonging to the retired piece are cleared by its
                    // spawn index.
                    CoinPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1, false);
                    TrophyManager._this.Destroy(_listPool[i]._roadModel._indexSpawn_1);
                    HighJumpHintPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1);
                    _listPool[i]._isActive = false;
                    var outPos = Vector3.zero;
                    outPos.z = -1000;
                    _listPool[i]._roadModel.transform.position = outPos;
                    _listPool[i]._roadModel.ResetToDefault();
                }
            }
            // Parked pieces are destroyed only once the pool has reached the cache size plus
            // margin. Below that they are kept for reuse.
            if (_listPool.Count >= CachedRoadSpawn + _limitDestroy)
            {
                for (int i = _listPool.Count - 1; i >= 0; i--)
                {
                    if (!_listPool[i]._isActive)
                    {
                        Destroy(_listPool[i]._roadModel.gameObject);
                        _listPool.RemoveAt(i);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Clears pool content for each piece, then destroys and removes every piece. Iterating
    /// backwards keeps RemoveAt safe.
    /// </summary>
    public void ClearAllSegments()
    {
        for (int i = _listPool.Count - 1; i >= 0; i--)
        {
            CoinPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1, true);
            TrophyManager._this.Destroy(_listPool[i]._roadModel._indexSpawn_1);
            HighJumpHintPool._this.DespawnByIndex(_listPool[i]._roadModel._indexSpawn_1);
            _listPool[i]._isActive = false;
            var outPos = Vector3.zero;
            outPos.z = -1000;
            _listPool[i]._roadModel.transform.position = outPos;
            _listPool[i]._roadModel.ResetToDefault();
            Destroy(_listPool[i]._roadModel.gameObject);
            _listPool.RemoveAt(i);
        }

        _listPool.Clear();
    }

    /// <summary>
    /// Rebuilds around the character's current road. The counters are set one below that road's
    /// indices, so the revive piece takes them and the following road gets the road's own values.
    /// The cache is raised by 2, and recycling is skipped for 2 more calls.
    /// </summary>
    public void SetRevive()
    {
        CachedRoadSpawn = oldCached + 2;
        countResetLimit += 2;
        ClearAllSegments();
        _hadSpawnEndSpecial = false;
        _currentIndexSegment = MainCharacter._this.CurrentRoad._levelSegment;
        _currentIndexRoadTake = MainCharacter._this.CurrentRoad._currentIndexRoadTake;
        _currentIndexSpawn_1 = MainCharacter._this.CurrentRoad._indexSpawn_1 - 1;
        _currentIndexSpawn_Head = MainCharacter._this.CurrentRoad._indexSpawn_Head - 1;
        GetCurrentSegmentConfig().SetCurrentIndexRoadTake(_currentIndexRoadTake);
        // GetNextRoadInit may advance the segment. The index is restored so the revive piece stays
        // tagged with the character's segment, and lvl is applied before the following road is
        // placed.
        int temp = _currentIndexSegment;
        int lvl = _currentIndexSegment;
        RoadModel headStartRoad = GetNextRoadInit(true, ref lvl);
        _currentIndexSegment = temp;
        // Picks the revive piece whose width matches the head of the road that follows it.
        if (headStartRoad._roadWidthHead == RoadModel.WidthRoad.X_20)
        {
            CheckAndSpawnRoad(true, _roadRevive_X2,
                Vector3.zero,
                Vector3.zero, false);
        }
        else if (headStartRoad._roadWidthHead == RoadModel.WidthRoad.X_00 || headStartRoad._roadWidthHead == RoadModel.WidthRoad.X_10)
        {
            CheckAndSpawnRoad(true, _roadRevive, Vector3.zero,
                Vector3.zero, false);
        }
        else if (headStartRoad._roadWidthHead == RoadModel.WidthRoad.X_15)
        {
            CheckAndSpawnRoad(true, _roadRevive_X1_5,
                Vector3.zero,
                Vector3.zero, false);
        }
        // Moves this object two units back along its forward axis, carrying every parented piece
        // with it.
        transform.position -= transform.forward * 2;
        _currentIndexSegment = lvl;
        Vector3 newPosition = _lastRoadSpawn.GetEndPosition();
        CheckAndSpawnRoad(true, headStartRoad, newPosition,
            _lastRoadSpawn._endMarkerDesignTF.eulerAngles,
            true);

        // The revive piece and the following road count as the first two cached pieces. For
        // example, a baseline of 1 raised to 3 gives one more spawn here.
        for (int i = 2; i < CachedRoadSpawn; i++)
        {
            SpawnNextRoad(true);
        }

        MainCharacter._this.SetRevive();
        CameraControl._this.SetRevive();
        HudController.Instance._btPause.gameObject.SetActive(true);
        Resources.UnloadUnusedAssets();
        GC.Collect();
    }


    /// <summary>
    /// Stored for pieces built later and applied now to every pooled piece.
    /// </summary>
    public void SetObstacleCheckCollier(bool isCheck)
    {
        _isCheckCollider = isCheck;
        for (int i = 0; i < _listPool.Count; i++)
        {
            _listPool[i]._roadModel.SetObstacleCheckCollier(isCheck);
        }
    }

    /// <summary>
    /// Pool entry for one built road piece. An active piece is on the road; a parked piece has been
    /// moved to z = -1000 and waits for reuse by prefab name.
    /// </summary>
    private class VarriableOfList
    {
        public RoadModel _roadModel;
        public int _num;
        public bool _isActive;
        public string Type = "null";
    }
}
