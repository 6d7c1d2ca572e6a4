/*
 * Drives the daily-bonus panel. ConfigValue reads the saved DailyBonus state and day index to set
 * the day markers, checkmarks, icon, title and caption. When locked, it starts a once-per-second
 * countdown to _timeNextBonus; when active, it starts a pulsing "Collect Now!" caption. When the
 * countdown reaches zero, it sets the saved state to Active and calls ConfigValue again.
 * Coroutines run on HudController.Instance, so their lifetime follows that object rather than this
 * one. InHud and OutHud slide the box between x 220 and 0 and fade the button.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudDailyBonus : MonoBehaviour
{
    public Button _button;
    public RectTransform _box;

    public Text topInfo;
    public Text bottomInfo;
    public Text timeInfo;
    public Image icon;

    public GameObject _partical;

    public Sprite icon1;
    public Sprite icon2;
    public Sprite icon3;

    public Sprite dayLock;
    public Sprite dayActive;

    public Image day1;
    public Image day2;
    public Image day3;

    public Image check1;
    public Image check2;
    public Image check3;

    private TimeSpan _timeCount;
    private Coroutine _timeUpdateCountDown;
    private Coroutine _updateOpenNow;

    /// <summary>
    /// True while PlayIn or PlayOut runs; InHud and OutHud ignore calls meanwhile.
    /// </summary>
    private bool _isPlayEffect;
    void Start()
    {
        _isPlayEffect = false;
    }

    // Init : Sinh ra lần đầu vào game
    public void Init(bool appear)
    {
        if (appear)
        {
            InHud(0.5f);
        }
        else
        {
            ConfigValue();
        }
    }

    public void ConfigValue()
    {
        // The sprites, checkmarks, icon tint and particles below are reset to defaults first, so
        // each call starts clean before the saved state is applied.
        SaveGame.DailyBonus _DailyBonus = SaveGame._this.dataSaveDetail.dailyBonus;

        day1.sprite = dayActive;
        day2.sprite = dayActive;
        day3.sprite = dayActive;

        check1.gameObject.SetActive(false);
        check2.gameObject.SetActive(false);
        check3.gameObject.SetActive(false);

        icon.color = Color.white;

        _partical.SetActive(true);

        if (_DailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Complete)
        {
            check3.gameObject.SetActive(true);
        }
        else
        {
            if (_DailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Lock)
            {
                // A lock whose time has already passed is promoted to Active in the save data and
                // then handled by the Active branch below.
                _timeCount = _DailyBonus._timeNextBonus - DateTime.Now;
                if (_timeCount.TotalSeconds <= 0)
                {
                    _DailyBonus.stateBonus = SaveGame.DailyBonus.enumStateBonus.Bonus_Active;
                }
                else
                {
                    // nếu vẫn còn thời gian
                    if (_updateOpenNow != null)
                    {
                        HudController.Instance.StopCoroutine(_updateOpenNow);
                    }
                    if (_timeUpdateCountDown != null)
                    {
                        HudController.Instance.StopCoroutine(_timeUpdateCountDown);
                    }
                    // Both coroutines are stopped first, so repeated ConfigValue calls never leave
                    // two timers, or a timer and a pulse, running.
                    _timeUpdateCountDown = HudController.Instance.StartCoroutine(UpdateTimeCountDown());
                    
                    icon.color = Color.gray;
                    _partical.SetActive(false);
                }
            }
        }

        // off button
        _button.interactable = false;
        // dayBonus N marks the days before N as claimed. For example, 2 gives day1 and day2 the
        // lock sprite and a check, and shows the star chest at 0.6 scale. Case 0 does not resize
        // the icon, and values outside 0 to 2 leave the title and icon as they were.
        switch (_DailyBonus.dayBonus)
        {
            case 0:
                topInfo.text = "A Chest of Coins";
                icon.sprite = icon1;
                break;
            case 1:
                topInfo.text = "A Mystical Dancer";
                day1.sprite = dayLock;
                check1.gameObject.SetActive(true);
                icon.sprite = icon2;
                icon.SetNativeSize();
                icon.transform.localScale = new Vector3(1, 1);
                break;
            case 2:
                topInfo.text = "A Chest of Stars";
                day1.sprite = dayLock;
                check1.gameObject.SetActive(true);
                day2.sprite = dayLock;
                check2.gameObject.SetActive(true);
                icon.sprite = icon3;
                icon.SetNativeSize();
                icon.transform.localScale = new Vector3(0.6f, 0.6f);
                break;
        }
        day1.SetNativeSize();
        day2.SetNativeSize();
        day3.SetNativeSize();

        // Active enables the button and replaces any countdown with the pulsing caption.
        if (_DailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Active)
        {
            bottomInfo.text = "Collect Now!";
            bottomInfo.fontSize = 26;
            timeInfo.gameObject.SetActive(false);
            _button.interactable = true;

            if (_timeUpdateCountDown != null)
            {
                HudController.Instance.StopCoroutine(_timeUpdateCountDown);
            }
            if (_updateOpenNow != null)
            {
                HudController.Instance.StopCoroutine(_updateOpenNow);
            }
            _updateOpenNow = HudController.Instance.StartCoroutine(PlayUpdateOpenNow());
        }
        else
        {
            if (_DailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Lock)
            {
                bottomInfo.text = "check back in";
                bottomInfo.fontSize = 16;
                // The lock path stopped the pulse above, so an alpha it may have left at 0.3 is
                // put back to 1.
                bottomInfo.GetComponent<CanvasGroup>().alpha = 1;
                timeInfo.gameObject.SetActive(true);
                timeInfo.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeCount.Hours, _timeCount.Minutes, _timeCount.Seconds);
            }
        }
    }

    /// <summary>
    /// Only plays the button sound when CheckDoneEffecctMainMenu(true) returns true; nothing else
    /// happens in this method.
    /// </summary>
    public void OnButtonOpen()
    {
        if (HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            CharacterSoundPlay._this.PlaySoundButton();
        }
    }

    /// <summary>
    /// Waits first, so the first tick comes after 1 s of real time, unaffected by Time.timeScale;
    /// ConfigValue has already written the starting text. On expiry it sets the saved state to
    /// Active, reconfigures and ends.
    /// </summary>
    IEnumerator UpdateTimeCountDown()
    {
        while (true)
        {
            yield return new WaitForSecondsRealtime(1f);
            _timeCount = SaveGame._this.dataSaveDetail.dailyBonus._timeNextBonus - DateTime.Now;

            if (SaveGame._this.dataSaveDetail.dailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Lock)
            {
                timeInfo.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeCount.Hours, _timeCount.Minutes, _timeCount.Seconds);
            }

            if (_timeCount.TotalSeconds <= 0)
            {
                SaveGame._this.dataSaveDetail.dailyBonus.stateBonus = SaveGame.DailyBonus.enumStateBonus.Bonus_Active;
                ConfigValue();
                break;
            }
        }
    }

    /// <summary>
    /// Pulses the caption between alpha 0.3 and 1, 0.5 s each way, until it is stopped.
    /// </summary>
    IEnumerator PlayUpdateOpenNow()
    {
        while (true)
        {
            var time = 0.5f;
            LeanTween.alphaCanvas(bottomInfo.GetComponent<CanvasGroup>(), 0.3f, time);
            yield return new WaitForSecondsRealtime(time);
            LeanTween.alphaCanvas(bottomInfo.GetComponent<CanvasGroup>(), 1f, time);
            yield return new WaitForSecondsRealtime(time);
        }
    }
    
    public void OutHud()
    {
        if (!_isPlayEffect)
        {
            HudController.Instance.StartCoroutine(PlayOut());
        }
        return;
    }

    public void InHud(float delay)
    {
        if (!_isPlayEffect)
        {
            ConfigValue();
            HudController.Instance.StartCoroutine(PlayIn(delay));
        }
    }

    /// <summary>
    /// Slides the box out to x 220 and fades the button. Timers are stopped only when the bonus is
    /// Complete, so a locked countdown keeps running while the panel is hidden.
    /// </summary>
    IEnumerator PlayOut()
    {
        _isPlayEffect = true;

        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 220, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((value) =>
        {
            _box.anchoredPosition = new Vector2(value, _box.anchoredPosition.y);
        });

        _button.GetComponent<CanvasGroup>().alpha = 1;
        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 0, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        
        yield return new WaitForSeconds(0.5f);
        _button.gameObject.SetActive(false);
        _isPlayEffect = false;

        if (SaveGame._this.dataSaveDetail.dailyBonus.stateBonus == SaveGame.DailyBonus.enumStateBonus.Bonus_Complete)
        {
            if (_timeUpdateCountDown != null)
            {
                HudController.Instance.StopCoroutine(_timeUpdateCountDown);
            }
            if (_updateOpenNow != null)
            {
                HudController.Instance.StopCoroutine(_updateOpenNow);
            }
        }
    }

    /// <summary>
    /// Places the box at x 220 with the button invisible, waits delay, then slides to 0 over 0.5 s.
    /// HudManager's IsEffectDoing stays true for the whole entry, which PlayOut does not do.
    /// </summary>
    IEnumerator PlayIn(float delay)
    {
        HudManager._this.IsEffectDoing = true;
        _isPlayEffect = true;
        _button.GetComponent<CanvasGroup>().alpha = 0;
        _button.gameObject.SetActive(true);
        _box.anchoredPosition = new Vector2(220, _box.anchoredPosition.y);
        yield return new WaitForSeconds(delay);
        
        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 0, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((value) =>
        {
            _box.anchoredPosition = new Vector2(value, _box.anchoredPosition.y);
        });

        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 1, 0.5f).setEase(LeanTweenType.easeInOutQuad);

        yield return new WaitForSeconds(0.5f);
        _isPlayEffect = false;
        HudManager._this.IsEffectDoing = false;
    }
}
