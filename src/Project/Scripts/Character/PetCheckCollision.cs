/*
 * Starts a 2-second timer when a collider leaves this trigger and cancels it when one enters. If
 * the timer runs out, the player's pet is switched to the long-jump state.
 */
using UnityEngine;
using System.Collections;

public class PetCheckCollision : MonoBehaviour {
	float _timeLeave;
	Coroutine _coroutine;
	private void Awake () {
		_coroutine = null;
	}

	private void OnTriggerExit(Collider other) {
		Debug.LogError ("OnTriggerExit");
		if (_coroutine != null) {
			StopCoroutine (_coroutine);
		}
		_coroutine = StartCoroutine (WaiteLeave ());
	}

	private void OnTriggerEnter(Collider other) {
		Debug.LogError ("OnTriggerEnter");
		if (_coroutine != null) {
			StopCoroutine (_coroutine);
		}
	}

	IEnumerator WaiteLeave()
	{
		_timeLeave = 0;
		while (_timeLeave < 2f) {
			_timeLeave += Time.deltaTime;
			yield return null;
		}
		MainCharacter._this._birdModel.SetCharState (BirdFollow.StateChar._BeginJumpLong);
	}
}
