/*
 * Inspector data for a pickup: one of four item kinds, string IDs and a radius that defaults to 2.
 */
using UnityEngine;

[System.Serializable]
public class ItemConfig : MonoBehaviour
{
    public string _inRoad;
    public TypeItem _typeItem;
    public string _ID;
    public float _radius = 2f;
    public enum TypeItem
    {
        _Star_,
        _CoinMagnet,
        _Chest,
        _Shard
    }

}
