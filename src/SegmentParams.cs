/*
 * Asset gathering the revive and special end roads, the tutorial segment config, a special event
 * set and the easy, normal, hard and first difficulty sets for the Mars and Ice areas.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "SegmentParams", menuName = "Sky Dance/Create Segment Params")]
public class SegmentParams : ScriptableObject
{
    public RoadModel _roadRevive;
    public RoadModel _roadRevive_X2;
    public RoadModel _roadRevive_X1_5;
    public RoadModel _roadEndSpecial;


    public SegmentConfig SegmentTutorial;

    public DiffSegParams _segSpecialEvent;

    public DiffSegParams _segMarsEasy;
    public DiffSegParams _segMarsNormal;
    public DiffSegParams _segMarsHard;
    public DiffSegParams _segMarsFirst;

    public DiffSegParams _segIceEasy;
    public DiffSegParams _segIceNormal;
    public DiffSegParams _segIceHard;
    public DiffSegParams _segIceFirst;
}
