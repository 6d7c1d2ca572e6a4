/*
 * Defines an asset for one difficulty set: two start values and a list of segment configs. Each
 * SegConfig carries movement, jump and gravity tuning plus a pool of roads, and produces the order
 * in which roads spawn. Init tags the roads and fills RoadTake picks, GetNextSpawnRoad hands them
 * out in turn through a cursor, and SetCurrentIndexRoadTake and GetCurrentIndexRoadTake move or
 * read that cursor. Merge overwrites an existing SegConfig with a SegmentConfig's values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[CreateAssetMenu(fileName = "DiffSegParams", menuName = "Sky Dance/Create DiffSeg Params")]
public class DiffSegParams : ScriptableObject
{
    public int _startNormal;
    public int _startHard;
    public List<SegConfig> _listSeg;
}

[Serializable]
public class SegConfig
{
    public string name;
    public int _indexArea;
    public List<RoadModel> _listRoadTake;

    [Header("Acceleration")]
    public float AccelerationSpeed = 3.5f;
    public float AccelerationSpeedMoveOnAir = 14.0f;
    public float AccelerationSpeedOnAir = 1500;
    public float AccelerationSpeedOnAirMax = 40;

    [Header("Speed Config")]
    public float SpeedMove = 20;
    public float MultiplyOnAirSpeed = 1f;
    public float MultiplyOnAirShortJumpSpeed = 1f;

    [Header("Jump Config")]
    public float JumpForce = 1200;
    public float JumpForceShortJump = 1100;
    public float JumpPushForce = 50;
    public float ForceGravity = 3000;
    public float ForceGravityShortJump = 3500;
    public float ForceSpeedWhenToGround = 800;

    [Header("Time Delay Config")]
    public float TimeOnAirBeforeDie = 4.0f;

    [Header("Segment Config")]
    public int RoadTake = 1;
    public bool IsTakeRandomRoad = true;
    [HideInInspector]
    public int _currentIndex = 0;
    [HideInInspector]
    public int[] _indexRoadTake;

    #region method
    /// <summary>
    /// Resets the cursor, tags each road with its list position and this segment's _indexArea, then
    /// fills RoadTake picks. In random mode a RandomNumObjectInList sized to the road count
    /// supplies one index per pick, after its SortList is called with listPasse when that is not
    /// null. Otherwise the picks are 0 to RoadTake-1, e.g. RoadTake 3 gives 0, 1, 2, which needs at
    /// least RoadTake roads in the list.
    /// </summary>
    public void Init(SaveGame.SegmentEventPass.ListRoad listPasse)
    {
        _currentIndex = 0;
        for (int i = 0, count = _listRoadTake.Count; i < count; i++)
        {
            _listRoadTake[i]._indexInSegment = i;
            _listRoadTake[i]._indexArea = _indexArea;
        }

        _indexRoadTake = new int[RoadTake];
        if (IsTakeRandomRoad)
        {
            Pine.Util.RandomNumObjectInList random = new Pine.Util.RandomNumObjectInList(_listRoadTake.Count);
            if(listPasse != null)
            {
                random.SortList(listPasse);
            }

            for (int i = 0; i < _indexRoadTake.Length; i++)
            {
                _indexRoadTake[i] = random.GetIndexValue(i);
            }
        }
        else
        {
            for (int i = 0; i < RoadTake; i++)
            {
                _indexRoadTake[i] = i;
            }
        }
    }

    /// <summary>
    /// Returns the road for the current pick and advances the cursor; once every pick is used it
    /// returns null, e.g. with RoadTake 2 the third call gives null. Init must have built the pick
    /// array first.
    /// </summary>
    public RoadModel GetNextSpawnRoad()
    {
        if (_currentIndex < _indexRoadTake.Length)
        {
            RoadModel road = _listRoadTake[_indexRoadTake[_currentIndex]];
            _currentIndex++;
            return road;
        }
        else
        {
            return null;
        }
    }

    public void SetCurrentIndexRoadTake(int value)
    {
        _currentIndex = value;
    }

    public int GetCurrentIndexRoadTake()
    {
        return _currentIndex;
    }

    /// <summary>
    /// Copies tuning, pick settings and the cursor from a SegmentConfig. The pick array and road
    /// list are copied into new containers, so resizing either later leaves the source alone, but
    /// the RoadModel objects are shared. _indexArea and the roads' own index tags keep their
    /// current values, and segFrom must have a pick array.
    /// </summary>
    public void Merge(SegmentConfig segFrom)
    {
        name = segFrom.name;
        AccelerationSpeed = segFrom.AccelerationSpeed;
        AccelerationSpeedMoveOnAir = segFrom.AccelerationSpeedMoveOnAir;
        AccelerationSpeedOnAir = segFrom.AccelerationSpeedOnAir;
        AccelerationSpeedOnAirMax = segFrom.AccelerationSpeedOnAirMax;
        SpeedMove = segFrom.SpeedMove;
        MultiplyOnAirSpeed = segFrom.MultiplyOnAirSpeed;
        MultiplyOnAirShortJumpSpeed = segFrom.MultiplyOnAirShortJumpSpeed;
        JumpForce = segFrom.JumpForce;
        JumpForceShortJump = segFrom.JumpForceShortJump;
        JumpPushForce = segFrom.JumpPushForce;
        ForceGravity = segFrom.ForceGravity;
        ForceGravityShortJump = segFrom.ForceGravityShortJump;
        ForceSpeedWhenToGround = segFrom.ForceSpeedWhenToGround;

        TimeOnAirBeforeDie = segFrom.TimeOnAirBeforeDie;

        RoadTake = segFrom.RoadTake;
        IsTakeRandomRoad = segFrom.IsTakeRandomRoad;

        _currentIndex = segFrom._currentIndex;

        _indexRoadTake = new int[segFrom._indexRoadTake.Length];
        for (int i = 0; i < segFrom._indexRoadTake.Length; i++)
        {
            _indexRoadTake[i] = segFrom._indexRoadTake[i];
        }
        _listRoadTake = new List<RoadModel>(segFrom._listRoadTake);
    }
    #endregion
}
