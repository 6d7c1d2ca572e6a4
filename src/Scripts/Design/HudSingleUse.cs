/*
 * Shows the single-use boost rows on pages that the player swipes between, with a row of indicator
 * dots kept in step. InitIn returns to the first page and reloads every row. LateUpdate reads a
 * finished swipe from TouchHudControl and calls SwitchPage, which runs OutPage and InPage
 * together. Both coroutines share _isPlayEffect, and LateUpdate ignores swipes while it is set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class HudSingleUse : MonoBehaviour {

	public RectTransform[] _listPage;
	public PageListControl _pageList;

	public SingleUseInterface[] _listBoost = new SingleUseInterface[4];
	private int _currentPage;
	private bool _isPlayEffect;

	void Awake()
	{
		// The scene's rows, one per boost the shop sells (Slo-Mo, Coin Magnet, Double Score, Head Start): each of its type.
		for (int i = 0; i < _listBoost.Length; i++) _listBoost[i]._type = SingleUseInterface.TypeSingleUse.Timeshifft + i;
	}

	/// <summary>
	/// Each call returns to page 0, whatever page was open before.
	/// </summary>
	public void InitIn()
	{
		this._currentPage = 0;
		this._isPlayEffect = false;
		// PageListControl builds two dots on the first call only and lights dot 0.
		this._pageList.Init (2, 0);

		// On iPhone X the dots move to y -5, and each page is scaled to 0.9 below.
		if (DeviceSpecific.IphoneX()) 
		{
			this._pageList.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, -5f);
		}

		for (int i = 0; i < this._listBoost.Length; i++) 
		{
            this._listBoost[i].LoadInfo();
		}

		for (int i = 0; i < this._listPage.Length; i++) 
		{
			if (i == this._currentPage) 
			{
				this._listPage [i].gameObject.SetActive (true);
				this._listPage [i].GetComponent<CanvasGroup> ().alpha = 1f;
				// Only x is reset, which clears any offset left by an earlier slide; y keeps its
				// layout value.
				this._listPage [i].anchoredPosition = new Vector2 (0f, this._listPage [i].anchoredPosition.y);
			} 
			else 
			{
				this._listPage [i].gameObject.SetActive (false);
			}

			if (DeviceSpecific.IphoneX()) 
			{
				this._listPage[i].transform.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
			}
		}
	}

	void LateUpdate()
	{
		// Acts only on the frame the touch is released and only while neither page animation has
		// the flag set.
		if (TouchHudControl.Instance._touchState == CameraControl.TouchState.TOUCH_UP && _isPlayEffect == false) 
		{
			// A drag left past 10 units goes to the next page. The offset is zeroed so the same
			// release is not read again next frame.
			if (TouchHudControl.Instance._offsetMove < -10f) 
			{
				TouchHudControl.Instance._offsetMove = 0f;

				if (this._currentPage < this._listPage.Length - 1) 
				{
					this._currentPage++;
					SwitchPage (this._currentPage);
				}
			} 
			else if (TouchHudControl.Instance._offsetMove > 10f) 
			{
				TouchHudControl.Instance._offsetMove = 0f;

				if (this._currentPage > 0) 
				{
					this._currentPage--;
					SwitchPage (this._currentPage);
				}
			}
		}
	}

	private void SwitchPage(int page)
	{
		// StartCoroutine runs OutPage up to its first yield, so OutPage has already picked the
		// page shown before the swipe when InPage starts.
		StartCoroutine (OutPage (TouchHudControl.Instance._directionScroll));
		StartCoroutine (InPage (page, TouchHudControl.Instance._directionScroll));
		this._pageList.SetPage (page);
	}

	IEnumerator OutPage(CameraControl.DirectionScroll direc)
	{
		RectTransform Rect = null;
		for (int i = 0; i < this._listPage.Length; i++) 
		{
			if (this._listPage [i].gameObject.activeSelf == true) 
			{
				Rect = this._listPage [i];
				break;
			}
		}

		if (Rect != null) 
		{
			_isPlayEffect = true;
			LeanTween.alphaCanvas (Rect.GetComponent<CanvasGroup> (), 0f, 0.5f).setEase (LeanTweenType.easeInOutQuad);

			// Scrolling right moves the old page to x 105 (150 × 0.7), otherwise to x -105, while
			// it fades over 0.5 s.
			int distance = -150;
			if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT) 
			{
				distance = 150;
			}

			LeanTween.value (Rect.gameObject, Rect.anchoredPosition.x, distance * 0.7f, 0.5f).setEase (LeanTweenType.easeInOutQuad).setOnUpdate ((float val) => {
				Vector2 pos = new Vector2 (val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = pos;
			});

			yield return new WaitForSeconds (0.5f);
			Rect.gameObject.SetActive (false);
			_isPlayEffect = false;
		}

		yield return null;
	}

	IEnumerator InPage(int page, CameraControl.DirectionScroll direc)
	{
		_isPlayEffect = true;

		// The new page appears 0.1 s after the old one starts leaving.
		yield return new WaitForSeconds (0.1f);
		RectTransform Rect = this._listPage[page];
		if (Rect != null) 
		{
			Rect.gameObject.SetActive (true);
			Rect.transform.SetAsLastSibling ();
			Rect.GetComponent<CanvasGroup> ().alpha = 0f;

			LeanTween.alphaCanvas (Rect.GetComponent<CanvasGroup> (), 1f, 0.75f).setEase (LeanTweenType.easeOutSine);

			int distance = -150;
			if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT) 
			{
				distance = 150;
			}
			// The page enters from the side opposite the exit. Scrolling right, it starts at x
			// -300 (−150 × 2) and eases to 0 over 0.75 s; otherwise it starts at +300.
			Vector2 pos1 = new Vector2 (-distance*2, Rect.anchoredPosition.y);
			Rect.anchoredPosition = pos1;

			LeanTween.value (Rect.gameObject, Rect.anchoredPosition.x, 0f, 0.75f).setEase (LeanTweenType.easeOutSine).setOnUpdate ((float val) => {
				Vector2 pos = new Vector2 (val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = pos;
			});

			yield return new WaitForSeconds (0.75f);
			_isPlayEffect = false;
		}
	}
}
