/*
 * Holds inspector references for one pet model: its Animator, materials, renderer and HUD
 * placement values.
 */
using UnityEngine;

public class PetModel : MonoBehaviour {
	public float SpeedRotate;
	public Animator _anim;
	[Header("MaterialHud 1")]
	public Material[] _listMat;
	public Renderer _render;
	[Header("HUD Render")]
	public Vector3 Position = Vector3.zero;
	public Vector3 Rotation = Vector3.zero;
}
