/*
 * Per-character settings filled in the Inspector: body transforms, animator, rotation speed, and
 * HUD material, shaders and render pose; CharacterSoundPlay.SetAudioClipFromModel copies its audio
 * clips onto the shared sound sources.
 */
using UnityEngine;

public class CharacterModel : MonoBehaviour {
	public Transform _leftFoot;
	public Transform _rightFoot;
	public Transform _hip;
	public Animator _animator;

	//Audio
	public AudioClip JumpAudio;
	public AudioClip LandAudio;
	public AudioClip FootStepAudio;
	public AudioClip HitAudio;

	public float SpeedRotate;

    [Header("MaterialHud 1")]
    public Material MaterialHud;
    public Renderer[] ListRender;
    [Header("Shader Hud")]
    public Shader _shaderAndroid;
    public Shader _shaderIOS;

    [HideInInspector]
    public CharacterModel _cloneModel;

    [Header("HUD Render")]
    public Vector3 Position = Vector3.zero;
    public Vector3 Rotation = Vector3.zero;
}
