/*
 * A pooled coin that CoinPool configures and flies into the character when collected. Config puts
 * it in the waiting state 0; OnCoinMagnus accepts only that state, moves to 1 and runs one of two
 * flight coroutines on the pool object, so each coin is collected once. Both flights end by
 * playing the pickup sound, handing the coin to CoinPool.OnEatCoin and returning to state -1.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinObstacle : MonoBehaviour {
	public SphereCollider MagnusColide;
    [HideInInspector]
    public int _currentIndexSegment;
    public GroupCoinObstacle FromGroupCoin;
	private Transform _tranform;

	public int _index;
	/// <summary>
	/// -1 unconfigured or finished, 0 waiting to be collected, 1 flying to the character.
	/// </summary>
	private int _state = -1;

	public float SpeedMagnus = 30f;
	private float CurrentSpeed;

	public float SpeedAdd = 2f;
    [HideInInspector]
    public bool IsEnableTrickShotGold;

    public void Init() {
		_state = -1;
		_tranform = transform;
	}

    public void Config(Vector3 position, float radius, GroupCoinObstacle fromGroupCoin, int indexSegment, bool isEnableTrickShotGold, int index) {
        _index = index;
        _currentIndexSegment = indexSegment;
        FromGroupCoin = fromGroupCoin;
        _tranform.position = position;
        _state = 0;
        CurrentSpeed = SpeedMagnus;
		MagnusColide.radius = radius;
        IsEnableTrickShotGold = isEnableTrickShotGold;
    }

	public void OnCoinMagnus() {
		if(_state == 0) {
			_state = 1;
			CurrentSpeed = SpeedMagnus;
			MainCharacter._this.SetCollectCoin();
			if(MainCharacter._this.IsUseCoinMagnet()) {
				// The coroutine runs on the pool object, so its lifetime is tied to the pool, not
				// to this coin.
				CoinPool._this.StartCoroutine(PlayAnimMagnusItems());
			} else {
				CoinPool._this.StartCoroutine(PlayAnimMagnus());
			}
		}
	}

	IEnumerator PlayAnimMagnus() {
        Vector3 charHeight = Vector3.down * 0.3f;
		// Offset from a target point 0.3 below and 0.5 in front of the character; the target is
		// recomputed each frame so the coin follows a moving character.
		Vector3 offsetDistance 		= _tranform.position - (MainCharacter._this._transform.position + charHeight + MainCharacter._this._transform.forward * 0.5f);
		float timeMove 				= 0.2f;
		float currentTime 			= timeMove;
		while(currentTime > 0f) {
			// t falls from 1 toward 0 over 0.2 s while the offset is passed through EaseInQuad
			// each frame.
			float t = currentTime / timeMove;
			Vector3 currentDistance 		= Vector3.zero;
            currentDistance.x = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.x, t);
            currentDistance.y = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.y, t);
            currentDistance.z = Pine.Util.StaticFunction.EaseInQuad(0f, offsetDistance.z, t);
			currentTime -= Time.deltaTime;
			_tranform.position = MainCharacter._this._transform.position + charHeight + MainCharacter._this._transform.forward*0.5f + currentDistance;
			yield return null;
		}

		CharacterSoundPlay._this.PlaySoundCoinPickup();
        CoinPool._this.OnEatCoin(this);
        _state = -1;
	}

	IEnumerator PlayAnimMagnusItems() {
		float distance = Vector3.Distance(this.transform.position, MainCharacter._this._transform.position);

		float speed =  GameDesignParam.Instance._speed;
		// Speed is multiplied by _a every frame, so with _a above 1 the pull accelerates until the
		// coin is within _targetDistance.
		while(distance > GameDesignParam.Instance._targetDistance) {
			this.transform.position = Vector3.MoveTowards(this.transform.position, MainCharacter._this._transform.position, Time.deltaTime * speed);
			speed *= GameDesignParam.Instance._a;
			distance = Vector3.Distance(this.transform.position, MainCharacter._this._transform.position);
			yield return null;
		}

		CharacterSoundPlay._this.PlaySoundCoinPickup();
		CoinPool._this.OnEatCoin(this);
		_state = -1;
	}
}
