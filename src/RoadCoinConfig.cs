/*
 * Asset grouping sets of coin roads, each set handing out one of its roads at random.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[CreateAssetMenu(fileName = "SegCoinParams", menuName = "Sky Dance/Create Seg Coin Params")]
public class SegCoinParams : ScriptableObject
{
    public List<RoadCoinConfig> _listRoadCoin;
}

[Serializable]
public class RoadCoinConfig
{
    public string name;
    public List<RoadModel> _listRoadTake;

    /// <summary>
    /// Integer Random.Range excludes the upper bound, so 3 roads give index 0 to 2; an empty list
    /// throws.
    /// </summary>
    public RoadModel GetRoadCoin()
    {
        int res = Random.Range(0, _listRoadTake.Count);
        return _listRoadTake[res];
    }
}
