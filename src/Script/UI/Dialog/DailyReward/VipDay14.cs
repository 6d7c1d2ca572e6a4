/*
 * Drives a VIP day-14 reward button. Config reads the saved VIP-14 state and styles the button as
 * claimable (active icon, yellow animated base, glow) or as counting down (lock icon, gray base,
 * timer shown). PlayIn and PlayOut tween the button between y 130 and y 28, and SetActive snaps it
 * into place or hides it. OnButton opens the VIP reward only while the state is active, and
 * UpdateTime writes the countdown label.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class VipDay14 : MonoBehaviour
{
    public RectTransform _button;
    public Image _icon;
    public Image _base;
    public Text _time;
    public RectTransform _glow;

    public Sprite _backPackLock;
    public Sprite _backPackActive;

    /// <summary>
    /// Any state other than _ACTIVE or _COUNT_DOWN leaves every widget as it was.
    /// </summary>
    public void Config()
    {
        if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 ==
            SaveGame.DailyReward.State._ACTIVE)
        {
            _time.gameObject.SetActive(false);
            _icon.sprite = _backPackActive;
            _base.color = Color.yellow;
            _base.GetComponent<Animator>().enabled = true;
            _base.GetComponent<Animator>().Play(0);
            _button.GetComponent<Button>().interactable = true;
            _glow.gameObject.SetActive(true);
        }
        else if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 ==
                 SaveGame.DailyReward.State._COUNT_DOWN)
        {
            _time.gameObject.SetActive(true);
            _icon.sprite = _backPackLock;
            _base.color = Color.gray;
            _base.GetComponent<Animator>().enabled = false;
            _button.GetComponent<Button>().interactable = false;
            _glow.gameObject.SetActive(false);
        }
    }
    
    public void PlayIn()
    {
        Config();
        _button.gameObject.SetActive(true);
        _button.anchoredPosition = new Vector2(280, 130);
        // Slides from y 130 down to the resting y 28 over 0.5 s with an OutBack overshoot, and the
        // button is made interactable once the slide ends.
        _button.DOAnchorPosY(28, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            _button.GetComponent<Button>().interactable = true;
        });
    }

    public void PlayOut()
    {
        _button.anchoredPosition = new Vector2(280, 28);
        _button.DOAnchorPosY(130, 0.5f).SetEase(Ease.OutBack).OnComplete(() =>
        {
            // Hiding through SetActive(false) also makes the button non-interactable and runs
            // Config again.
            SetActive(false);
        });
    }

    public void SetActive(bool value)
    {
        _button.gameObject.SetActive(value);
        _button.GetComponent<Button>().interactable = value;
        if (value)
        {
            // Showing the button snaps it straight to the resting position without any tween.
            _button.anchoredPosition = new Vector2(280, 28);
        }
        Config();
    }

    public void OnButton()
    {
        // The reward opens only when the HUD controller reports that its main-menu effect is done
        // and the saved state is still _ACTIVE.
        if(HudController.Instance.CheckDoneEffecctMainMenu(true))
       {
           if (SaveGame._this.dataSaveDetail._dailyReward._stateVip14 ==
               SaveGame.DailyReward.State._ACTIVE)
           {
               HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Vip, 0);
           }
       }
    }

    public void UpdateTime(TimeSpan time)
    {
        // TimeSpan.Hours leaves out whole days, so 1 day 3 h 5 min 9 s is shown as "03:05:09".
        _time.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
    }
    
}
