/*
 * Plain [Serializable] data with no methods of its own. It holds a name, a list of RoadModel
 * entries, float tuning values with defaults that the names group as acceleration, speed, jump,
 * gravity and air-time settings, and integer and flag settings for picking roads. Any behaviour
 * comes from the code that reads these fields.
 */
using System;
using System.Collections.Generic;

// A segment's tuning and roads in the older form (SegmentParams.SegmentTutorial); SegConfig.Merge copies it.
[Serializable]
public class SegmentConfig
{
    public string name;
    public List<RoadModel> _listRoadTake;

    public float AccelerationSpeed = 3.5f;
    public float AccelerationSpeedMoveOnAir = 14.0f;
    public float AccelerationSpeedOnAir = 1500;
    public float AccelerationSpeedOnAirMax = 40;

    public float SpeedMove = 20;
    public float MultiplyOnAirSpeed = 1f;
    public float MultiplyOnAirShortJumpSpeed = 1f;

    public float JumpForce = 1200;
    public float JumpForceShortJump = 1100;
    public float JumpPushForce = 50;
    public float ForceGravity = 3000;
    public float ForceGravityShortJump = 3500;
    public float ForceSpeedWhenToGround = 800;

    public float TimeOnAirBeforeDie = 4.0f;

    public int RoadTake = 1;
    public bool IsTakeRandomRoad = true;
    public int _currentIndex = 0;
    public int[] _indexRoadTake;
}
