/*
 * Shows the current promotion banner in the menu and opens the promotion dialog when tapped.
 * ConfigValue reads the promotion type from the daily-flow or retention-flow save data. It then
 * fills the title, percent-off label, icon sprite, icon placement and countdown from
 * PromotionConfig and GameManagerConrol. Init and InHud both lead to ConfigValue, and _isDailyFlow
 * is stored so later refreshes read the same flow. _isPlayEffect, which the slide coroutines
 * raise, blocks the open button while it is set.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class HudStartPack : MonoBehaviour
{
	public SpriteAtlas _spriteAtlas;

	public Sprite _remove;

	public RectTransform _box;

	public Text _timeEnd;

	public CanvasGroup _alpha;

	private bool _isPlayEffect;

	public Text _title;

	public Text _txtOff;

	public Image _icon;

	public Image _bassOff;

	public PromotionConfig.Promotion _typePromo;

	/// <summary>
	/// Selects which save flow ConfigValue reads; both Init and ConfigValue overwrite it.
	/// </summary>
	private bool _isDailyFlow;

	private void Start()
	{
		_isPlayEffect = false;
	}

	public void Init(bool Appear, bool isDailyFlow)
	{
		_isDailyFlow = isDailyFlow;
		if (Appear)
		{
			InHud(0.5f);
		}
		else
		{
			ConfigValue(_isDailyFlow);
		}
	}

	public void ConfigValue(bool isDailyFlow)
	{
		_isDailyFlow = isDailyFlow;
		if (isDailyFlow)
		{
			_typePromo = SaveGame._this.dataSaveDetail._dailyFlow._typePromo;
		}
		else
		{
			_typePromo = SaveGame._this.dataSaveDetail._retentionFlow._typePromo;
		}
		// For None, every widget keeps its previous content, including the old icon and countdown.
		if (_typePromo == PromotionConfig.Promotion.None)
		{
			return;
		}
		// The enum value indexes PromotionConfig's detail array directly, so the array order has
		// to follow the enum order.
		PromotionConfig.PromotionDetail promotionDetail = PromotionConfig.Instance._promotionDetail[(int)_typePromo];
		// The badge is re-enabled on every call because the tripler/doubler branch below hides it.
		_bassOff.gameObject.SetActive(value: true);
		_title.text = promotionDetail._name;
		_txtOff.text = promotionDetail._percentOFF + "% OFF";
		if (_typePromo == PromotionConfig.Promotion.Best_Seller)
		{
			_icon.sprite = _spriteAtlas.GetSprite("backpack");
			SetPosSize(new Vector3(0f, -6f), new Vector3(1f, 1f, 1f));
		}
		else if (_typePromo == PromotionConfig.Promotion.Remove_Ads)
		{
			_icon.sprite = _remove;
			SetPosSize(new Vector3(0f, -6f), new Vector3(0.7f, 0.7f, 0.7f));
		}
		else
		{
			// For other promotions, the icon comes from the reward type that
			// GetMainValueRewardPromo writes to its out parameter.
			RewardDesign.RewardPromo type = RewardDesign.RewardPromo.Coin;
			RewardDesign.GetMainValueRewardPromo(_typePromo, 1, out type).ToString("n0");
			_icon.sprite = GetSpriteItem(type);
			SetPosSize(new Vector3(0f, -6f), new Vector3(0.4f, 0.4f, 0.4f));
			// Tripler and doubler promotions drop the percent badge and show a larger icon raised
			// to y = 9.
			if (_typePromo == PromotionConfig.Promotion.Coin_Tripler || _typePromo == PromotionConfig.Promotion.Star_Doubler)
			{
				_bassOff.gameObject.SetActive(value: false);
				SetPosSize(new Vector3(0f, 9f), new Vector3(0.6f, 0.6f, 0.6f));
			}
		}
		// Resets the icon rect to the sprite's pixel size, so the scales set above apply relative
		// to that size.
		_icon.SetNativeSize();
		UpdateTimeCoolDown(GameManagerConrol.Instance.GetTimeSpan(_typePromo));
	}

	private void SetPosSize(Vector3 pos, Vector3 size)
	{
		_icon.transform.localPosition = pos;
		_icon.transform.localScale = size;
	}

	public void UpdateTimeCoolDown(System.TimeSpan time)
	{
		// Only the Hours, Minutes and Seconds components are shown, so a span of 1 day 2 h 5 min
		// reads "End in 02:05:00".
		_timeEnd.text = string.Format("End in {0:D2}:{1:D2}:{2:D2}", time.Hours, time.Minutes, time.Seconds);
	}

	private Sprite GetSpriteItem(RewardDesign.RewardPromo type)
	{
		Sprite result = new Sprite();
		switch (type)
		{
		case RewardDesign.RewardPromo.Coin:
			result = _spriteAtlas.GetSprite("Coin");
			break;
		case RewardDesign.RewardPromo.Star:
			result = _spriteAtlas.GetSprite("Star");
			break;
		case RewardDesign.RewardPromo.Slo_mo:
			result = _spriteAtlas.GetSprite("slomo");
			break;
		case RewardDesign.RewardPromo.Coin_magnet:
			result = _spriteAtlas.GetSprite("coinmagnet");
			break;
		case RewardDesign.RewardPromo.Head_start:
			result = _spriteAtlas.GetSprite("headstart");
			break;
		case RewardDesign.RewardPromo.Score_doubler:
			result = _spriteAtlas.GetSprite("scoredoubler");
			break;
		case RewardDesign.RewardPromo.Coin_tripler:
			result = _spriteAtlas.GetSprite("cointripler");
			break;
		case RewardDesign.RewardPromo.Star_doubler:
			result = _spriteAtlas.GetSprite("stardoubler");
			break;
		}
		return result;
	}

	public void OnButtonOpen()
	{
		// The non-short-circuit & also calls CheckDoneEffecctMainMenu while an effect is playing;
		// the dialog opens only when both conditions hold.
		if (!_isPlayEffect & HudController.Instance.CheckDoneEffecctMainMenu())
		{
			CameraControl._this.EnableBlurCamera();
			CharacterSoundPlay._this.PlaySoundButton();
			HudController.Instance._typePromo = _typePromo;
			HudController.Instance.InitDialog(Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
			Firebase_Analytics.Analytics_special_offer_click();
		}
	}

	public void OutHud()
	{
	}

	public void InHud(float delay)
	{
		ConfigValue(_isDailyFlow);
	}

	private IEnumerator PlayOut()
	{
		_isPlayEffect = true;
		LeanTween.alphaCanvas(_alpha, 0f, 0.5f);
		// Slides the box to x = 220 while fading to alpha 0, then hides the whole object after 0.5
		// s.
		LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 220f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate(delegate(float val)
		{
			_box.anchoredPosition = new Vector2(val, _box.anchoredPosition.y);
		});
		yield return new WaitForSeconds(0.5f);
		_isPlayEffect = false;
		base.gameObject.SetActive(value: false);
	}

	private IEnumerator PlayIn(float delay)
	{
		_isPlayEffect = true;
		HudManager._this.IsEffectDoing = true;
		_alpha.alpha = 0f;
		// Starts from the off-screen x = 220 where PlayOut ends and returns to 0.
		// HudManager.IsEffectDoing stays true for the delay plus 0.5 s.
		_box.anchoredPosition = new Vector2(220f, _box.anchoredPosition.y);
		yield return new WaitForSeconds(delay);
		LeanTween.alphaCanvas(_alpha, 1f, 0.5f);
		LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 0f, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate(delegate(float val)
		{
			_box.anchoredPosition = new Vector2(val, _box.anchoredPosition.y);
		});
		yield return new WaitForSeconds(0.5f);
		_isPlayEffect = false;
		HudManager._this.IsEffectDoing = false;
	}
}
