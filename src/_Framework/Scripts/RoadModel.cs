/*
 * A pooled road segment that repopulates itself each time it is placed. FirstInit must run once
 * beforehand to record the base scale and create the destroy list. Init then calls ResetToDefault
 * to hand pooled obstacles and decorations back to RoadPoolManager, sets rotation and optional X
 * mirroring, and prepares curve paths. Outside special events it adds coin groups, trophies and
 * coin magnets, and it always adds jump hints; _indexSpawn_1 is passed to all of them. Tile paths,
 * obstacle models and particle decorations are spawned by coroutines, either one frame later or
 * staggered by index.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class RoadModel : MonoBehaviour
{
    public enum WidthRoad { X_10, X_15, X_20, X_00 }

    public EndMarker[] _endMarker;
    public EndMarker _endMarkerDesign;
    public Transform _endMarkerDesignTF;
    public HighJumpHint[] _listHighJumpHint;

    [Header("Hint So-Mo")]
    public bool _hintSlowMo = false;

    /// <summary>
    /// _scaleX is -1 when Init mirrored the segment and 1 otherwise.
    /// </summary>
    public int _scaleX = 1;
    public float _widthRoad = 1f;
   [Header("Gruop Coin")]
    public bool _randomCoin = true;
    public GroupCoinObstacle[] _listGroupCoinObstacle;
    [Header("Replace Start by Chest")]
    public bool _randomStar = true;
    public GameObject[] ListTrophyPosition;
    [Header("Coin Magnet")]
    public bool _randomCoinMagnet = true;
    public GameObject[] _listCoinMagnet;

    public WidthRoad _roadWidthHead = WidthRoad.X_00;
    public WidthRoad _roadWidthTail = WidthRoad.X_00;

    [Header("Segment Manager")]
    public int _levelSegment = 0;
    public int _indexSpawn_1 = 0;
    public int _indexSpawn_Head = 0;
    public int _currentIndexRoadTake = 0;
    public int _indexInSegment = 0;

    public bool _isBend; //edit bend road script.

    Vector3 _baseLocalScale;
    bool _isCheckCollider;
    /// <summary>
    /// listCurvePath and listPathModels are gathered once and kept, while listGenModel and
    /// listGenDecord are cleared by ResetToDefault and gathered again by the next Init.
    /// </summary>
    PathModelCurve[] listCurvePath;
    PathModel[] listPathModels;
    ObstacleGenModel[] listGenModel;
    ObstacleGenModelParticalSystem[] listGenDecord;
    List<GameObject> _listNeedDestroy;


    public int _indexArea = 0;

    public void FirstInit(bool isCheckCollider)
    {
        _baseLocalScale = transform.localScale;
        _listNeedDestroy = new List<GameObject>();
        _isCheckCollider = isCheckCollider;
    }

    /// <summary>
    /// Anything in _listNeedDestroy is destroyed and the list emptied; the loop is skipped when
    /// FirstInit has not run.
    /// </summary>
    public void ResetToDefault()
    {
        if (_listNeedDestroy != null)
        {
            for (int i = 0; i < _listNeedDestroy.Count; i++)
            {
                Destroy(_listNeedDestroy[i].gameObject);
            }
            _listNeedDestroy.Clear();
        }

        // Converts a design end marker into its transform once and then drops the component
        // reference; GetEndPosition reads only _endMarkerDesignTF.
        if (_endMarkerDesignTF == null && _endMarkerDesign != null)
        {
            _endMarkerDesignTF = _endMarkerDesign.transform;
            _endMarkerDesign = null;
        }

        // Returns each spawned instance to the pool and drops the array, so the next Init queries
        // the children again.
        if (listGenModel != null && listGenModel.Length > 0)
        {
            foreach (var item in listGenModel)
            {
                RoadPoolManager.instance.returnObjectToPool(item.objectGen);
            }
            listGenModel = null;
        }

        if (listGenDecord != null && listGenDecord.Length > 0)
        {
            foreach (var item in listGenDecord)
            {
                RoadPoolManager.instance.returnObjectToPool(item.objectGen);
            }
            listGenDecord = null;
        }
    }

    /// <summary>
    /// When true, the spawn coroutines wait a single frame; when false, they are staggered by index
    /// (see SpawnPath).
    /// </summary>
    bool _loadNow = true;
    public void Init(bool isRandomScaleX, bool isTurnSpawn, int levelSegment, int indexSpawn_1, int indexSpawn_Head, int currentIndexRoadTake, Vector3 eul, bool loadNow = true)
    {
        _loadNow = loadNow;

        // Reset To Default:
        ResetToDefault();

        //Init Setup:
        _levelSegment = levelSegment;
        _indexSpawn_1 = indexSpawn_1;
        _indexSpawn_Head = indexSpawn_Head;
        _currentIndexRoadTake = currentIndexRoadTake;
        transform.eulerAngles = eul;

        //Random Mirro X-Axis:
        _scaleX = 1;
        // Mirroring sets scale.x to exactly -1, and PathModelCurve.InitValue tests its parent's
        // localScale.x for -1, so the scale is set before the curves below are initialised.
        Vector3 _localScale = _baseLocalScale;
        // Bend roads mirror whenever isRandomScaleX is true; other roads mirror on a coin flip.
        if (_isBend)
        {
            if (isRandomScaleX)
            {
                _localScale.x = -1;
                _scaleX = -1;
            }
        }
        else
        {
            if (isRandomScaleX && UnityEngine.Random.value < 0.5f)
            {
                _localScale.x = -1;
                _scaleX = -1;
            }
        }
        transform.localScale = _localScale;

        if (isTurnSpawn)
        {
            Vector3 v3 = transform.eulerAngles;
            v3.y += 180;
            transform.eulerAngles = v3;
        }
        transform.eulerAngles = eul;

        //Init Sub Curve Model:
        if (listCurvePath == null)
            listCurvePath = GetComponentsInChildren<PathModelCurve>();
        for (int i = 0; i < listCurvePath.Length; i++)
        {
            listCurvePath[i].InitValue();
        }
        //Init Gruop Coin Obstacle
        if(_listGroupCoinObstacle.Length > 0 && !SegmentManager._this._isSpecialEvent)
        {
            int ranCoin = UnityEngine.Random.Range(0, _listGroupCoinObstacle.Length);
            for (int i = 0; i < _listGroupCoinObstacle.Length; i++)
            {
                if (_randomCoin)
                {
                    if (i == ranCoin)
                    {
                        _listGroupCoinObstacle[i].gameObject.SetActive(true);
                        _listGroupCoinObstacle[i].Init(_indexSpawn_1, _levelSegment);
                    }
                    else if (i != ranCoin)
                    {
                        _listGroupCoinObstacle[i].gameObject.SetActive(false);
                    }
                }
                else 
                {
                    _listGroupCoinObstacle[i].gameObject.SetActive(true);
                    _listGroupCoinObstacle[i].Init(_indexSpawn_1, _levelSegment);
                }

            }
        }
        
        //Init Sub Stars Model:
        if (!SegmentManager._this._isSpecialEvent && ListTrophyPosition.Length > 0)
        {
            // Uses one trophy position chosen at random, or every position when _randomStar is
            // off.
            if (_randomStar)
            {
                int random = UnityEngine.Random.Range(0, ListTrophyPosition.Length);
                var item = ListTrophyPosition[random].GetComponent<ItemConfig>();
                AddStar_Chest(item, random, gameObject.name);
            }
            else
            {
                for (int i = 0; i < ListTrophyPosition.Length; i++)
                {
                    var item = ListTrophyPosition[i].GetComponent<ItemConfig>();
                    AddStar_Chest(item, i, gameObject.name);
                }
            }
        }
        //Init Sub Coin magnet Model:
        if (_listCoinMagnet.Length > 0 && !SegmentManager._this._isSpecialEvent)
        {
            if (_randomCoinMagnet)
            {
                int random = UnityEngine.Random.Range(0, _listCoinMagnet.Length);
                var item = _listCoinMagnet[random].GetComponent<ItemConfig>();
                // Only entries whose ItemConfig is a coin magnet are added; other entries are
                // ignored.
                if (item != null && item._typeItem == ItemConfig.TypeItem._CoinMagnet)
                {
                    TrophyManager._this.AddTrophy(item, _listCoinMagnet[random].transform.position, _indexSpawn_1);
                }
            }
            else
            {
                for (int i = 0; i < _listCoinMagnet.Length; i++)
                {
                    var item = _listCoinMagnet[i].GetComponent<ItemConfig>();
                    if (item != null && item._typeItem == ItemConfig.TypeItem._CoinMagnet)
                    {
                        TrophyManager._this.AddTrophy(item, _listCoinMagnet[i].transform.position, _indexSpawn_1);
                    }
                }
            }
        }
        //Init jump hint
        for (int i = 0; i < _listHighJumpHint.Length; i++)
        {
            // A jump hint is spawned for each HighJumpHint on every Init, using the segment's
            // rotation.
            HighJumpHintPool._this.Spawn(_listHighJumpHint[i].transform.position, transform.rotation, _indexSpawn_1);
        }

        //Init Sub Road Model : Input Path
        if (listPathModels == null)
            listPathModels = GetComponentsInChildren<PathModel>();
        for (int i = 0; i < listPathModels.Length; i++)
        {
            // Each child gets its own coroutine on this road, and Unity stops them if the road's
            // GameObject is deactivated before they run.
            StartCoroutine(SpawnPath(i));

        }

        //Init Sub Road Model : Input Gen Model
        if (listGenModel == null)
            listGenModel = GetComponentsInChildren<ObstacleGenModel>();
        for (int i = 0; i < listGenModel.Length; i++)
        {
            StartCoroutine(SpawnObstacle(i));
        }

        //Init Sub Road Model : Input Particle System
        if (listGenDecord == null)
            listGenDecord = GetComponentsInChildren<ObstacleGenModelParticalSystem>();

        for (int i = 0; i < listGenDecord.Length; i++)
        {
            StartCoroutine(SpawnParticalSystem(i));
        }

    }

    private void AddStar_Chest(ItemConfig item, int index, string name)
    {
        // A position without an ItemConfig is treated as a fresh star.
        if (item == null)
        {
            item = new ItemConfig();
            item._typeItem = ItemConfig.TypeItem._Star_;
        }

        // A star becomes a chest when the HUD chest flag is 1 or when this road's name matches
        // MainCharacter._roadChestDie. The change is written onto the ItemConfig, so it carries
        // into later Init calls on this road.
        if (item._typeItem == ItemConfig.TypeItem._Star_ && HudController.Instance._isActiveChest == 1) //if chest:
        {
            item._typeItem = ItemConfig.TypeItem._Chest;
        }
        else if (item._typeItem == ItemConfig.TypeItem._Star_ && MainCharacter._this._roadChestDie.Equals(name))
        {
            item._typeItem = ItemConfig.TypeItem._Chest;
        }
        item._inRoad = name;
    
        // Types other than star, chest and shard add nothing.
        switch (item._typeItem)
        {
            case ItemConfig.TypeItem._Star_:
                TrophyManager._this.AddTrophy(item, ListTrophyPosition[index].transform.position, _indexSpawn_1);
                break;
            case ItemConfig.TypeItem._Chest:
                bool ret = TrophyManager._this.AddTrophy(item, ListTrophyPosition[index].transform.position, _indexSpawn_1);
                // If TrophyManager refuses the chest, the same item is added again as a star.
                if (!ret)
                {
                    item._typeItem = ItemConfig.TypeItem._Star_;
                    TrophyManager._this.AddTrophy(item, ListTrophyPosition[index].transform.position, _indexSpawn_1);
                }
                break;
            case ItemConfig.TypeItem._Shard:
                TrophyManager._this.AddTrophy(item, ListTrophyPosition[index].transform.position, _indexSpawn_1);
                break;
        }
    }

    IEnumerator SpawnPath(int i)
    {
        // Staggering example: with loadNow false, index 3 waits about 0.1 seconds and index 0
        // waits 0 seconds.
        if (_loadNow == true)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(i * 0.033333335f);
        }

        listPathModels[i].InitTileInterface();
    }

    IEnumerator SpawnObstacle(int i)
    {
        if (_loadNow == true)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(i * 0.033333335f);
        }
        listGenModel[i].InitPrefab(_isCheckCollider);
    }

    IEnumerator SpawnParticalSystem(int i)
    {
        if (_loadNow == true)
        {
            yield return null;
        }
        else
        {
            yield return new WaitForSeconds(i * 0.033333335f);
        }

        listGenDecord[i].InitPrefab();
    }

    /// <summary>
    /// Needs Init to have run, since listGenDecord is null before that.
    /// </summary>
    public void ConfigSoundForDecord()
    {
        for (int i = 0; i < listGenDecord.Length; i++)
        {
            listGenDecord[i].ConfigSoundDecord();
        }

    }

    /// <summary>
    /// Depends on _endMarkerDesignTF, which ResetToDefault fills from _endMarkerDesign when it is
    /// unset.
    /// </summary>
    public Vector3 GetEndPosition() {

        return _endMarkerDesignTF.position;
    }

    /// <summary>
    /// Stores the flag for obstacles still waiting in SpawnObstacle and applies it to the current
    /// models. Like ConfigSoundForDecord, it needs Init to have run first.
    /// </summary>
    public void SetObstacleCheckCollier(bool ischeck)
    {
        _isCheckCollider = ischeck;
        for (int i = 0; i < listGenModel.Length; i++)
        {
            listGenModel[i].SetCheckCollier(ischeck);
        }
    }
}
