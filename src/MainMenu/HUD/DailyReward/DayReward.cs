/*
 * Holds the image, text and button references for one daily reward slot, which DailyRewardView
 * toggles and fills.
 */
using UnityEngine;
using UnityEngine.UI;

public class DayReward : MonoBehaviour 
{
	public Image _icon;
	public Image _check;
	public Image _dark;
	public Image _boxNumber;
	public Image _sellect;
	public Text _value;
	public Button _btClame;
	
	public void OnButtonClame(int day)
	{
		Debug.Log ("<>==## Clame Daty: " + day);
		// Opens the daily reward chest only when the saved state is ACTIVE, and the day argument
		// is only logged.
		if(SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE)
		{
			CharacterSoundPlay._this.PlaySoundButton();
			HudController.Instance.LoadOpenReward(HudController.TypeOpenChest._Daily_Reward,0);
		}
	}
	void Start()
	{
        // Falls back to the Button on this object when none was assigned.
        if(_btClame == null){
            _btClame = transform.GetComponent<Button>();
        }
	}
}
