/*
 * Makes a pet trail the player. Respawn spawns the chosen pet model, and StarFollow starts a loop
 * in which SetMove picks a random point near the model's start position and PlayMove tweens the
 * model there before calling SetMove again. SetCharState sets a jump phase that LateUpdate follows
 * to offset this holder object, and a long jump ends with BirdComeback flying the holder back in.
 * The wander moves the child model while jumps move this object, so the two motions add up.
 */
using UnityEngine;
using System.Collections;

public class BirdFollow : MonoBehaviour {
	/// <summary>
	/// _target is the model's start position and anchors every wander step; _starJumpPosition is
	/// the player's local position captured when a jump begins.
	/// </summary>
	private Vector3 _target,_NewTarget,_starJumpPosition;
	public PetModel _bird;
	float time;
	int state;
	float distance;
	public float speed;
	public float a, b;
	public PetConfigParams.PetConfig.TypePet _type;
	public StateChar _stateChar;
	Coroutine birdComeBack;

	public enum StateChar{
		_None,
		_Run,
		_BeginJumpShort,
		_EndJumpShort,
		_BeginJumpLong,
		_EndJumpLong,
		_endGame,
	}

	LTDescr id1,id2;
	/// <summary>
	/// Ignored while the object is inactive. Any running comeback is stopped and its tweens on this
	/// object are cancelled first, so a new state replaces the return flight.
	/// </summary>
	public void SetCharState(StateChar statec)
	{
		if (gameObject.activeSelf) {
			_stateChar = statec;
			if (birdComeBack != null) {
				StopCoroutine (birdComeBack);
				LeanTween.cancel (this.gameObject);
			}
			switch (statec) {
			case StateChar._Run:
				
				break;
			case StateChar._BeginJumpShort:
			case StateChar._BeginJumpLong:
				_starJumpPosition = MainCharacter._this._transform.localPosition;
				break;
			case StateChar._EndJumpShort:
				transform.localPosition = Vector3.zero;
				break;
			case StateChar._EndJumpLong:
				birdComeBack = StartCoroutine (BirdComeback (Random.Range (0.25f, 0.5f)));
				break;
			case StateChar._endGame:
				// This also ends the wander loop, because PlayMove runs as a coroutine on this
				// component.
				StopAllCoroutines ();
				break;
			}
		}
	}

	void Start()
	{
		Respawn ();
	}

	public void Respawn()
	{

		// Before the tutorial is complete, pet 0 is shown; afterwards a pet is shown only if its
		// saved state is chossing, and otherwise the follower is hidden.
		if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete) {
			int index = SaveGame._this.GetIndexPetChoosing ();
			if (index != -1 && SaveGame._this.dataSaveDetail._listPet[index]._state == SaveGame.Pets.enumPetState.chossing) {
				if (InitModel (index)) {
					gameObject.SetActive (true);
				} else {
					_stateChar = StateChar._None;
					gameObject.SetActive (false);
				}
			} else {
				_stateChar = StateChar._None;
				gameObject.SetActive (false);
			}
		} else {
			int index = 0;
			if (InitModel (index)) {
				gameObject.SetActive (true);
			} else {
				_stateChar = StateChar._None;
				gameObject.SetActive (false);
			}
		}
	}

	bool InitModel(int index)
	{
		_bird = HudCharacter3dModel._this.GetPetModel (index,transform,true);
		if (_bird != null) {
			_bird.transform.SetParent (this.transform, false);
			Vector3 newpos = HudCharacter3dModel._this.GetPetConfig (index)._startPos;
			// X and z are each mirrored with a one-in-two chance, so the pet can start on any of
			// four sides of the configured offset.
			if(Random.value <= 0.5)
			{
				newpos.x *= -1;
			}
			if(Random.value <= 0.5)
			{
				newpos.z *= -1;
			}
			_bird.transform.localPosition = newpos;
			_bird.transform.localRotation = Quaternion.identity;
			_type = HudCharacter3dModel._this.GetPetConfig (index)._type;
			birdComeBack = null;
			_target = _bird.transform.localPosition;
			_bird._anim.Play ("idle");
			return true;
		}
		return false;
	}

	public void StarFollow(bool playrun)
	{
		if (gameObject.activeSelf ) {
			if(playrun)
			{
				_bird._anim.Play ("run");
			}
			SetMove ();
		}
	}
	IEnumerator BirdComeback(float time)
	{
		yield return new WaitForSeconds (time);
		transform.localPosition = Vector3.zero;
		// The player's forward in its own local space is about (0,0,1). The holder therefore jumps
		// to (0,0,-4), glides to (0,0,1) over 2 s, settles at zero over 1 s, and then returns to
		// _Run.
		transform.localPosition -= MainCharacter._this._transform.InverseTransformDirection (MainCharacter._this._transform.forward) * 4;
		Vector3 newPos = Vector3.zero;
		newPos = MainCharacter._this._transform.InverseTransformDirection (MainCharacter._this._transform.forward) * 1;
		id1 = LeanTween.moveLocal (gameObject, newPos, 2f).setEase(LeanTweenType.easeOutSine);
		yield return new WaitForSeconds (2);
		id2 = LeanTween.moveLocal (gameObject, Vector3.zero, 1f).setEase(LeanTweenType.easeInOutSine).setOnComplete(()=>
		{
			SetCharState(StateChar._Run);
		});
	}

	void LateUpdate()
	{
		if (_stateChar == StateChar._BeginJumpShort) {
			// In a short jump the holder drops by 30% of the player's rise; for example, a rise of
			// 2 puts it at y = -0.6.
			Vector3 Pos = Vector3.zero;
			float charDif = MainCharacter._this._transform.localPosition.y - _starJumpPosition.y;
			Pos.y -= charDif * 0.3f;
			transform.localPosition = Pos;
		}else if (_stateChar == StateChar._BeginJumpLong) {
			// In a long jump the holder drifts back at 15 units per second and drops by 10% of the
			// player's rise.
			Vector3 Pos = transform.localPosition;
			float charDif = MainCharacter._this._transform.localPosition.y - _starJumpPosition.y;
			Pos -= MainCharacter._this._transform.InverseTransformDirection (MainCharacter._this._transform.forward) * 15 * Time.deltaTime;
			Pos.y = 0;
			Pos.y -= charDif * 0.1f;
			transform.localPosition = Pos;
		}
	}

	void SetMove()
	{
		_NewTarget.x = _target.x + Random.Range (0.15f, 0.7f) * (Random.value < 0.5f ? -1 : 1);
		if (_type == PetConfigParams.PetConfig.TypePet.Fly) {
			_NewTarget.y = _target.y + Random.Range (-1f, 0.25f);
		} else {
			_NewTarget.y = _target.y;
		}
		_NewTarget.z = _target.z + Random.Range (-1f, -0.5f);

		time = Random.Range (1.5f, 2f);
		distance = Vector3.Distance(_bird.transform.localPosition ,_NewTarget);
		speed = distance/time * b;
		state = 1;
		speed = 0.2f;
		// Travel time comes from a fixed speed of 0.2. For example, a distance of 0.5 gives 2.5 s,
		// and PlayMove asks for the next point 0.1 s after the tween ends.
		time = distance / speed;
		StartCoroutine (PlayMove ());
	}

	IEnumerator PlayMove()
	{
		LeanTween.moveLocal (_bird.gameObject, _NewTarget, time).setEase (LeanTweenType.easeInOutQuad);

		yield return new WaitForSeconds (time + 0.1f);
		SetMove ();
	}
}
