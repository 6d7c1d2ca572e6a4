/*
 * Drives the main menu daily reward button. It shows the current day (the saved index plus one)
 * and either a ready state or a countdown, and slides its box in or out with DOTween. An
 * _isPlayEffect flag makes InHud and OutHud ignore calls while a tween runs, and a tap opens the
 * daily info board when the HUD allows it.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class HudDailyRewardCollect : MonoBehaviour 
{
	public Button _button;
	public RectTransform _box;
	public Text timeInfo;
	public Text _textDay;
	private bool _isPlayEffect;
	// Use this for initialization
	void Start () {
		_isPlayEffect = false;
	}

	/// <summary>
	/// With effectMove the values are refreshed as part of a slide-in after a 0.5 s delay;
	/// otherwise they are refreshed in place.
	/// </summary>
	public void Init(bool effectMove)
	{
		if (effectMove)
			InHud(0.5f);
		else
			ConfigValue();
	}

    public void UpdateTimeCoolDown(System.TimeSpan time)
    {
        // Writes two digits each for hours, minutes and seconds, so 1 h 5 m 9 s becomes 01:05:09.
        // Whole days are dropped, because Hours is the 0-23 part.
        timeInfo.text = string.Format("{0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
    }

	public void ConfigValue()
	{
		var _dailyReward = SaveGame._this.dataSaveDetail._dailyReward;
        _textDay.text = "Day " + (SaveGame._this.dataSaveDetail._dailyReward._day+1).ToString();

		if(_dailyReward._state == SaveGame.DailyReward.State._ACTIVE)
		{
			timeInfo.gameObject.SetActive(false);

		}
		else if(_dailyReward._state == SaveGame.DailyReward.State._COUNT_DOWN)
		{
			timeInfo.gameObject.SetActive(true);
            UpdateTimeCoolDown (GameManagerConrol.Instance._timeSpanDailyReward);
		}
	}

	public void OnButtonOpen()
	{
		if (HudController.Instance._canTouchShop && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            HudController.Instance.LoadDailyInfo(0f);
		}
	}

	public void OutHud()
	{
		if (_isPlayEffect == false)
		{
			_isPlayEffect = true;
			_box.DOAnchorPosX(-220f,.5f).SetEase(Ease.InOutQuad);
			_button.GetComponent<CanvasGroup>().alpha = 1f;
			_button.GetComponent<CanvasGroup>().DOFade(0, .5f).SetEase(Ease.InOutQuad).OnComplete(() =>
				{
					_button.gameObject.SetActive(false);
					_isPlayEffect = false;
                    // Once the reward is COMPLETE, the faded button is destroyed and
                    // HudController's reference is cleared.
                    if (SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._COMPLETE)
                    {
                        if (HudController.Instance._hudDailyRewardCollect != null)
                        {
                            Destroy(HudController.Instance._hudDailyRewardCollect.gameObject);
                            HudController.Instance._hudDailyRewardCollect = null;
                        }
                    }
                });
		}
	}

	public void InHud(float delay)
	{
		if (_isPlayEffect == false)
		{
			ConfigValue();
			// IsEffectDoing stays true until the fade-in completes.
			HudManager._this.IsEffectDoing = true;
			_isPlayEffect = true;
			_button.GetComponent<CanvasGroup>().alpha = 0;
			_box.anchoredPosition = new Vector2(-220,_box.anchoredPosition.y);
			_box.DOAnchorPosX(-23.0f,.5f).SetEase(Ease.InOutQuad).SetDelay(delay);
			_button.GetComponent<CanvasGroup>().DOFade(1, .5f).SetEase(Ease.InOutQuad).SetDelay(delay).OnComplete(() =>
				{
					_isPlayEffect = false;
					// SetDoneAppear is reported only when the current appearance type is None.
					if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.None)
				{
					HudController.Instance.SetDoneAppear();
				}
					HudManager._this.IsEffectDoing = false;
				});
		}
	}
}
