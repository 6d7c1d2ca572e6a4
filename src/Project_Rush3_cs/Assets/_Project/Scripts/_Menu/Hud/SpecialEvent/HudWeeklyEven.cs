/*
 * Drives the weekly special-event button in the menu. ConfigValue reads the saved event state and
 * shows one of three panels. ACTIVE or FREEE shows the open panel with the bonus character or pet
 * for the event week; START shows the start panel with an unlock hint; any other state shows the
 * close panel. It then stores the time left until the saved end time in GameManagerConrol and
 * formats it. GetStringTime and UpdateTimeCoolDown write that span either to an ends-in label or
 * to the close panel's hour, minute and second fields. InHud, OutHud and BackEvent run DOTween
 * fades and scales guarded by _isPlayEffect.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class HudWeeklyEven : MonoBehaviour
{
	private bool _isPlayEffect;

	public Image _iconChar;

	public Text _charName;

	public int _charBonus;

	public int _PetBonus;

	public Text _strTimeEnd;

	public RectTransform _open;

	public RectTransform _close;

	public RectTransform _start;

	public Text _hClose;

	public Text _mClose;

	public Text _sClose;

	public Text _strStartEvent;

	public Button _button;

	public SpriteAtlas SpriteCharactersAvatarCircle;

	public SpriteAtlas SpritePetsAvatarCircle;

	private void Start()
	{
		_isPlayEffect = false;
		// Replaces any inspector-assigned _button with the Button on this object.
		_button = base.gameObject.GetComponent<Button>();
		if (DeviceSpecific.IphoneX())
		{
			base.gameObject.transform.localPosition = new Vector2(0f, 60f);
		}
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

	public int GetCharBonus(int week)
	{
		// Stores the bonus character id of the given week row in _charBonus; ConfigValue treats -1
		// as "no character bonus".
		_charBonus = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[week].character_id;
		return _charBonus;
	}

	public int GetPetBonus(int week)
	{
		_PetBonus = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[week].pet_id;
		return _PetBonus;
	}

	public void ConfigValue()
	{
		// IsEnable runs before _state is read, so the checks below see whatever state it leaves.
		SaveGame._this.dataSaveDetail._specialEvent.IsEnable();
		if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE || SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.FREEE)
		{
			_open.gameObject.SetActive(value: true);
			_close.gameObject.SetActive(value: false);
			_start.gameObject.SetActive(value: false);
			_button.interactable = true;
			GetCharBonus(SaveGame._this.dataSaveDetail._specialEvent._week);
			GetPetBonus(SaveGame._this.dataSaveDetail._specialEvent._week);
			// The character bonus takes priority, and the pet is shown only when the week's
			// character id is -1. If both are -1, the name and icon keep their previous values.
			if (_charBonus != -1)
			{
				_charName.text = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_charBonus].name;
				_iconChar.sprite = HudAvatarCharacter.SetSpriteAvatar(_charBonus, 0, SpriteCharactersAvatarCircle);
			}
			else if (_PetBonus != -1)
			{
				_charName.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[_PetBonus].name;
				_iconChar.sprite = HudPetShop.SetSpriteAvatar(_PetBonus, SpritePetsAvatarCircle);
			}
		}
		else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.START)
		{
			_open.gameObject.SetActive(value: false);
			_close.gameObject.SetActive(value: false);
			_start.gameObject.SetActive(value: true);
			_strStartEvent.fontSize = 18;
			_strStartEvent.text = "REACH INTERMEDIATE AREA IN MARS SKYLAND TO UNLOCK THIS EVENT";
			_button.interactable = false;
		}
		else
		{
			_button.interactable = false;
			_open.gameObject.SetActive(value: false);
			_close.gameObject.SetActive(value: true);
			_start.gameObject.SetActive(value: false);
		}
		// The countdown is recomputed and stored in GameManagerConrol unless the event is in START
		// or its free sub-state is FREEE.
		if (SaveGame._this.dataSaveDetail._specialEvent._state != SaveGame.SpecialEvent.Status.START && SaveGame._this.dataSaveDetail._specialEvent._stateFree != SaveGame.SpecialEvent.Status.FREEE)
		{
			GameManagerConrol.Instance._timeSpecialEvent = SaveGame._this.dataSaveDetail._specialEvent._timeEnd - DateTime.Now;
			GetStringTime(GameManagerConrol.Instance._timeSpecialEvent);
		}
	}

	private void GetTimeEnd()
	{
	}

	public void OutHud(bool playEvent)
	{
		// Ignored while another tween is running or when the object is already inactive.
		if (!_isPlayEffect && base.gameObject.activeSelf)
		{
			if (playEvent)
			{
				HudController.Instance.LoadHudEventPlaying();
				_isPlayEffect = true;
				// For entering the event, the button fades out and grows to 5x over 0.75 s, then
				// deactivates; BackEvent later runs this in reverse from scale 5.
				base.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.75f).SetEase(Ease.OutQuart);
				base.transform.DOScale(new Vector3(5f, 5f, 5f), 0.75f).SetEase(Ease.OutQuart).OnComplete(delegate
				{
					_button.interactable = false;
					_isPlayEffect = false;
					base.gameObject.SetActive(value: false);
				});
			}
			else
			{
				_isPlayEffect = true;
				// Alpha is forced to 1 so the 0.35 s fade always starts from fully visible.
				base.transform.GetComponent<CanvasGroup>().alpha = 1f;
				base.transform.GetComponent<CanvasGroup>().DOFade(0f, 0.35f).OnComplete(delegate
				{
					_button.interactable = false;
					_isPlayEffect = false;
					base.gameObject.SetActive(value: false);
				});
			}
		}
	}

	public void InHud(float delay)
	{
		if (!_isPlayEffect && base.gameObject.activeSelf)
		{
			ConfigValue();
			_isPlayEffect = true;
			// Scale is reset to 1, since the play-event exit leaves it at 5.
			base.transform.localScale = new Vector2(1f, 1f);
			HudManager._this.IsEffectDoing = true;
			base.transform.GetComponent<CanvasGroup>().alpha = 0f;
			base.transform.GetComponent<CanvasGroup>().DOFade(1f, 0.5f).SetDelay(delay)
				.OnComplete(delegate
				{
					_button.interactable = true;
					_isPlayEffect = false;
					// Reports completion only when HudController is waiting on the event entry to
					// appear.
					if (HudController.Instance._currentTypeAppear == HudController.TypeAppear.Event_Main)
					{
						HudController.Instance.SetDoneAppear();
					}
					HudManager._this.IsEffectDoing = false;
				});
		}
	}

	public void OnButtonClick()
	{
		if (!_isPlayEffect && SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE && HudController.Instance.CheckDoneEffecctMainMenu())
		{
			OutHud(playEvent: true);
			HudController.Instance.ShowAdsPopup();
		}
	}

	public void GetStringTime(TimeSpan time)
	{
		if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE)
		{
			int days = 0;
			// On Sundays the label shows hours and minutes, or minutes and seconds under an hour.
			// Other days show whole days: 1 is added to the truncated TotalDays, so 2.3 days shows
			// "3 DAYS", and so does exactly 2.0.
			if (DateTime.Now.DayOfWeek == DayOfWeek.Sunday)
			{
				if (time.Hours > 0)
				{
					_strTimeEnd.text = $"Ends in: {time.Hours:D2}h {time.Minutes:D2}m";
				}
				else
				{
					_strTimeEnd.text = $"Ends in: {time.Minutes:D2}m {time.Seconds:D2}s";
				}
				UpdateTimeCoolDown(time);
			}
			else
			{
				days = (int)time.TotalDays + 1;
				_strTimeEnd.text = $"Ends in: {days} DAYS";
			}
		}
		else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
		{
			UpdateTimeCoolDown(time);
		}
	}

	public void UpdateTimeCoolDown(TimeSpan timeSpanEnd)
	{
		if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.START || SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.FREEE)
		{
			return;
		}
		if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.ACTIVE)
		{
			// Hours excludes whole days, so a span of 1 day 0 h 20 min takes the
			// minutes-and-seconds form.
			if (timeSpanEnd.Hours > 0)
			{
				_strTimeEnd.text = $"Ends in: {timeSpanEnd.Hours:D2}h {timeSpanEnd.Minutes:D2}m";
			}
			else
			{
				_strTimeEnd.text = $"Ends in: {timeSpanEnd.Minutes:D2}m {timeSpanEnd.Seconds:D2}s";
			}
		}
		else if (SaveGame._this.dataSaveDetail._specialEvent._state == SaveGame.SpecialEvent.Status.CLOSE)
		{
			// In the CLOSE state the three close-panel fields are filled instead of the ends-in
			// label.
			_hClose.text = $"{timeSpanEnd.Hours:D2}";
			_mClose.text = $"{timeSpanEnd.Minutes:D2}";
			_sClose.text = $"{timeSpanEnd.Seconds:D2}";
		}
	}

	public void BackEvent()
	{
		// Reverses the play-event exit. The button starts at scale 5 and alpha 0 and returns to
		// scale 1 and alpha 1 over 0.5 s, and only then is the button re-enabled.
		base.gameObject.transform.localScale = new Vector3(5f, 5f, 5f);
		base.gameObject.GetComponent<CanvasGroup>().alpha = 0f;
		_isPlayEffect = true;
		HudManager._this.IsEffectDoing = true;
		float duration = 0.5f;
		base.transform.GetComponent<CanvasGroup>().DOFade(1f, duration).SetEase(Ease.OutQuart);
		base.transform.DOScale(Vector3.one, duration).SetEase(Ease.OutQuart).OnComplete(delegate
		{
			HudManager._this.IsEffectDoing = false;
			_button.interactable = true;
			_isPlayEffect = false;
		});
	}
}
