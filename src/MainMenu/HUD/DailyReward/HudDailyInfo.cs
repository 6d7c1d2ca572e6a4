/*
 * Shows the daily info board. Awake publishes the component as the static Instance. Start
 * configures each RewardInterface with its index, blocks game start, and slides the board in from
 * x = -300 while fading it up over 0.75 s. Exit plays the button sound, clears the camera blur,
 * slides the board out to x = 300 and then allows game start again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HudDailyInfo : MonoBehaviour 
{
	public static HudDailyInfo Instance;
	public CanvasGroup _canvasGroup; 
	public RectTransform _board; 
	public RewardInterface [] _listDay;
	Vector3 _basePos;
	public Sprite _iconLock;
	public Sprite _iconActive;
	void Awake()
	{
		Instance = this;
	}

	void Start()
	{
		InHud();
		// On iPhone X the whole panel is shrunk to 95%.
		if(DeviceSpecific.IphoneX()){
			this.gameObject.transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
		}
	}

	void Init()
	{
		_board.GetComponent<CanvasGroup>().alpha = 0;
		_board.GetComponent<CanvasGroup>().interactable = false;
		_canvasGroup.alpha = 0;
		HudController.Instance.CanStartGame(false);

		for(int i = 0 ; i < _listDay.Length ; i++)
		{
			// Each entry receives its array index, so inspector order decides which index
			// configures which entry.
			_listDay[i].ConfigValue(i);
		}
	}

	void InHud()
	{
		Init();
		StartCoroutine (PlayIn());
	}

	void OutHud()
	{
		StartCoroutine (PlayOut());
	}

	public void OnButtonExit()
	{
		CharacterSoundPlay._this.PlaySoundButton();
		OutHud();
	}

	IEnumerator PlayIn()
	{	
		_basePos = _board.localPosition;
		Vector3 pos = _basePos;
		pos.x = -300;
		_board.localPosition = pos;
		LeanTween.moveLocalX(_board.gameObject, 0 , 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_canvasGroup, 1, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_board.GetComponent<CanvasGroup>(), 1, 0.75f).setEase(LeanTweenType.easeOutQuart);
		yield return new WaitForSeconds(0.75f);
		// Input is enabled only after the 0.75 s tween has finished.
		_board.GetComponent<CanvasGroup>().interactable = true;
	}

	IEnumerator PlayOut()
	{
		CameraControl._this.DisableBlurCamera();
		_basePos = _board.localPosition;
		Vector3 pos = _basePos;
		pos.x = 300.0f;
		LeanTween.moveLocalX(_board.gameObject, pos.x, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_canvasGroup, 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
		LeanTween.alphaCanvas(_board.GetComponent<CanvasGroup>(), 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
		yield return new WaitForSeconds(0.75f);
		_board.GetComponent<CanvasGroup>().interactable = false;
		HudController.Instance.CanStartGame(true);
	}
}
