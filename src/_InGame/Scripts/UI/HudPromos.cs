/*
 * Builds the promotions panel and lets the player swipe between its pages. Init destroys the
 * previous cards and pages, clones the _page template for each page, and adds one card for each
 * active daily or retention flow, picking the card prefab by promotion type. Each card is
 * initialised with its promotion type, the shared sprite atlas and the remove icon, then parented
 * to the page's _content. LateUpdate watches TouchHudControl for a released horizontal drag and
 * calls SwitchPage, which runs OutPage and InPage as parallel LeanTween coroutines. The
 * _isPlayEffect flag, set and cleared by those coroutines, blocks new swipes while a page is still
 * animating.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudPromos : MonoBehaviour
{
    [Header("Page")]
	public PageListControl _pageList;
	/// <summary>
	/// Instantiated pages in display order; _currentPage and the page index passed to InPage both
	/// index into this list.
	/// </summary>
	public List<PagePromos> _listPage;
	/// <summary>
	/// Template that Init clones once for each page.
	/// </summary>
	public PagePromos _page;
	public Text _textNo;

    [Header("list Promos")]
	public List<ItemPromos> _listPromo;
	public PromosBoostsPack _boostPack;
	public PromosRemove _removePack;
	public PromosCollector _collectorPack;
	public PromosBestSeller _bestSeller;
    public UnityEngine.U2D.SpriteAtlas  _spritePromos;
	public Sprite _iconRemove;

	/// <summary>
	/// Set in Awake, so the last HudPromos to wake overwrites it.
	/// </summary>
	public static HudPromos Instance;

	/// <summary>
	/// Index into _listPage of the page on screen; LateUpdate only moves it within 0 to
	/// _listPage.Count - 1.
	/// </summary>
	private int _currentPage;
	/// <summary>
	/// True while a page transition runs; LateUpdate ignores swipes while it is set.
	/// </summary>
	private bool _isPlayEffect;
	private int numPage;

	private void Awake () 
	{
		Instance = this;
	}

	void Start () 
	{
		numPage = 0;
		_currentPage = 0;
		_isPlayEffect = false;
	}

	public void Init ()
	{
        // Opening the list marks promos as seen. HudShopNew.InitShop reads this flag before it
        // calls Init, so its badge shows the value from before this reset.
        SaveGame._this.dataSaveDetail._notifyPromo = false;

        if (_listPromo == null)
        {
            _listPromo = new List<ItemPromos>();
        }

        if (_listPage == null)
        {
            _listPage = new List<PagePromos>();
        }

        if (_listPromo.Count > 0)
        {
            _listPromo.Clear();
        }
        if (_listPage.Count > 0)
        {
            for (int i = _listPage.Count -1; i >= 0; i--)
            {
                Destroy(_listPage[i].gameObject);
            }
            _listPage.Clear();
        }

        if (_pageList != null)
        {
            // Walking backwards lets RemoveAt(i) run inside the loop without shifting the indices
            // still to be visited.
            for (int i = _pageList._listPage.Count - 1; i >= 0; i--)
            {
                Destroy(_pageList._listPage[i].gameObject);
                _pageList._listPage.RemoveAt(i);
            }
            _listPage.Clear();
        }

        _textNo.gameObject.SetActive(false);
        int no = 1;
        if (no <= 0)
        {
            _textNo.gameObject.SetActive(true);
        }
        else
        {
            // Pages hold four cards each, rounded up. With no = 1, 1 / 4 = 0 and 1 % 4 = 1, so
            // numPage becomes 1; no = 9 would give 2 + 1 = 3 pages.
            numPage = (no / 4);
            if((no % 4) != 0)
            {
                numPage ++;
            }
        
            for (int i = 0; i < (numPage); i ++)
            {
                PagePromos newPage = Instantiate<PagePromos>(_page);
                // Only the first page starts visible; the others stay inactive until InPage
                // activates them.
                if (i != 0)
                {
                    newPage.gameObject.SetActive(false);
                }

                // Both flows are checked inside the page loop, so with numPage = 1 a daily and a
                // retention promo land on the same page, daily first. A promotion type not listed
                // in the switch adds no card.
                if (SaveGame._this.dataSaveDetail._dailyFlow._state == SaveGame.DailyFlow.Status.ACTIVE)
                {
                    // The ten boost promotions share the PromosBoostsPack layout, and
                    // Coin_Tripler, Star_Doubler and Remove_Ads share PromosRemove.
                    switch (SaveGame._this.dataSaveDetail._dailyFlow._typePromo)
                    {
                        case PromotionConfig.Promotion.Head_Start:
                        case PromotionConfig.Promotion.Double_Head_Start:
                        case PromotionConfig.Promotion.Coin_Magnet:
                        case PromotionConfig.Promotion.Double_Coin_Magnet:
                        case PromotionConfig.Promotion.Slo_Mo:
                        case PromotionConfig.Promotion.Double_Slo_Mo:
                        case PromotionConfig.Promotion.Score_Doubler:
                        case PromotionConfig.Promotion.Double_Score_Doubler:
                        case PromotionConfig.Promotion.Best_Price:
                        case PromotionConfig.Promotion.Double_Best_Price:
                            {
                                PromosBoostsPack item = Instantiate<PromosBoostsPack>(_boostPack);
                                item.Init(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Best_Seller:
                            {
                                PromosBestSeller item = Instantiate<PromosBestSeller>(_bestSeller);
                                item.Init(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Coin_Tripler:
                        case PromotionConfig.Promotion.Star_Doubler:
                        case PromotionConfig.Promotion.Remove_Ads:
                            {
                                PromosRemove item = Instantiate<PromosRemove>(_removePack);
                                item.Init(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Collector_Pack:
                            {
                                PromosCollector item = Instantiate<PromosCollector>(_collectorPack);
                                item.Init(SaveGame._this.dataSaveDetail._dailyFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                    }
                }

                // Same type-to-prefab mapping as the daily flow above, driven by the retention
                // flow's promotion type.
                if (SaveGame._this.dataSaveDetail._retentionFlow._state == SaveGame.RetensionFlow.Status.ACTIVE)
                {
                    switch (SaveGame._this.dataSaveDetail._retentionFlow._typePromo)
                    {
                        case PromotionConfig.Promotion.Head_Start:
                        case PromotionConfig.Promotion.Double_Head_Start:
                        case PromotionConfig.Promotion.Coin_Magnet:
                        case PromotionConfig.Promotion.Double_Coin_Magnet:
                        case PromotionConfig.Promotion.Slo_Mo:
                        case PromotionConfig.Promotion.Double_Slo_Mo:
                        case PromotionConfig.Promotion.Score_Doubler:
                        case PromotionConfig.Promotion.Double_Score_Doubler:
                        case PromotionConfig.Promotion.Best_Price:
                        case PromotionConfig.Promotion.Double_Best_Price:
                            {
                                PromosBoostsPack item = Instantiate<PromosBoostsPack>(_boostPack);
                                item.Init(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Best_Seller:
                            {
                                PromosBestSeller item = Instantiate<PromosBestSeller>(_bestSeller);
                                item.Init(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Coin_Tripler:
                        case PromotionConfig.Promotion.Star_Doubler:
                        case PromotionConfig.Promotion.Remove_Ads:
                            {
                                PromosRemove item = Instantiate<PromosRemove>(_removePack);
                                item.Init(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                        case PromotionConfig.Promotion.Collector_Pack:
                            {
                                PromosCollector item = Instantiate<PromosCollector>(_collectorPack);
                                item.Init(SaveGame._this.dataSaveDetail._retentionFlow._typePromo, _spritePromos, _iconRemove);
                                item.transform.SetParent(newPage._content.transform);
                                _listPromo.Add(item);
                            }
                            break;
                    }
                }
                // Passing false for worldPositionStays keeps the template's local layout under
                // this panel instead of preserving its world position.
                newPage.transform.SetParent(this.transform, false);
           
                _listPage.Add(newPage);
            }

            // On iPhone X every page is scaled to 0.9 on all axes.
            if (DeviceSpecific.IphoneX())
            {
                for (int i = 0; i < _listPage.Count; i ++)
                {
                    _listPage[i].GetComponent<RectTransform>().localScale = new Vector3(0.9f, 0.9f, 0.9f);
                }
            }
        
        
            //Page list
            _pageList.InitNew(numPage, 0);
            // With a single page there is nothing to swipe to, so the indicator is hidden.
            if (_listPage.Count > 1)
            {
            
                _pageList.gameObject.SetActive(true);
                if (DeviceSpecific.IphoneX())
                {
                    // On iPhone X the indicator moves to y = 126 in its anchor space.
                    _pageList.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 126f);
                }
            }
            else
            {
                _pageList.gameObject.SetActive(false);
            }
        
            // The empty-state text appears when neither flow produced a card, for example when
            // both are inactive or their type is not mapped.
            if (_listPromo.Count == 0)
            {
                _textNo.text = "You must run further to unlock Promos";
                _textNo.gameObject.SetActive(true);
            }
            else
            {
                _textNo.gameObject.SetActive(false);
            }
        }
	}

	void LateUpdate () 
	{
		// Swipes are handled only on the frame the touch is released; _offsetMove is the drag
		// distance that TouchHudControl reports.
		if(TouchHudControl.Instance._touchState == CameraControl.TouchState.TOUCH_UP)
		{
			if(!_isPlayEffect)
			{
				// A drag of more than 10 units to the left advances and more than 10 to the right
				// goes back; values from -10 to 10 are ignored. Resetting the offset to 0 stops
				// one release from turning more than one page.
				if(TouchHudControl.Instance._offsetMove < -10f)
				{
					TouchHudControl.Instance._offsetMove = 0.0f;
					// On the last page a further left swipe is consumed without moving, because
					// the offset has already been reset.
					if(_currentPage < _listPage.Count - 1)
					{
						_currentPage ++;
						SwitchPage(_currentPage);
					}
				}
				else if(TouchHudControl.Instance._offsetMove > 10f)
				{
					TouchHudControl.Instance._offsetMove = 0.0f;
					if(_currentPage > 0)
					{
						_currentPage --;
						SwitchPage(_currentPage);
					}
				}
			}
		}
	}

	/// <summary>
	/// OutPage and InPage start in the same frame, and the indicator is updated at once, before
	/// either animation finishes.
	/// </summary>
	void SwitchPage (int page)
	{
		// The scroll direction is read once from TouchHudControl and passed to both coroutines, so
		// both pages move the same way.
		StartCoroutine(OutPage(TouchHudControl.Instance._directionScroll));
		StartCoroutine(InPage(page, TouchHudControl.Instance._directionScroll));
		_pageList.SetPage(page);
	}

	IEnumerator OutPage (CameraControl.DirectionScroll direc)
	{
		// The outgoing page is the first active page in _listPage. InPage has not yet activated
		// the target here, because it waits 0.1 s first.
		RectTransform Rect = null;
		for(int i = 0; i < _listPage.Count; i ++)
		{
			if(_listPage[i].gameObject.activeSelf)
			{
				Rect = _listPage[i].GetComponent<RectTransform> ();
				break;
			}
		}
		if (Rect != null) 
		{
		
			_isPlayEffect = true;
			LeanTween.alphaCanvas (Rect.GetComponent<CanvasGroup> (), 0f, 0.5f).setEase (LeanTweenType.easeOutQuad);
			// The exit target is posX * 0.7. SCROLL_RIGHT slides the page to x = 105 and any other
			// direction to x = -105, while alpha fades to 0 over 0.5 s.
			int posX = -150;
			if (direc == CameraControl.DirectionScroll.SCROLL_RIGHT) {
				posX = 150;
			}
			LeanTween.value (Rect.gameObject, Rect.anchoredPosition.x,posX * 0.7f, 0.5f).setEase (LeanTweenType.easeOutQuad).setOnUpdate ((float val) => {
				Vector2 pos = new Vector2 (val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = pos;
			});
			// Deactivation waits for the 0.5 s tweens, so the page stays visible while it fades.
			yield return new WaitForSeconds (0.5f);
			Rect.gameObject.SetActive (false);
			_isPlayEffect = false;
		}

		 yield return null;
	}

	IEnumerator InPage (int page, CameraControl.DirectionScroll direc)
	{
		_isPlayEffect = true;
		// The 0.1 s delay lets the outgoing page start moving first.
		yield return new WaitForSeconds(0.1f);

		RectTransform Rect = _listPage[page].GetComponent<RectTransform>();
		if (Rect != null) 
		{
			Rect.gameObject.SetActive(true);
			Rect.transform.SetAsLastSibling();
			Rect.GetComponent<CanvasGroup>().alpha = 0f;

			LeanTween.alphaCanvas(Rect.GetComponent<CanvasGroup>(), 1f, 0.75f).setEase(LeanTweenType.easeOutQuart);
			int posX = -150;
			if(direc == CameraControl.DirectionScroll.SCROLL_RIGHT)
			{
				posX = 150;
			}
			// The page enters at -posX * 2, on the side opposite the exit. For SCROLL_RIGHT posX =
			// 150, so the new page starts at x = -300 while the old one leaves toward +105, and it
			// slides to 0.
			Vector2 pos = new Vector2(-posX * 2, Rect.anchoredPosition.y);
			Rect.anchoredPosition = pos;
			LeanTween.value(Rect.gameObject, Rect.anchoredPosition.x, 0f, 0.75f).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) =>{
				Vector2 posNew = new Vector2(val, Rect.anchoredPosition.y);
				Rect.anchoredPosition = posNew;
			});
		
			// _isPlayEffect is cleared 0.85 s after InPage starts: the 0.1 s delay plus the 0.75 s
			// tween.
			yield return new WaitForSeconds(0.75f);
			_isPlayEffect = false;
		}
	}
}
