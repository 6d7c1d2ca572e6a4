/*
 * Asset holding an array of pet entries, each with a path, an _avarName string, a flying or ground
 * type, a start position and a model.
 */
using Pine.Storyline;
using System;
using UnityEngine;

[CreateAssetMenu(fileName = "PetParams", menuName = "Sky Dance/Create Pet Params")]
public class PetConfigParams : ScriptableObject
{
    [Serializable]
    public struct PetConfig
    {
        public enum TypePet
        {
            Fly,
            Ground,
        }
        public string _path;
        public string _avarName;
        public TypePet _type;
        public Vector3 _startPos;
        public PetModel _model;
    }

    public PetConfig[] _ListConfigs;
}
