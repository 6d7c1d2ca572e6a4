/*
 * Holds one set of materials, a first road and decor swaps for each world. LoadTexture only
 * records the chosen world and sets _isDone. The GetMaterial calls and HasReplaceObject then read
 * that world's set through Get, while RoadBegin takes its world as an argument. The HasUse checks
 * match a name against keyword lists that all worlds share.
 */
using System;
using UnityEngine;

// The look of the world being played: each world (Mars, Ice, Jungle) has its own materials, its first road and
// the decor prefabs it swaps for its own. A decor model picks its material by keywords in its lower-case name.
public class TextureManager : MonoBehaviour
{
    public enum WorldMap
    {
        Mars_Map,
        Ice_Map,
        Jungle_Map,
    }

    [Serializable]
    public class ReplaceObject
    {
        public GameObject _origin;
        public GameObject _replace;
    }

    [Serializable]
    public class WorldTexture
    {
        public RoadModel _roadBegin;
        public Material _decor;
        public Material _mountain;
        public Material _islandHold;
        public Material _island;
        public Material _leafAlpha;
        public Material _portal;
        public Material _platform;
        public ReplaceObject[] _replaceObjects;
    }

    public static TextureManager Instance;

    public WorldTexture _mars;
    public WorldTexture _ice;
    public WorldTexture _jungle;

    public string[] _islandHoldKeys;
    public string[] _islandKeys;
    public string[] _leafAlphaKeys;
    public string[] _mountainKeys;

    /// <summary>
    /// Stays Mars_Map, the enum's first value, until LoadTexture runs.
    /// </summary>
    [HideInInspector]
    public WorldMap _useMap;
    [HideInInspector]
    public bool _isDone;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Every value other than Ice_Map and Jungle_Map falls back to _mars, including any number cast
    /// to WorldMap.
    /// </summary>
    private WorldTexture Get(WorldMap world)
    {
        return world == WorldMap.Ice_Map ? _ice : world == WorldMap.Jungle_Map ? _jungle : _mars;
    }

    public void LoadTexture(WorldMap world)
    {
        _useMap = world;
        _isDone = true;
    }

    public RoadModel RoadBegin(WorldMap world)
    {
        return Get(world)._roadBegin;
    }

    /// <summary>
    /// Compares each _origin with the model by reference and returns the first matching _replace,
    /// or null if none matches.
    /// </summary>
    public GameObject HasReplaceObject(GameObject model)
    {
        foreach (ReplaceObject item in Get(_useMap)._replaceObjects)
        {
            if (item._origin == model)
            {
                return item._replace;
            }
        }
        return null;
    }

    /// <summary>
    /// Case-sensitive substring match, so keys must use the names' case. Empty keys are skipped
    /// because every name contains the empty string. For example, keys {"", "rock"} against
    /// "big_rock_02" match by "rock".
    /// </summary>
    private static bool HasKey(string[] keys, string name)
    {
        foreach (string key in keys)
        {
            if (!string.IsNullOrEmpty(key) && name.Contains(key))
            {
                return true;
            }
        }
        return false;
    }

    public bool HasUseIslandHold(string name) { return HasKey(_islandHoldKeys, name); }
    public bool HasUseIsland(string name) { return HasKey(_islandKeys, name); }
    public bool HasUseLeafAlpha(string name) { return HasKey(_leafAlphaKeys, name); }
    public bool HasUseMountain(string name) { return HasKey(_mountainKeys, name); }

    public Material GetMaterialDecor() { return Get(_useMap)._decor; }
    public Material GetMaterialMountain() { return Get(_useMap)._mountain; }
    public Material GetMaterialIslandHold() { return Get(_useMap)._islandHold; }
    public Material GetMaterialIsland() { return Get(_useMap)._island; }
    public Material GetMaterialLeafAlpha() { return Get(_useMap)._leafAlpha; }
    public Material GetMaterialPortal() { return Get(_useMap)._portal; }
    public Material GetMaterialPlatform() { return Get(_useMap)._platform; }
}
