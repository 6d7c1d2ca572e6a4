/*
 * Keeps Cached copies of a particle effect and plays a free one on each coin eaten, also starting
 * the coin counter pulse in EffectCoinAdd.
 */
using UnityEngine;
using System.Collections;

public class CoinEatingEffectManager : MonoBehaviour {
	public static CoinEatingEffectManager _this;

	public int Cached = 30;
	public GameObject Model;

	private struct ModelDetail { 
		public GameObject Parent;
		public ParticleSystem[] listPartical;
		public Coroutine currentCoroutine;
	}

	private ModelDetail[] listModel;

	void Awake() {
		_this = this;
	}

	void Start() {
		listModel = new ModelDetail[Cached];
		for(int i = 0;i < listModel.Length;i++) {
			listModel[i] = new ModelDetail();
			// Slot 0 reuses Model itself and the others are clones under this object, so Cached
			// must be at least 1.
			if(i == 0) {
				listModel[i].Parent = Model;
			} else {
				listModel[i].Parent = (GameObject)Instantiate(Model);
				listModel[i].Parent.transform.SetParent(transform);
				RectTransform rect = listModel[i].Parent.GetComponent<RectTransform>();
				rect.anchoredPosition = Vector2.zero;
			}
			listModel[i].listPartical = listModel[i].Parent.GetComponentsInChildren<ParticleSystem>();
			listModel[i].currentCoroutine = null;
		}

		Respawn();
	}

	public void Respawn() {
		for(int i = 0;i < listModel.Length;i++) {
			listModel[i].Parent.SetActive(false);
			if(listModel[i].currentCoroutine != null) {
				StopCoroutine(listModel[i].currentCoroutine);
				listModel[i].currentCoroutine = null;
			}
		}
	}

	public void AddPartical() {
		for(int i = 0;i < listModel.Length;i++) {
			// Uses the first inactive copy; when all copies are busy no particles play and the
			// pulse is not started.
			if(!listModel[i].Parent.activeSelf) {
				listModel[i].Parent.SetActive(true);
				StartCoroutine(PlayPartical(listModel[i]));
				EffectCoinAdd._this.BeginAnim();
				break;
			}
		}
	}

	IEnumerator PlayPartical(ModelDetail modelDetail) {
		for(int i = 0;i < modelDetail.listPartical.Length;i++) {
			// Simulate(0) restarts each system from time zero before Play, so a reused copy does
			// not resume old particles; the copy hides after 3 s.
			modelDetail.listPartical[i].Simulate(0f);
			modelDetail.listPartical[i].Play();
		}
		yield return new WaitForSeconds(3f);
		modelDetail.Parent.SetActive(false);
	}
}
