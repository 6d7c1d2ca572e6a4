/*
 * Receives animation callbacks; BeginRun ends the character's cinematic and starts its pet
 * running.
 */
using UnityEngine;


public class CharacterTriggerAnim : MonoBehaviour {
	void SpawnParticalFootStep(int type = 0) {
	}

	void SpawnParticalFollowChar14(int type) {
	}

	void BeginRun() {
        MainCharacter._this.SetEndCinematic();
		MainCharacter._this.SetPetRun();
	}
}
