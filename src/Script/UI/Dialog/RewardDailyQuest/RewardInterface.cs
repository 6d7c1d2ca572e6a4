/*
 * Configures one day slot of a daily-quest reward strip from the saved quest progress. Past days
 * get a check, the current day gets either a check or a cooldown fill, and later days are dimmed
 * and given a locked board. A coroutine refreshes the cooldown fill every real-time second from
 * the saved reset time.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RewardInterface : MonoBehaviour
{
    public Text _strDay;
    public Image _imgToDay5;
    public Image _imgToDay;
    public Text _strDecs;
    public Image _iconBoard;
    public Image _icon;
    public Image _iconChar;
    public Image _coolDown;
    public Image _check;

    /// <summary>
    /// i is a zero-based day index that is compared with dailyQuest.CurrentIndex. i == 4 is the
    /// fifth day, which shows its own image instead of the description and skips the day label, the
    /// highlight and the board sprite.
    /// </summary>
    public void ConfigValue(int i)
    {
        // show day
        _coolDown.gameObject.SetActive(false);
        // The optional markers are hidden first, so the branches below only have to turn on what
        // applies.
        if (_strDay != null)
        {
            _strDay.gameObject.SetActive(false);
            _strDay.text = "Day " + (i + 1);
        }
        if (_imgToDay5 != null)
        {
            _imgToDay5.gameObject.SetActive(false);
        }
        if (_imgToDay != null)
        {
            _imgToDay.gameObject.SetActive(false);
        }
        if (i == 4)
        {
            _imgToDay5.gameObject.SetActive(true);
        }
        else
        {
            _strDecs.gameObject.SetActive(true);
        }

        if (i < SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
        {
            _check.gameObject.SetActive(true);
            _strDay.gameObject.SetActive(true);
        }
        else if (i == SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
        {
            if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Complete)
            {
                _check.gameObject.SetActive(true);
            }
            else
            {
                _check.gameObject.SetActive(false);
                _coolDown.gameObject.SetActive(true);
                // Started only when the current day's quest isn't complete; it keeps looping until
                // the object's coroutines stop.
                StartCoroutine(UpdateTimeCoolDown());
            }

            if (i != 4)
            {
                _imgToDay.gameObject.SetActive(true);
            }
        }
        else
        {
            _check.gameObject.SetActive(false);
            if (i != 4)
            {
                _strDay.gameObject.SetActive(true);
            }
        }

        if (i != 4 && i > SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
        {
            var _color = Color.white;
            _color.a = 0.3f;
            _icon.color = _color;
        }

        if (i != 4)
        {
            if (i <= SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
            {
                _iconBoard.sprite = HudDailyInfo.Instance._iconActive;
            }
            else
            {
                _iconBoard.sprite = HudDailyInfo.Instance._iconLock;
            }

            _iconBoard.SetNativeSize();
        }

    }

    private IEnumerator UpdateTimeCoolDown()
    {
        while (true)
        {
            var _timeCount = SaveGame._this.dataSaveDetail.dailyQuest.TimeToReset - DateTime.Now;
            UpdatePercentTime(_timeCount.TotalMinutes);
            
            // The real-time wait keeps the fill updating even while Time.timeScale is zero.
            yield return new WaitForSecondsRealtime(1f);
        }
    }
    
    private void UpdatePercentTime(double time)
    {
        // Maps the remaining minutes onto a 1440-minute day so the fill grows as the reset nears.
        // For example, 360 minutes left gives 1 − 0.25 = 0.75, and because InverseLerp clamps, a
        // reset time that has already passed gives 1.
        var i = 1f - Mathf.InverseLerp(0, 1440, (float) time);
        _coolDown.fillAmount = i;
    }

}
