// One relic's art in the RelicParams asset: name and icons for the menus, and the model (mesh, material, particles,
// position) that HudReliCamera renders to the relic's texture.
using System;
using UnityEngine;

[Serializable]
public class RelicStruct
{
    public string _relicName;
    public Sprite _name;
    public Sprite _icon;
    public Sprite _iconGray;
    public RenderTexture _texture;
    public GameObject _partical;
    public Mesh _mesh;
    public Material _material;
    public Vector3 _pos;
}
