/*
 * Shows the daily reward board. Start hides the board, blocks game start and fills every child
 * DayReward slot from the saved day and the design sheet, then slides and fades the board in. Exit
 * slides it out the other way, turns off the camera blur and lets the game start again. Slots
 * whose index mod 7 is 2 or 6 keep their own background and show shard rewards, and slot 13 can
 * flip between two VIP faces.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class DailyRewardView : MonoBehaviour {
	
	public CanvasGroup _canvasGroup; 
	public RectTransform _board; 
	/// <summary>
	/// SetConfig replaces this with the DayReward components found among the children, so its
	/// length follows the hierarchy, not 28.
	/// </summary>
	public DayReward [] _listDaily = new DayReward[28];
	public Sprite _basePass;
	public Sprite _baseActive;
	public Sprite _coin;
	public Sprite _star;
	public Sprite _slow;

	public Sprite _vip14_1;
	public Sprite _vip14_2;
	public Sprite _vip14_3;
	public Text _vip14_coin;
	public Text _vip14_star;
	public UnityEngine.U2D.SpriteAtlas SpriteAvatar;

	void Start()
	{
		InHud();
	}

	public void OnButtonExit()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		OutHud();
	}

	/// <summary>
	/// Must run before PlayIn, because the board has to start transparent and non-interactable, and
	/// game start stays blocked until PlayOut ends.
	/// </summary>
	void Init()
	{
		_board.GetComponent<CanvasGroup>().alpha = 0;
		_board.GetComponent<CanvasGroup>().interactable = false;
        _canvasGroup.alpha = 0;
		if(DeviceSpecific.IphoneX()){
			_board.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		}
		_listDaily = new DayReward[28];
		SetConfig();

		HudController.Instance.CanStartGame(false);
	}

	void InHud()
	{
		Init();
		StartCoroutine(PlayIn());
	}

	void OutHud()
	{
		StartCoroutine(PlayOut());
	}

	IEnumerator PlayIn()
	{
		var pos = _board.localPosition;
		// The board jumps to x = -300 and tweens to 0 while both canvas groups fade in, and input
		// is enabled only after 0.75 s.
		pos.x = -300;
		_board.localPosition = pos;
		LeanTween.moveLocalX(_board.gameObject, 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_canvasGroup, 1, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_board.GetComponent<CanvasGroup>(), 1, 0.75f).setEase(LeanTweenType.easeOutQuart);
		yield return new WaitForSeconds(0.75f);
		_board.GetComponent<CanvasGroup>().interactable = true;
	}

	IEnumerator PlayOut()
	{
		// Mirrors PlayIn toward x = 300, and HudController is notified only after the tween ends.
		CameraControl._this.DisableBlurCamera();
		var pos = _board.localPosition;
		pos.x = 300.0f;
		LeanTween.moveLocalX(_board.gameObject, pos.x, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_canvasGroup, 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_board.GetComponent<CanvasGroup>(), 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
		yield return new WaitForSeconds(0.75f);
		_board.GetComponent<CanvasGroup>().interactable = false;

        HudController.Instance.SetIn_Exit_Game ();
		HudController.Instance.CanStartGame(true);

		// SetDoneAppear is reported only when the board was opened by the claim-reward appearance.
		if(HudController.Instance._currentTypeAppear == HudController.TypeAppear.Claim_Reaward)
		{
			HudController.Instance.SetDoneAppear();
		}
	}

	public void SetConfig()
	{
		// Zero-based current day, so lower slots are passed, the equal slot is today and the rest
		// are upcoming.
		var pos = SaveGame._this.dataSaveDetail._dailyReward._day;
		_listDaily = GetComponentsInChildren<DayReward>();

		Color cl = Color.white;
		Color blank = Color.white;
		blank.a = 0;

		for(int i = 0 ; i < _listDaily.Length; i++)
		{
			_listDaily[i]._btClame.gameObject.SetActive(false);
			if(_listDaily[i]._sellect != null)
			{
				_listDaily[i]._sellect.gameObject.SetActive(false);
			}

			_listDaily[i]._check.gameObject.SetActive(false);
			_listDaily[i]._dark.gameObject.SetActive(false);
			if(i < pos)
			{
				// For example, with pos = 9, slots 0-8 get the check and the dark cover. Slot 9 is
				// today but keeps its own sprite, because 9 mod 7 = 2.
				if (i%7!=2 && i%7!=6){
					_listDaily[i].GetComponent<Image>().sprite = _basePass;
				}
				_listDaily[i]._dark.gameObject.SetActive(true);
				_listDaily[i]._check.gameObject.SetActive(true);

			}
			else if(i == pos)
			{
				if (i%7!=2 && i%7!=6){
					_listDaily[i].GetComponent<Image>().sprite = _baseActive;
					_listDaily[i].GetComponent<Image>().color = cl;
					_listDaily[i]._boxNumber.GetComponent<Image>().color = blank;
				}

				// Today shows the claim button when ACTIVE, or the highlight during COUNT_DOWN.
				if(SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._ACTIVE)
				{
					_listDaily[i]._btClame.gameObject.SetActive(true);
				}
				else if(SaveGame._this.dataSaveDetail._dailyReward._state == SaveGame.DailyReward.State._COUNT_DOWN)
				{
					if(_listDaily[i]._sellect != null)
					{
						_listDaily[i]._sellect.gameObject.SetActive(true);
					}
				}
			}
			else 
			{ 	if (i%7!=2 && i%7!=6){
				_listDaily[i].GetComponent<Image>().sprite = _baseActive;
				_listDaily[i].GetComponent<Image>().color = cl;
				_listDaily[i]._boxNumber.GetComponent<Image>().color = blank;
			}
			}

			SetValue(i);
		}

		_vip14_coin.text = GameDesignParam.Instance.vip_max_coin.ToString("n0");
		_vip14_star.text = GameDesignParam.Instance.vip_max_star.ToString("n0");
	}

	public void SetValue(int i )
	{
        // Row i supplies the reward, so the sheet needs at least as many rows as there are child
        // slots.
        var v = GameDesign.Instance._FileSkyDance_30DayReward._SheetDay._propertyDetail[i] as GameDesign.FileSkyDance_30DayReward.SheetDay.PropertyDetail;
		if(i % 7 != 6 &&  i % 7 != 2)
		{
			// Type 0 shows coins, 1 stars and 4 the _slow sprite, and other types leave the text
			// and icon unchanged.
			if(v.type == 0)
			{
				_listDaily[i]._value.text = v.value.ToString ("n0");
				_listDaily[i]._icon.sprite = _coin;
			}
            if(v.type == 1)
            {
                _listDaily[i]._value.text = v.value.ToString ("n0");
                _listDaily[i]._icon.sprite = _star;
            }
            if (v.type == 4) {
                _listDaily[i]._value.text = v.value.ToString("n0");
                _listDaily[i]._icon.sprite = _slow;
            }
            _listDaily[i]._icon.SetNativeSize();
		}
		else
		{
			if(i % 7 == 2 )
			{
				if(v.type == 2)
				{
					Debug.Log ("shard is: " +  v.shard);
					_listDaily[i]._value.text = v.shard.ToString ("n0");
					// Column-2 slots, such as index 9, show the shard count with the avatar chosen
					// by v.value from SpriteAvatar.
					_listDaily[i]._icon.sprite = HudAvatarCharacter.SetSpriteAvatar (v.value, 0, SpriteAvatar);
				}
			}
			else if(i % 7 == 6 )
				if(v.type == 2)
				{
					// Column-6 slots, such as index 13, change only their text.
					Debug.Log ("shard is: " +  v.shard);
					_listDaily[i]._value.text = v.shard.ToString ("n0");
				}
		}
	}

	bool _isView;

	public void OnButtonViewDay14 ()
	{
	}

	void ViewDay14 (bool value)
	{
		var i = 13;
		// Each call flips _isView. True shows the _vip14_2 face with the select overlay, and false
		// restores _vip14_1 and the icon.
		_isView = !_isView;
		if (_isView) {
			_listDaily [i].GetComponent<Image> ().sprite = _vip14_2;
			_listDaily [i]._icon.gameObject.SetActive (false);
			_listDaily [i]._sellect.gameObject.SetActive (true);

		} else {
		
			_listDaily [i].GetComponent<Image> ().sprite = _vip14_1;
			_listDaily [i]._icon.gameObject.SetActive (true);
			_listDaily [i]._sellect.gameObject.SetActive (false);

		}
	}

	IEnumerator PlayView14 ()
	{
		var i = 13;
		// A card flip that shrinks the slot to zero width in 0.35 s, swaps faces, then regrows it
		// in 0.25 s. The disabled button blocks a second flip while this runs.
		_listDaily [i].GetComponent<Button> ().interactable = false;
		float time = 0.35f;
		LeanTween.scaleX (_listDaily [i].gameObject,0, time).setEase (LeanTweenType.easeOutQuart);
		yield return new WaitForSeconds (time);
		ViewDay14 (_isView);
		time = 0.25f;
		LeanTween.scaleX (_listDaily [i].gameObject, 1, time);
		yield return new WaitForSeconds (time);
		_listDaily [i].GetComponent<Button> ().interactable = true;	
	}
}
