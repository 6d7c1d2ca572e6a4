/*
 * Pulses this UI element when a coin is added: BeginAnim grows it to 1.1 at 2 units per second,
 * then it shrinks back to 1.
 */
using UnityEngine;

public class EffectCoinAdd : MonoBehaviour {
	public static EffectCoinAdd _this;

	private RectTransform scaleObject;
	private int state;
	private Vector3 scaleTarget;

	void Awake() {
		_this = this;
	}

	void Start () {
		scaleObject = gameObject.GetComponent<RectTransform>();
		scaleTarget = new Vector3(1.1f, 1.1f, 1.1f);
		Respawn();
	}

	public void Respawn() {
		scaleObject.localScale = Vector3.one;
		state = 0;
	}

	public void BeginAnim() {
		state = 1;
	}

	void Update () {
		if(state == 1) {
			scaleObject.localScale = Vector3.MoveTowards(scaleObject.localScale, scaleTarget, 2f * Time.deltaTime);
			// The scale's vector distance to 1.1 is about 0.173, so each half of the pulse takes
			// roughly 0.09 s; a new BeginAnim while shrinking grows it again from the current
			// size.
			if(scaleObject.localScale == scaleTarget) {
				state = 2;
			}
		} else if(state == 2) {
			scaleObject.localScale = Vector3.MoveTowards(scaleObject.localScale, Vector3.one, 2f * Time.deltaTime);
			if(scaleObject.localScale == Vector3.one) {
				state = 0;
			}
		}
	}
}
