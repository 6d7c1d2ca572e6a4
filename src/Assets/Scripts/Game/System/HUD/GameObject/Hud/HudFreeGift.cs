/*
 * Shows the free-gift chest. ConfigValue picks the reward row for the saved _count from the
 * FreeGift sheet, shows its coin or star value, and applies COLLECT or COOL_DOWN visuals. During
 * cool-down, a once-per-second timer on HudController.Instance watches _timeNext. When it runs
 * out, the timer sets the saved state to COLLECT, logs the analytics event and reconfigures. Once
 * the cool-down is over, OnButtonOpen requests a rewarded video, or opens the reward directly for
 * premium saves. CompleteViewAds and CancelViewAds handle the two outcomes of the video. InHud and
 * OutHud tween the box between x -220 and -23 with DOTween.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudFreeGift : MonoBehaviour
{
    // Lắp dữ liệu từ sheet FileSkyDance_FreeGift_SheetTime
    // 0 : COIN     1 : STAR
    public RectTransform _box;

    public RectTransform _rectOpenNow;
    public RectTransform _rectBackIn;
    public Text _timeBack;
    public CanvasGroup _alpha;
    private bool _isPlayEffect;

    public Image _chest;
    public GameObject _partical;
    public Image _iconCoin, _iconStar;
    public Text _valueCoin, _valueStar;

    public RectTransform _rectCoin, _rectStar;
    public Text _title;

    [Header("Data")]
    public Sprite _freeCoin, _freeGift;
    public Color _color;

    // Coroutine
    private Coroutine _coroutineCoolDown;

    /// <summary>
    /// Last computed remaining cool-down; OnButtonOpen reads it to decide whether a tap counts.
    /// </summary>
    private TimeSpan _timeCoolDown;

    void Start()
    {
        _isPlayEffect = false;
    }

    // Init : Sinh ra lần đầu vào game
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
        SaveGame.FreeGift _FreeGift = SaveGame._this.dataSaveDetail._freeGift;
        _chest.color = Color.white;
        _iconCoin.color = Color.white;
        _iconStar.color = Color.white;
        _valueCoin.color = _color;
        _valueStar.color = _color;
        _partical.SetActive(true);
        // Wraps the reward index: with totalData 5, a saved _count of 5 becomes 0. The save data
        // is changed in place.
        if (_FreeGift._count >= GameDesign.Instance._FileSkyDance_FreeGift._SheetTime.totalData)
        {
            _FreeGift._count = 0;
        }
        GameDesign.FileSkyDance_FreeGift.SheetTime.PropertyDetail _property = GameDesign.Instance._FileSkyDance_FreeGift._SheetTime._propertyDetail[_FreeGift._count];
        _FreeGift._value = _property.value;
        // reward_type 0 shows the coin row and sprite; any other value shows the star row.
        if (_property.reward_type == 0)
        {
            _chest.sprite = _freeCoin;
            _valueCoin.text = _FreeGift._value.ToString("n0");
            _rectCoin.gameObject.SetActive(true);
            _rectStar.gameObject.SetActive(false);
        }
        else
        {
            _chest.sprite = _freeGift;
            _valueStar.text = _FreeGift._value.ToString("n0");
            _rectCoin.gameObject.SetActive(false);
            _rectStar.gameObject.SetActive(true);
        }
        _chest.SetNativeSize();

        _title.text = "Next Bonus";

        // States other than COLLECT and COOL_DOWN get only the base visuals and the "Next Bonus"
        // title, and the button is left as it was.
        if (_FreeGift._state == SaveGame.FreeGift.Status.COLLECT)
        {
            _rectBackIn.gameObject.SetActive(false);
            _rectOpenNow.gameObject.SetActive(true);
            GetComponent<Button>().interactable = true;
            _title.text = "Playing Bonus";
        }
        else
        {
            if (_FreeGift._state == SaveGame.FreeGift.Status.COOL_DOWN)
            {
                _rectBackIn.gameObject.SetActive(true);
                _rectOpenNow.gameObject.SetActive(false);
                GetComponent<Button>().interactable = false;
                _timeCoolDown = _FreeGift._timeNext - DateTime.Now;
                
                // An expired cool-down switches the save to COLLECT, logs the event and calls
                // ConfigValue once more. The second pass takes the COLLECT branch, so it does not
                // recurse again.
                if (_timeCoolDown.TotalSeconds <= 0)
                {
                    if (_FreeGift._state != SaveGame.FreeGift.Status.COLLECT)
                    {
                        _FreeGift._state = SaveGame.FreeGift.Status.COLLECT;
                        Firebase_Analytics.Analytics_video_ads_free_gift_init();
                        ConfigValue();
                    }
                }
                else
                {
                    // Still waiting: the chest is grayed, icons and values are at half alpha, and
                    // particles are off.
                    _chest.color = Color.gray;

                    Color color = Color.white;
                    color.a = 0.5f;
                    _iconCoin.color = color;
                    _iconStar.color = color;

                    color = _color;
                    color.a = 0.5f;
                    _valueCoin.color = color;
                    _valueStar.color = color;

                    _partical.SetActive(false);
                    
                    if (_coroutineCoolDown != null)
                    {
                        HudController.Instance.StopCoroutine(_coroutineCoolDown);
                    }
                    // The old timer is stopped first, so only one runs.
                    _coroutineCoolDown = HudController.Instance.StartCoroutine(UpdateTimeCoolDown());
                }
            }
        }
    }

    /// <summary>
    /// Unlike the daily-bonus timer, this one updates the text before waiting, so the time shows at
    /// once.
    /// </summary>
    IEnumerator UpdateTimeCoolDown()
    {
        while (true)
        {
            _timeCoolDown = SaveGame._this.dataSaveDetail._freeGift._timeNext - DateTime.Now;
            
            if (SaveGame._this.dataSaveDetail._freeGift._state == SaveGame.FreeGift.Status.COOL_DOWN)
            {
                // Example: 45 minutes left gives TotalHours 0.75, so the text reads 00:45:00.
                if (_timeCoolDown.TotalHours > 0)
                {
                    _timeBack.text = string.Format("{0:D2}:{1:D2}:{2:D2}", _timeCoolDown.Hours, _timeCoolDown.Minutes, _timeCoolDown.Seconds);
                }
                else
                {
                    _timeBack.text = string.Format("{0:D2}:{1:D2}", _timeCoolDown.Minutes, _timeCoolDown.Seconds);
                }
            }
            // On expiry it makes the same switch as ConfigValue, then exits. The ConfigValue call
            // does not restart the timer, because the state is now COLLECT.
            if (_timeCoolDown.TotalSeconds <= 0 && SaveGame._this.dataSaveDetail._freeGift._state != SaveGame.FreeGift.Status.COLLECT)
            {
                SaveGame._this.dataSaveDetail._freeGift._state = SaveGame.FreeGift.Status.COLLECT;
                Firebase_Analytics.Analytics_video_ads_free_gift_init();
                ConfigValue();
                break;
            }
            yield return new WaitForSecondsRealtime(1f);
        }
    }

    public void CompleteViewAds()
    {
        HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Free_Gift, 0f);
    }

    /// <summary>
    /// Re-enables the button that OnButtonOpen disabled before the video.
    /// </summary>
    public void CancelViewAds()
    {
        GetComponent<Button>().interactable = true;
    }

    public void OnButtonOpen()
    {
        // The single & means CheckDoneEffecctMainMenu(true) is evaluated even while _isPlayEffect
        // is true.
        if (!_isPlayEffect & HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            Debug.Log("Show Time : " + _timeCoolDown.Hours.ToString() + " : " + _timeCoolDown.Minutes.ToString() + " : " + _timeCoolDown.Seconds.ToString());
            // Passes when under one second remains, or the time is negative; for example, 0.4 s
            // left has all three parts at 0.
            if (_timeCoolDown.Hours < 1 && _timeCoolDown.Minutes < 1 && _timeCoolDown.Seconds < 1)
            {
                CharacterSoundPlay._this.PlaySoundButton();
                // Disabled to block repeat taps; CancelViewAds turns it back on.
                GetComponent<Button>().interactable = false;
                Firebase_Analytics.Analytics_video_ads_free_gift_click();
                if (!SaveGame._this.dataSaveDetail.isPremium)
                {
                    // Xem quảng cáo
                    HudController.Instance.ShowVideoAds(HudController.TypeAds.FreeGift);
                }
                else
                {
                    // Không cần xem quảng cáo
                    HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Free_Gift, 0f);
                }
            }
        }
    }

    /// <summary>
    /// Ends with the gameObject inactive, so InHud ignores calls until something reactivates it.
    /// </summary>
    public void OutHud()
    {
        if (!_isPlayEffect && gameObject.activeSelf)
        {
            _isPlayEffect = true;
            _alpha.DOFade(0f, 0.5f).SetEase(Ease.InOutQuad);
            _box.DOAnchorPosX(-220, 0.5f).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                _isPlayEffect = false;
                gameObject.SetActive(false);
            });
        }
        return;
    }

    /// <summary>
    /// Refreshes the data, then starts from x -220 and alpha 0, waits delay, and fades in while
    /// sliding to -23 over 0.5 s. The end of the fade sets the button interactable. The end of the
    /// slide clears both busy flags and calls SetDoneAppear only when Free_Gift is the current
    /// appear type.
    /// </summary>
    public void InHud(float delay)
    {
        if (!_isPlayEffect && gameObject.activeSelf)
        {
            ConfigValue();
            _isPlayEffect = true;
            HudManager._this.IsEffectDoing = true;
            _alpha.alpha = 0;
            _box.anchoredPosition = new Vector2(-220, _box.anchoredPosition.y);
            _alpha.DOFade(1f, 0.5f).SetDelay(delay).OnComplete(() =>
            {
                GetComponent<Button>().interactable = true;
            });
            _box.DOAnchorPosX(-23f, 0.5f).SetDelay(delay).SetEase(Ease.InOutQuad).OnComplete(() =>
            {
                _isPlayEffect = false;
                if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Free_Gift)
                {
                    HudController.Instance.SetDoneAppear();
                }
                HudManager._this.IsEffectDoing = false;
            });
        }
    }
}
