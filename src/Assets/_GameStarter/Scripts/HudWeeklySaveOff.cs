/*
 * Shows a weekly sale banner for one dancer. ConfigValue reads the discounted dancer from the
 * saved weekly event, fills in its avatar and name, and writes the time left. InHud and OutHud
 * slide the box between x = 220 and 0 while fading its CanvasGroup, and _isPlayEffect keeps the
 * two from overlapping. On Sundays a countdown coroutine runs on HudController and ticks every
 * second. GetPrice applies the discount only to the banner's dancer.
 */
using System.Collections;
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using DG.Tweening;
public class HudWeeklySaveOff : MonoBehaviour
{
    /// <summary>
    /// True while an in or out tween runs; InHud, OutHud and OnButtonClick do nothing while it is
    /// set.
    /// </summary>
    bool _isPlayEffect;
    public Image _iconChar;
    public Text _charName;
    public RectTransform _box;
    /// <summary>
    /// A value below 0 from GetCharBonus means no dancer is on sale; GetPrice compares dancer
    /// indices against this.
    /// </summary>
    [HideInInspector] public int _charSaveOff;
    public Text _timeEnd;
    public SpriteAtlas SpriteAvatarCircle;
    public TimeSpan _timeSpan;
    /// <summary>
    /// The countdown coroutine started on HudController, kept so a restart or OutHud can stop the
    /// previous one.
    /// </summary>
    public Coroutine _coroutine;
    void Start()
    {
        _isPlayEffect = false;
        _coroutine = null;
    }
    public void Init(bool Appear)
    {
        if (Appear)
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
        _charSaveOff = SaveGame._this.dataSaveDetail._weeklyEvent.GetCharBonus();
        // Any negative index hides the banner, and the time text is still refreshed afterwards.
        if (_charSaveOff > -1)
        {
            _iconChar.sprite = HudAvatarCharacter.SetSpriteAvatar(_charSaveOff, 0, SpriteAvatarCircle);
            _charName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_charSaveOff].name;
        }
        else
        {
            gameObject.SetActive(false);
        }
        GetTimeEnd();
    }
    void GetTimeEnd()
    {
        // End time minus now; a zero or negative span means the event has ended, which sends
        // control back to ConfigValue to reload the bonus dancer.
        _timeSpan = SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now;
        _timeEnd.text = GetStringTime(_timeSpan);
        if (_timeSpan.TotalSeconds <= 0)
        {
            ConfigValue();
        }
    }
    #region HUD Event
    public void OutHud()
    {
        if (_isPlayEffect == false && gameObject.activeSelf)
        {
            _isPlayEffect = true;
            _box.DOAnchorPosX(220, 0.5f).SetEase(Ease.InOutQuad);
            gameObject.GetComponent<CanvasGroup>().alpha = 1;
            // Alpha is forced to 1 so the fade always starts from fully visible.
            gameObject.GetComponent<CanvasGroup>().DOFade(0, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                gameObject.gameObject.SetActive(false);
                _isPlayEffect = false;
                // Once the weekly offer is bought the banner is not reused: its countdown is
                // stopped, and the instance registered on HudController is destroyed and its
                // reference cleared.
                if (SaveGame._this.dataSaveDetail._weeklyEvent._bough)
                {
                    if (_coroutine != null)
                    {
                        HudController.Instance.StopCoroutine(_coroutine);
                    }
                    if (HudController.Instance._hudWeeklySaveOff != null)
                    {
                        Destroy(HudController.Instance._hudWeeklySaveOff.gameObject);
                        HudController.Instance._hudWeeklySaveOff = null;
                    }
                    
                }
            });
        }
    }
    public void InHud(float delay)
    {
        if (_isPlayEffect == false && gameObject.activeSelf)
        {
            // Content is filled before the fade starts, so the banner never fades in showing old
            // text.
            ConfigValue();
            // IsEffectDoing stays true until the fade completes, which tells HudManager that a HUD
            // animation is running.
            HudManager._this.IsEffectDoing = true;
            _isPlayEffect = true;
            gameObject.GetComponent<CanvasGroup>().alpha = 0;
            // The box starts 220 units to the right and invisible, then slides to x = 0 and fades
            // in over 0.5 s after the delay.
            _box.anchoredPosition = new Vector2(220, _box.anchoredPosition.y);
            _box.DOAnchorPosX(0, 0.5f).SetEase(Ease.InOutQuad).SetDelay(delay);
            gameObject.GetComponent<CanvasGroup>().DOFade(1, 0.5f).SetEase(Ease.InOutQuad).SetDelay(delay).OnComplete(() =>
            {
                _isPlayEffect = false;
                // Appearance is reported done only when HudController's current entry is Save_Off.
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Save_Off)
                {
                    HudController.Instance.SetDoneAppear();
                }
                HudManager._this.IsEffectDoing = false;
            });
        }
    }
    public void OnButtonClick()
    {
        if (_isPlayEffect == false && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            // Flags that the Dancers screen was opened from this banner before the main menu
            // handles the button.
            HudController.Instance.formSaveOff=true;
            HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
        }
    }
    // The coins of dancer `index` at `price`: coin_sale_off percent off while the banner shows it on sale and it isn't bought.
    public static int GetPrice(int index, int price)
    {
        HudWeeklySaveOff banner = HudController.Instance._hudWeeklySaveOff;
        if (banner == null || banner._charSaveOff != index || SaveGame._this.dataSaveDetail._weeklyEvent._bough) return price;
        // Integer math truncates. With coin_sale_off 30, a price of 1000 gives 1000 * 70 / 100 =
        // 700, and 999 gives 699.
        return price * (100 - GameDesign.Instance._FileSkyDance_WeeklySaleOff._SheetSaleOff._propertyDetail[0].coin_sale_off) / 100;
    }
    #endregion

    #region Private function

    string GetStringTime(TimeSpan time)
    {
        string s = "Ends in: ";
        int leftDay = 0;
        // On Sunday it shows hours and minutes, or minutes and seconds once Hours is 0. For
        // example, 5h 7m gives "Ends in: 05h 07m" and 4m 9s gives "Ends in: 04m 09s". It also
        // restarts the per-second countdown, which is owned by HudController rather than this
        // banner.
        if (System.DateTime.Now.DayOfWeek == System.DayOfWeek.Sunday)
        {
            if (time.Hours > 0)
            {
                s = string.Format("Ends in: {0:D2}h {1:D2}m", time.Hours, time.Minutes);
            }
            else
                s = string.Format("Ends in: {0:D2}m {1:D2}s", time.Minutes, time.Seconds);
            if (_coroutine != null)
            {
                HudController.Instance.StopCoroutine(_coroutine);
            }
          
            _coroutine = HudController.Instance.StartCoroutine(UpdateTimeCoolDown());
        }
        else
        {
            // On other days it adds 1 to the truncated total days: 2.3 days shows "3 DAYS" and 0.5
            // shows "1 DAYS".
            leftDay = (int)(time.TotalDays) + 1;
            s = string.Format("Ends in: {0} DAYS", leftDay);
        }
        return s;
    }
    /// <summary>
    /// Waits in real time, so time scale does not slow the countdown. The label is rewritten only
    /// while the special event's state is not CLOSE.
    /// </summary>
    IEnumerator UpdateTimeCoolDown()
    {
        while (true)
        {
            _timeSpan = SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - DateTime.Now;
            if (SaveGame._this.dataSaveDetail._specialEvent._state != SaveGame.SpecialEvent.Status.CLOSE)
            {
                if (_timeSpan.Hours > 0)
                {
                    _timeEnd.text = string.Format("Ends in: {0:D2}h {1:D2}m", _timeSpan.Hours, _timeSpan.Minutes);
                }
                else
                    _timeEnd.text = string.Format("Ends in: {0:D2}m {1:D2}s", _timeSpan.Minutes, _timeSpan.Seconds);
            }

            // When time runs out, it reloads the banner through ConfigValue and leaves the loop.
            if (_timeSpan.TotalSeconds <= 0)
            {
                ConfigValue();
                break;
            }
            yield return new WaitForSecondsRealtime(1);
        }
    }

    #endregion
}
