/*
 * Serializable score record holding an ID string and a double, defaulting to "null" and 0.
 */
using UnityEngine;

[System.Serializable]
public class ScoreInfo
{
    public string _Score_ID;
    public double _Score;

    public ScoreInfo()
    {
        _Score_ID = "null";
        _Score = 0;
    }
}
