// The count-down on a button (the revive offer, the chest's watch-ad offer): it runs from SetStartTime's time down to
// zero, ticking every step seconds. The caller polls it: CanTouch at each tick (it plays the tick and takes it with
// SetTouch(false), SetTimer keeping the next tick off for a while), IsComplete once the time is up without a Stop.
using System;
using UnityEngine;
using UnityEngine.UI;

public class ButtonCoolDownManager : MonoBehaviour
{
    public ButtonCoolDown _button;
    public Text _txtTime;

    float _time;
    float _timeLeft;
    int _step = 1;
    float _timer;
    bool _running;
    bool _complete;
    bool _touch;

    public void Reset()
    {
        _running = false;
        _complete = false;
        _touch = false;
        _timer = 0f;
        _button._coolDown.fillAmount = 1f;
    }

    public void SetStartTime(float time, int step)
    {
        _time = _timeLeft = time;
        _step = step;
        _running = true;
        _complete = false;
        _touch = true;
        _timer = 0f;
        Show();
    }

    public void Stop()
    {
        _running = false;
    }

    public bool IsComplete()
    {
        return _complete;
    }

    public bool CanTouch()
    {
        return _running && _touch && _timer <= 0f;
    }

    public void SetTouch(bool touch)
    {
        _touch = touch;
    }

    public void SetTimer(float time)
    {
        _timer = time;
    }

    void Update()
    {
        if (!_running) return;
        float before = _timeLeft;
        _timeLeft -= Time.deltaTime;
        _timer -= Time.deltaTime;
        if (_timeLeft <= 0f)
        {
            _timeLeft = 0f;
            _running = false;
            _complete = true;
        }
        else if (Math.Ceiling(before / _step) != Math.Ceiling(_timeLeft / _step))
        {
            _touch = true;
        }
        Show();
    }

    void Show()
    {
        _button._coolDown.fillAmount = _time > 0f ? _timeLeft / _time : 0f;
        _txtTime.text = Math.Ceiling(_timeLeft).ToString();
    }
}
