/*
 * Spawns a short-lived copy of the coin effect prefab under this object each time AddHitCoin is
 * allowed, and removes it 0.5 seconds later. Two timestamp slots limit the rate: a spawn is
 * allowed while any slot is at least timeAddCoin seconds old, and that slot is then refreshed, so
 * at most two effects start within any timeAddCoin window. Each spawned effect carries a running
 * index that its coroutine uses to find and destroy it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CoinHitCharacter : MonoBehaviour 
{
	/// <summary>
	/// Set in Awake so that other scripts can reach it from their Start.
	/// </summary>
	public static CoinHitCharacter Instace;

	public GameObject _model;

	private List<CoinHit> _listEffect;

	private int _currentIndex;
	public float timeAddCoin;
	/// <summary>
	/// Start sets both slots to now, so the first coin can appear only after timeAddCoin seconds.
	/// With timeAddCoin 1, calls at 1.0 s and 1.1 s pass and refresh slots 0 and 1, and a call at
	/// 1.2 s is refused until 2.0 s.
	/// </summary>
	private System.DateTime[] _timeAdd;
	private void Awake()
	{
		Instace = this;
	}

	void Start () 
	{
		_listEffect = new List<CoinHit> ();
		_currentIndex = 0;
		_timeAdd = new System.DateTime[2];
		for (int i = 0; i < _timeAdd.Length; i++)
		{
			_timeAdd [i] = System.DateTime.Now;
		}
	}

	private bool CanAddCoin()
	{
		bool can = false; 
		for (int i = 0; i < _timeAdd.Length; i++)
		{
			if ((System.DateTime.Now - _timeAdd [i]).TotalSeconds >= timeAddCoin)
			{
				can = true;
				break;
			}
		}
		return can;
	}

	private void AddTime()
	{
		for (int i = 0; i < _timeAdd.Length; i++)
		{
			// Refreshes the first old enough slot, the same one CanAddCoin found.
			if ((System.DateTime.Now - _timeAdd [i]).TotalSeconds >= timeAddCoin)
			{
				_timeAdd [i] = System.DateTime.Now;
				break;
			}
		}
	}

	public void AddHitCoin()
	{
		if (CanAddCoin())
		{
			AddTime ();
			CoinHit coin = new CoinHit ();
			coin._effect = Instantiate (_model);
			coin._index = _currentIndex;
			_currentIndex++;
			// Passing false keeps the prefab's local position, rotation and scale under the new
			// parent.
			coin._effect.transform.SetParent(transform,false);
			_listEffect.Add (coin);
			StartCoroutine (PlayEffect (coin._index));
		}
	}

	private IEnumerator PlayEffect(int index)
	{
		yield return new WaitForSeconds (0.5f);
		// The search goes by index rather than list position, because earlier removals shift the
		// positions.
		for (int i = 0; i < _listEffect.Count; i++)
		{
			if (_listEffect [i]._index == index)
			{
				Destroy (_listEffect [i]._effect);
				_listEffect.RemoveAt (i);
				break;
			}
		}
	}

	public class CoinHit
	{
		public GameObject _effect;
		public int _index;
	}

}
