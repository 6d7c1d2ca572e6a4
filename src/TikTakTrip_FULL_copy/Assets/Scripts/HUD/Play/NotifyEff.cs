/*
 * Runs a relic notification badge whose fade and pending-relic list advance once per
 * UpdateRelicActive call. Init shows the badge and adds or refreshes an entry for a relic type.
 * While visible, the badge pulses its alpha between 0.2 and 1 and drops entries once more than a
 * second has passed since they were last refreshed. An empty list fades it out and deactivates it.
 * _listRelic must exist before Init is called; NotifyRelic.Start creates it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class NotifyEff : MonoBehaviour
{
	/// <summary>
	/// 0 hidden, 1 fading in, 2 visible and pulsing, 3 fading out.
	/// </summary>
	[HideInInspector] public int _state = 0;
	/// <summary>
	/// Pulse direction in state 2: 0 brightening, 1 dimming.
	/// </summary>
	private int _state2 = 0;
	[HideInInspector] public int _number;
	/// <summary>
	/// Set true only when Init adds a new type, not when it refreshes an existing one.
	/// </summary>
	[HideInInspector] public bool _hasZoom;
	[HideInInspector] public List<ListRelicNotify> _listRelic;
	public Text _textNumber;
	public CanvasGroup _canvas;
	Coroutine _coroutine;

	public void Init(SaveGame.Relic.typeRelic type)
	{
		// Only a hidden badge is moved into fade-in; other states are left as they are.
		if (_state == 0)
		{
			_state = 1;
		}
		if (!_canvas.gameObject.activeSelf)
		{
			_canvas.gameObject.SetActive(true);
		}
		_hasZoom = false;
		if (!HasRelic(type))
		{
			ListRelicNotify tmp = new ListRelicNotify();
			tmp._state = 1;
			tmp._timeWaite = DateTime.Now;
			tmp._type = type;
			_listRelic.Add(tmp);
			_hasZoom = true;
		}
		else
		{
			// A type that is already listed has its one-second timer restarted instead of getting
			// a second entry.
			for (int i = 0; i < _listRelic.Count; i++)
			{
				if (_listRelic[i]._type == type)
				{
					_listRelic[i]._state = 1;
					_listRelic[i]._timeWaite = DateTime.Now;
					break;
				}
			}
		}
	}

	bool HasRelic(SaveGame.Relic.typeRelic type)
	{
		for (int i = 0; i < _listRelic.Count; i++)
		{
			if (_listRelic[i]._type == type)
			{
				return true;
			}
		}
		return false;
	}

	void RemoveRelic(SaveGame.Relic.typeRelic type)
	{
		for (int i = 0; i < _listRelic.Count; i++)
		{
			if (_listRelic[i]._type == type)
			{
				_listRelic.RemoveAt(i);
				break;
			}
		}
	}

	public IEnumerator ZoomEffect()
	{
		float wait = 0.15f;
		// Waits for full opacity, then scales up for 0.15 s and back to 1 for 0.15 s.
		while (_canvas.alpha < 1)
		{
			yield return null;
		}
		LeanTween.scale(_canvas.gameObject, new Vector3(1.2f, 1.25f), wait);
		yield return new WaitForSeconds(wait);

		LeanTween.scale(_canvas.gameObject, new Vector3(1f, 1f), wait);
		yield return new WaitForSeconds(wait);
	}

	public void UpdateRelicActive()
	{
		switch (_state)
		{
			case 1:
				// At 0.1 per call, a fade from 0 to 1 takes ten calls.
				_canvas.alpha += 0.1f;
				if (_canvas.alpha >= 1)
				{
					_canvas.alpha = 1;
					_state = 2;
				}
				break;
			case 2:
				switch (_state2)
				{
					case 0:
						// At 0.015 per call, each sweep between 0.2 and 1 takes about 54 calls.
						_canvas.alpha += 0.015f;
						if (_canvas.alpha >= 1)
						{
							_canvas.alpha = 1;
							_state2 = 1;
						}
						break;
					case 1:
						_canvas.alpha -= 0.015f;
						if (_canvas.alpha < 0.2f)
						{
							_canvas.alpha = 0.2f;
							_state2 = 0;
						}
						break;
				}
				for (int i = 0; i < _listRelic.Count; i++)
				{
					// An entry turns to state 2 once more than a second has passed since
					// _timeWaite, and is then removed by type.
					_listRelic[i].Update();
					if (_listRelic[i]._state == 2)
					{
						RemoveRelic(_listRelic[i]._type);
					}
				}
				// An empty list starts the fade-out.
				if (_listRelic.Count == 0)
				{
					_listRelic.Clear();
					_state = 3;
				}
				break;
			case 3:
				// Once fully faded, the badge deactivates and returns to state 0, so the next Init
				// fades it in again.
				_canvas.alpha -= 0.1f;
				if (_canvas.alpha <= 0)
				{
					_canvas.alpha = 0;
					_canvas.gameObject.SetActive(false);
					_state = 0;
				}
				break;
		}
		// Refreshed on every call, so the text always matches the number of pending entries.
		_textNumber.text = _listRelic.Count.ToString();
	}

	/// <summary>
	/// One pending relic type: state 1 is waiting, state 2 is expired and ready to remove.
	/// </summary>
	public class ListRelicNotify
	{
		public int _state = 0;
		public SaveGame.Relic.typeRelic _type;
		public DateTime _timeWaite = DateTime.Now;

		public void Update()
		{
			switch (_state)
			{
				case 1:
					if ((DateTime.Now - _timeWaite).TotalSeconds > 1)
					{
						_state = 2;
					}
					break;
			}
		}
	}
}
