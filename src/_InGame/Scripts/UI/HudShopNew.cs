/*
 * Shows one of two shop tabs, Store or Promos, and animates switching between them. InitIn opens
 * Promos when the daily or retention flow is enabled and Store otherwise. InitShop hides both
 * tabs, sets the promo badge, rebuilds HudPromos and selects a tab without animation. Button
 * clicks call SwitchTag with animation: it restyles the tab buttons, reloads the incoming tab's
 * content, and slides the old tab out with PlayOut and the new one in with PlayIn using LeanTween.
 * _tag holds the selected tab and is read again when PlayOut finishes.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HudShopNew : BaseHUDScreen
{
    /// <summary>
    /// Values double as indices into _listTag and as left-to-right order for choosing the slide
    /// direction: Store is 0 and Promos is 1.
    /// </summary>
    public enum Tag
    {
        Store,
        Promos
    }
    private enum DirecMove
    {
        Left_To_Right,
        Right_To_Left
    }
    public static HudShopNew Instance;

    /// <summary>
    /// Currently selected tab. It is kept across InitShop calls and compared with the new tag in
    /// SwitchTag.
    /// </summary>
    private Tag _tag;

	public ButtonTitle[] _listTag = new ButtonTitle[2];
	public RectTransform _tagStore;
	public RectTransform _tagPromos;

	public HudPromos _hudPromos;

	public RectTransform _notify;

    private int _type;

    void Awake ()
    {
        Instance = this;
    }    
	
	public override void InitIn ()
	{
		Tag t = Tag.Store;
		if (SaveGame._this.dataSaveDetail._dailyFlow.IsEnable () || SaveGame._this.dataSaveDetail._retentionFlow.IsEnable ()) {
			t = Tag.Promos;
		}
		InitShop (t);
	}

    public void InitShop(Tag type)
    {
        _tagStore.gameObject.SetActive(false);
        _tagPromos.gameObject.SetActive(false);
        _notify.gameObject.SetActive(false);
        // The badge reads _notifyPromo before _hudPromos.Init clears it.
        if (SaveGame._this.dataSaveDetail._notifyPromo)
        {
            _notify.gameObject.SetActive(true);
        }
        _hudPromos.Init();

		SwitchTag (type, false);
    }

    public void OnClickButtonStore()
    {
        CharacterSoundPlay._this.PlaySoundButton();
		SwitchTag(Tag.Store, true);
    }

    public void OnClickButtonPromos()
    {
        CharacterSoundPlay._this.PlaySoundButton();
		SwitchTag(Tag.Promos, true);
    }

    public void SwitchTag (Tag tag, bool playEffect)
    {
		Tag oldTag = _tag;
		_tag = tag;
        // Every tag button is disabled with 20 and the selected one enabled with 24, even when the
        // tag does not change.
        for(int i = 0; i < _listTag.Length; i ++)
        {
            _listTag[i].Disable(20);
        }
        _listTag[(int)(_tag)].Enable(24);

        if (playEffect)
        {
            // Reselecting the current tab with animation stops after the button styling, so
            // nothing slides.
            if (oldTag == _tag)
            {
                return;
            }

            //play animtion
            DirecMove outMove = DirecMove.Left_To_Right;
            DirecMove inMove = DirecMove.Left_To_Right;
            // Moving to a lower index (Promos to Store) uses Left_To_Right for both panels, and
            // moving up uses Right_To_Left. From Promos to Store, Promos slides to x = -300 and
            // Store enters from x = 200.
            if((int)(_tag) < (int)(oldTag))
            {
				outMove = DirecMove.Left_To_Right;
                inMove = DirecMove.Left_To_Right;
            }    
            else
            {
				outMove = DirecMove.Right_To_Left;
                inMove = DirecMove.Right_To_Left;    
            }
        

            //Out
            switch(oldTag)
            {
                case Tag.Store:
                    StartCoroutine(PlayOut(_tagStore.GetComponent<RectTransform>(), _tagStore.GetComponent<CanvasGroup>(), outMove));
                    break;
                case Tag.Promos:
                    StartCoroutine(PlayOut(_tagPromos.GetComponent<RectTransform>(), _tagPromos.GetComponent<CanvasGroup>(), outMove));
                    break;
            }

            //In
            switch(_tag)
            {
                case Tag.Store:
                    if (HudStore.Instance != null)
                    {
                        // Store content is reloaded only if a HudStore instance exists; Promos
                        // cards are rebuilt on every switch to that tab.
                        HudStore.Instance.LoadInfoStore();
                    }
                    StartCoroutine(PlayIn(_tagStore.GetComponent<RectTransform>(), _tagStore.GetComponent<CanvasGroup>(), inMove));
                    break;
                case Tag.Promos:
                    _hudPromos.Init();
                    StartCoroutine(PlayIn(_tagPromos.GetComponent<RectTransform>(), _tagPromos.GetComponent<CanvasGroup>(), inMove));
                    break;
            }
        }
        else
        {
            // Without animation the chosen tab appears at once at the origin with full alpha. The
            // other tab is left as it is; when called from InitShop, both tabs were already hidden
            // there.
            switch(_tag)
            {
                case Tag.Store:
                    _tagStore.gameObject.SetActive(true);
                    _tagStore.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f); 
                    _tagStore.GetComponent<CanvasGroup>().alpha = 1f;   
                    break;
                case Tag.Promos:
                    _tagPromos.gameObject.SetActive(true);
                    _tagPromos.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f); 
                    _tagPromos.GetComponent<CanvasGroup>().alpha = 1f;   
                    break;
            }
        }
    }

    IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        // The 0.2 s delay lets the outgoing tab start moving first. Left_To_Right starts at x =
        // 200 and Right_To_Left at -200.
        yield return new WaitForSeconds(0.2f);
        rect.gameObject.SetActive(true);
        canvas.alpha = 0f;
        int posX = -200;
        if (direc == DirecMove.Left_To_Right)
        {
            posX = 200;
        }
        Vector2 posNew = new Vector2(posX, rect.anchoredPosition.y);
        rect.anchoredPosition = posNew;

        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, 0f, 0.75f).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) =>{
            posNew = new Vector2(val, rect.anchoredPosition.y);
            rect.anchoredPosition = posNew;
        });
        LeanTween.alphaCanvas(canvas, 1f, 0.75f).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(1f);
    }
	
    IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        int posX = 300;
        if (direc == DirecMove.Left_To_Right)
        {
            posX = -300;
        }
        // Left_To_Right exits toward x = -300 and Right_To_Left toward 300, over 0.5 s.
        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, posX, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnUpdate((float val) =>{
            Vector2 posNew = new Vector2(val, rect.anchoredPosition.y);
            rect.anchoredPosition = posNew;
        });
        LeanTween.alphaCanvas(canvas, 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(0.5f);
        // After the 0.5 s wait the panel is hidden only if it is not the tab selected now, so a
        // quick switch back does not deactivate the tab that was just brought in again.
        if (rect != (_tag == Tag.Store ? _tagStore : _tagPromos))
        {
            rect.gameObject.SetActive(false);
        }
    }

}
