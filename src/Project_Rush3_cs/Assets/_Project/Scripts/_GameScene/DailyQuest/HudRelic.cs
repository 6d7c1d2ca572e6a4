/*
 * Builds the relic collection screen as swipeable pages. Init destroys the old pages and indicator
 * dots, then creates one RelicPage per ten unlocked characters. Each page gets up to five items in
 * its upper group and five in its lower group, and every RelicItem is gathered in _listRelic. On
 * touch release, LateUpdate reads the shared TouchHudControl swipe offset and calls SwitchPage.
 * SwitchPage runs OutPage and InPage side by side while _isPlayEffect blocks further swipes, and
 * _pageList marks the current page.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudRelic : MonoBehaviour
{
	/// <summary>
	/// Static handle assigned in Awake; the last instance to wake replaces any earlier one.
	/// </summary>
	public static HudRelic _this;

	public RelicPage _relicPage;

	public List<RelicItem> _listRelic;

	private int numPage;

	private bool _isPlayEffect;

	public List<RelicPage> _listPage;

	private int _currentPage;

	public PageListControl _pageList;

	private void Awake()
	{
		_this = this;
		_listPage = new List<RelicPage>();
	}

	public void ReloadPage()
	{
		_pageList.InitNew(numPage);
		// Indicator dots appear only when there is more than one page.
		if (_listPage.Count > 1)
		{
			_pageList.gameObject.SetActive(true);
		}
		else
		{
			_pageList.gameObject.SetActive(false);
		}
	}

	private void Start()
	{
		Init();
		base.gameObject.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);
		_pageList.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 30f);
	}

	public void Init()
	{
		if (_listPage == null)
		{
			_listPage = new List<RelicPage>();
		}
		if (_listRelic == null)
		{
			_listRelic = new List<RelicItem>();
		}
		if (_listRelic.Count > 0)
		{
			_listRelic.Clear();
		}
		if (_listPage.Count > 0)
		{
			// Iterates backward so removing entries never shifts the indices still to be visited.
			for (int pageIndex = _listPage.Count - 1; pageIndex >= 0; pageIndex--)
			{
				Object.Destroy(_listPage[pageIndex].gameObject);
			}
			_listPage.Clear();
		}
		if (_pageList != null)
		{
			for (int dotIndex = _pageList._listPage.Count - 1; dotIndex >= 0; dotIndex--)
			{
				Object.Destroy(_pageList._listPage[dotIndex].gameObject);
				_pageList._listPage.RemoveAt(dotIndex);
			}
			_listPage.Clear();
		}
		_isPlayEffect = false;
		_currentPage = 0;
		int unlockCount = SaveGame._this.CountCharacterUnlock();
		// Ceiling division. For 23 unlocked characters, 23 / 10 = 2, plus 1 for the remainder of
		// 3, gives 3 pages; the last page holds 3 items in its upper group and none in its lower
		// one.
		numPage = unlockCount / 10;
		if (unlockCount % 10 != 0)
		{
			numPage++;
		}
		int characterIndex = 0;
		int addedCount = 0;
		for (int i = 0; i < numPage; i++)
		{
			RelicPage relicPage = new RelicPage();
			relicPage = Object.Instantiate(_relicPage);
			// Only the first page starts visible; InPage activates the others.
			if (i != 0)
			{
				relicPage.gameObject.SetActive(value: false);
			}
			for (int j = 0; j < 5; j++)
			{
				if (addedCount < unlockCount)
				{
					// characterIndex is a search cursor: GetIndexCharacterForm maps it to the
					// character to show, and the next search starts one past that. addedCount, not
					// characterIndex, caps the total at unlockCount.
					characterIndex = SaveGame._this.GetIndexCharacterForm(characterIndex);
					_listRelic.Add(relicPage.InitRelicItem(relicPage.GroupUp, characterIndex));
					characterIndex++;
					addedCount++;
					continue;
				}
				break;
			}
			for (int k = 0; k < 5; k++)
			{
				if (addedCount < unlockCount)
				{
					characterIndex = SaveGame._this.GetIndexCharacterForm(characterIndex);
					_listRelic.Add(relicPage.InitRelicItem(relicPage.GroupDown, characterIndex));
					characterIndex++;
					addedCount++;
					continue;
				}
				break;
			}
			relicPage.transform.SetParent(base.transform, worldPositionStays: false);
			_listPage.Add(relicPage);
		}
		ReloadPage();
		RelicHudObject._this.SetOnAllTexture();
	}

	private void LateUpdate()
	{
		// A release with more than 10 units of horizontal offset counts as a swipe: negative
		// advances and positive goes back. The offset is reset so the same release is not handled
		// twice. A swipe past the first or last page is used up without moving.
		if (TouchHudControl.Instance._touchState == CameraControl.TouchState.TOUCH_UP && !_isPlayEffect)
		{
			if (TouchHudControl.Instance._offsetMove < -10f)
			{
				TouchHudControl.Instance._offsetMove = 0f;
				if (_currentPage < _listPage.Count - 1)
				{
					_currentPage++;
					SwitchPage(_currentPage);
				}
			}
			else if (TouchHudControl.Instance._offsetMove > 10f)
			{
				TouchHudControl.Instance._offsetMove = 0f;
				if (_currentPage > 0)
				{
					_currentPage--;
					SwitchPage(_currentPage);
				}
			}
		}
	}

	private void SwitchPage(int page)
	{
		// Both coroutines start in the same frame; InPage waits 0.1 s, so the old page has already
		// begun fading before the new one appears.
		StartCoroutine(OutPage(TouchHudControl.Instance._directionScroll));
		StartCoroutine(InPage(page, TouchHudControl.Instance._directionScroll));
		_pageList.SetPage(page);
	}

	private IEnumerator OutPage(CameraControl.DirectionScroll direc)
	{
		RectTransform Rect = null;
		// The first page whose own active flag is set is taken as the outgoing page; InPage has
		// not yet activated the new page at this point.
		for (int j = 0; j < _listPage.Count; j++)
		{
			if (_listPage[j].gameObject.activeSelf)
			{
				Rect = _listPage[j].GetComponent<RectTransform>();
				break;
			}
		}
		if (Rect != null)
		{
			_isPlayEffect = true;
			LeanTween.alphaCanvas(Rect.GetComponent<CanvasGroup>(), 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
			// The exit target is ±150 scaled by 0.7, so the page slides to x = -105 or 105 while
			// fading to alpha 0 over 0.5 s.
			int endValue = -150;
			if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
			{
				endValue = 150;
			}
			LeanTween.value(Rect.gameObject, Rect.anchoredPosition.x, endValue * 0.7f, 0.5f).setEase(LeanTweenType.easeOutQuad).setOnUpdate(delegate(float val)
			{
				Vector2 anchoredPosition = new Vector2(val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = anchoredPosition;
			});
			yield return new WaitForSeconds(0.5f);
			Rect.gameObject.SetActive(value: false);
			_isPlayEffect = false;
		}
		yield return null;
	}

	private IEnumerator InPage(int page, CameraControl.DirectionScroll direc)
	{
		// Both coroutines write _isPlayEffect. InPage finishes last, at 0.85 s against OutPage's
		// 0.5 s, so its reset is the one that reopens swiping.
		_isPlayEffect = true;
		yield return new WaitForSeconds(0.1f);
		RectTransform Rect = _listPage[page].GetComponent<RectTransform>();
		if (Rect != null)
		{
			Rect.gameObject.SetActive(value: true);
			// Moved last among siblings so the incoming page draws above the outgoing one while
			// they overlap.
			Rect.transform.SetAsLastSibling();
			Rect.GetComponent<CanvasGroup>().alpha = 0f;
			LeanTween.alphaCanvas(Rect.GetComponent<CanvasGroup>(), 1f, 0.75f).setEase(LeanTweenType.easeOutQuart);
			int offset = -150;
			if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
			{
				offset = 150;
			}
			// The start point is twice the opposite offset. For SCROLL_RIGHT, offset 150 places
			// the page at x = -300, on the side opposite where the old page goes (+105). It then
			// eases to 0 and fades in over 0.75 s.
			Vector2 anchoredPosition = new Vector2(-offset * 2, Rect.anchoredPosition.y);
			Rect.anchoredPosition = anchoredPosition;
			LeanTween.value(Rect.gameObject, Rect.anchoredPosition.x, 0f, 0.75f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate(float val)
			{
				Vector2 anchoredPosition2 = new Vector2(val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = anchoredPosition2;
			});
			yield return new WaitForSeconds(0.75f);
			_isPlayEffect = false;
		}
	}
}
