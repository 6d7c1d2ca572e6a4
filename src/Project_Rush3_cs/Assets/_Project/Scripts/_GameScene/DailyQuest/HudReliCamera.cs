/*
 * Sets up the 3D preview of one relic. InitRelicHud takes a relic index and may promote that
 * relic's saved state to Active. It then loads the relic's particle prefab, mesh, offset, name,
 * material and render texture from RelicHudObject, so _camera draws the model into that texture. A
 * relic that SaveGame does not report as active gets the shared gray material, hidden particles
 * and a stopped animator. StarEffecct starts a looping coroutine that pulses the Bloom intensity,
 * StopEffect ends it, and the single _coroutine handle keeps at most one loop running.
 */
using System.Collections;
using UnityEngine;
using UnityStandardAssets.ImageEffects;

public class HudReliCamera : MonoBehaviour
{
	public MeshFilter _meshFilter;

	public MeshRenderer _meshRender;

	public GameObject _particale;

	public Camera _camera;

	public Coroutine _coroutine;

	public Bloom _bloom;

	/// <summary>
	/// Changes only when InitRelicHud is called with setindex true; the index argument drives every
	/// lookup either way.
	/// </summary>
	public int _index = -1;

	public void InitRelicHud(int index, bool setindex = false)
	{
		// The object is hidden first and shown again only by one of the three state branches
		// below, so a Relic_Lock relic whose quest percent is under 1 stays hidden.
		base.gameObject.SetActive(value: false);
		if (setindex)
		{
			_index = index;
		}
		// A Complete relic, or a Locked one whose quest progress has reached 1, is switched to
		// Active in the save data while the HUD is being built.
		if (SaveGame._this.dataSaveDetail._listRelic[index]._state == SaveGame.Relic.StateRelic.Relic_Complete)
		{
			SaveGame._this.dataSaveDetail._listRelic[index]._state = SaveGame.Relic.StateRelic.Relic_Active;
			base.gameObject.SetActive(value: true);
		}
		else if (SaveGame._this.dataSaveDetail._listRelic[index]._state == SaveGame.Relic.StateRelic.Relic_Lock && SaveGame._this.GetPercentRelicQuest(index) >= 1f)
		{
			SaveGame._this.dataSaveDetail._listRelic[index]._state = SaveGame.Relic.StateRelic.Relic_Active;
			base.gameObject.SetActive(value: true);
		}
		else if (SaveGame._this.dataSaveDetail._listRelic[index]._state == SaveGame.Relic.StateRelic.Relic_Active)
		{
			base.gameObject.SetActive(value: true);
		}
		// Walks backward and destroys every earlier particle child, so re-initialising with
		// another index leaves only the new prefab.
		for (int childIndex = _particale.transform.childCount - 1; childIndex >= 0; childIndex--)
		{
			Object.Destroy(_particale.transform.GetChild(childIndex).gameObject);
		}
		GameObject gameObject = Object.Instantiate(RelicHudObject._this._listRelic[index]._partical);
		gameObject.transform.SetParent(_particale.transform, worldPositionStays: false);
		Animator componentInChildren = base.transform.GetComponentInChildren<Animator>();
		if (componentInChildren != null)
		{
			// Active relics animate at quarter speed; the inactive branch below sets the speed to
			// 0.
			componentInChildren.speed = 0.25f;
		}
		Mesh mesh = RelicHudObject._this._listRelic[index]._mesh;
		_meshFilter.mesh = mesh;
		_meshFilter.gameObject.transform.localPosition = RelicHudObject._this._listRelic[index]._pos;
		base.gameObject.name = RelicHudObject._this._listRelic[index]._relicName;
		Material material = RelicHudObject._this._listRelic[index]._material;
		if (!SaveGame._this.RelicIsActive((SaveGame.Relic.typeRelic)index))
		{
			material = RelicHudObject._this._materialGray;
			_particale.gameObject.SetActive(value: false);
			if (componentInChildren != null)
			{
				componentInChildren.speed = 0f;
			}
		}
		else
		{
			_particale.gameObject.SetActive(value: true);
		}
		_meshRender.material = material;
		RenderTexture targetTexture = RelicHudObject._this._listRelic[index]._texture;
		_camera.targetTexture = targetTexture;
	}

	private void UpdateValue(float value)
	{
		_bloom.bloomIntensity = value;
	}

	private IEnumerator PlayEffect()
	{
		WaitForSeconds time = new WaitForSeconds(0.5f);
		while (true)
		{
			// Each pass tweens the bloom from its current value to 1.5 and then to 0.5, each over
			// 0.5 s. One pulse therefore lasts 1 s and repeats until StopEffect is called or
			// StarEffecct restarts it.
			LeanTween.value(_bloom.gameObject, UpdateValue, _bloom.bloomIntensity, 1.5f, 0.5f);
			yield return time;
			LeanTween.value(_bloom.gameObject, UpdateValue, _bloom.bloomIntensity, 0.5f, 0.5f);
			yield return time;
		}
	}

	public void StarEffecct()
	{
		// Pulses only when the particle holder is active, which InitRelicHud sets only for relics
		// RelicIsActive accepts, and a Bloom is assigned. Any running loop is stopped first, so
		// two loops never tween the same intensity.
		if (_particale.gameObject.activeSelf && !(_bloom == null))
		{
			if (_coroutine != null)
			{
				StopCoroutine(_coroutine);
			}
			_coroutine = StartCoroutine(PlayEffect());
		}
	}

	public void StopEffect()
	{
		if (_coroutine != null)
		{
			StopCoroutine(_coroutine);
			_coroutine = null;
		}
	}
}
