/*
 * Daily-challenge effect: Init picks an icon from the saved daily quest index and empties the
 * cooldown fill, then UpdateDaily sets the fill and the distance-to-unlock text.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectDailyChallenge : EffectInstant
{
	public Image _coolDown;

	public Image _icon;

	public Sprite[] _spriteIcon;

	public void Init(int day)
	{
		// Indexes 0 and 1 map to sprite 0, 2 and 3 to sprite 1, and any other value to sprite 2.
		switch (SaveGame._this.dataSaveDetail.dailyQuest.CurrentIndex)
		{
		case 0:
			_icon.sprite = _spriteIcon[0];
			break;
		case 1:
			_icon.sprite = _spriteIcon[0];
			break;
		case 2:
			_icon.sprite = _spriteIcon[1];
			break;
		case 3:
			_icon.sprite = _spriteIcon[1];
			break;
		default:
			_icon.sprite = _spriteIcon[2];
			break;
		}
		_icon.SetNativeSize();
		_coolDown.fillAmount = 0f;
	}

	public void UpdateDaily(double dist, float val)
	{
		_coolDown.fillAmount = val;
		_txtUnlock.text = $"run {dist}ft to unlock Today's Chest";
	}
}
