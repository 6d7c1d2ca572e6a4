/*
 * Switches between three shop panels (single use, upgrade, store) using a row of tab buttons. Each
 * click handler plays the button sound and calls SwitchShop with 0, 1 or 2. SwitchShop recolours
 * the three buttons to mark the focused one and, when playEffect is set, starts PlayIn for the
 * chosen panel and PlayOut for the panel recorded in _oldType. PlayIn and PlayOut slide and fade
 * panels with DOTween, and PlayOut deactivates its panel when the fade ends. _oldType is updated
 * at the end of each call so the next switch knows which panel to send out.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HudShop : BaseHUDScreen
{
	public static HudShop Instance;
	public RectTransform _rectTopButton;
	public RectTransform _shopSingleUse;
	public RectTransform _shopUpgrade;
	public RectTransform _shopStore;
	
	public Button _btSingleUse;
	public Button _btUpgrade;
	public Button _btStore;

    /// <summary>
    /// Index of the last panel passed to SwitchShop. It starts at 0, so the first animated switch
    /// treats the single-use panel as the one on screen.
    /// </summary>
    private int _oldType;
    private int _oldChar;

    void Awake ()
    {
        Instance = this;
    }
    void Start ()
    {
        // On iPhone X the top button row is placed at y = -10.
        if (DeviceSpecific.IphoneX())
        {
            _rectTopButton.anchoredPosition = new Vector2(0f, -10f);
        }
    }
	
	/// <summary>
	/// Both screen hooks are empty; panels change only through SwitchShop.
	/// </summary>
	public override void InitIn ()
	{
	}
	
	public override void InitOut ()
	{
	}

    public void OnClickButtonSingleUse()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchShop(0, true);
    }

    public void OnClickButtonUpgrade()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchShop(1, true);
    }

    public void OnClickButtonStore()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchShop(2, true);
    }

    public void SwitchShop (int type, bool playEffect)
    {
        
        // Unfocused buttons get a black background with alpha from GetValueColor(100) and white
        // text at 0.7 alpha; the focused button gets a white background with alpha from
        // GetValueColor(50).
        Color color_Not_Focus = Color.black;
        color_Not_Focus.a = Pine.Util.StaticFunction.GetValueColor(100);
        Color text_Not_Focus = Color.white;
        text_Not_Focus.a = 0.7f;
        Color color_Focus = Color.white;
        color_Focus.a = Pine.Util.StaticFunction.GetValueColor(50);
        Color text_Focus = Color.white;
        //switch button
        switch (type)
        {
            // The single-use panel always enters with direction 1, starting from x = -200, and the
            // previous panel leaves with direction 1 toward x = 300. If _oldType is already 0,
            // only PlayIn runs.
            case 0:
                _btSingleUse.GetComponent<Image>().color = color_Focus;
                _btSingleUse.GetComponentInChildren<Text>().color = text_Focus;

                _btUpgrade.GetComponent<Image>().color = color_Not_Focus;
                _btUpgrade.GetComponentInChildren<Text>().color = text_Not_Focus;

                _btStore.GetComponent<Image>().color = color_Not_Focus;
                _btStore.GetComponentInChildren<Text>().color = text_Not_Focus;

                if (playEffect)
                {
                    //play ani
                    StartCoroutine(PlayIn(_shopSingleUse.GetComponent<RectTransform>(), _shopSingleUse.GetComponent<CanvasGroup>(), 1));

                    if (_oldType == 1)
                    {
                        StartCoroutine(PlayOut(_shopUpgrade.GetComponent<RectTransform>(), _shopUpgrade.GetComponent<CanvasGroup>(), 1));
                    }
                    else if (_oldType == 2)
                    {
                        StartCoroutine(PlayOut(_shopStore.GetComponent<RectTransform>(), _shopStore.GetComponent<CanvasGroup>(), 1));
                    }
                }
                break;
            // The default branch handles type 1 and any value outside 0 to 2 as the upgrade tab.
            // From 0, upgrade enters from x = 200 and single use leaves to -300; from 2, upgrade
            // enters from -200 and store leaves to 300; from any other previous type no animation
            // runs.
            default:
                _btSingleUse.GetComponent<Image>().color = color_Not_Focus;
                _btSingleUse.GetComponentInChildren<Text>().color = text_Not_Focus;

                _btUpgrade.GetComponent<Image>().color = color_Focus;
                _btUpgrade.GetComponentInChildren<Text>().color = text_Not_Focus;

                _btStore.GetComponent<Image>().color = color_Not_Focus;
                _btStore.GetComponentInChildren<Text>().color = text_Not_Focus;

                if (playEffect)
                {
                    if (_oldType == 0)
                    {
                        StartCoroutine(PlayOut(_shopSingleUse.GetComponent<RectTransform>(), _shopSingleUse.GetComponent<CanvasGroup>(), 0));
                        StartCoroutine(PlayIn(_shopUpgrade.GetComponent<RectTransform>(), _shopUpgrade.GetComponent<CanvasGroup>(), 0));
                    }
                    else if (_oldType == 2)
                    {
                        StartCoroutine(PlayIn(_shopUpgrade.GetComponent<RectTransform>(), _shopUpgrade.GetComponent<CanvasGroup>(), 1));
                        StartCoroutine(PlayOut(_shopStore.GetComponent<RectTransform>(), _shopStore.GetComponent<CanvasGroup>(), 1));
                    }
                }

                break;
            // The store panel enters from x = 200 and the previous panel leaves toward x = -300,
            // both with direction 0.
            case 2:
                _btSingleUse.GetComponent<Image>().color = color_Not_Focus;
                _btSingleUse.GetComponentInChildren<Text>().color = text_Not_Focus;

                _btUpgrade.GetComponent<Image>().color = color_Not_Focus;
                _btUpgrade.GetComponentInChildren<Text>().color = text_Not_Focus;

                _btStore.GetComponent<Image>().color = color_Focus;
                _btStore.GetComponentInChildren<Text>().color = text_Focus;

                if (playEffect)
                {
                    //play ani
                    StartCoroutine(PlayIn(_shopStore.GetComponent<RectTransform>(), _shopStore.GetComponent<CanvasGroup>(), 0));

                    if (_oldType == 1)
                    {
                        StartCoroutine(PlayOut(_shopUpgrade.GetComponent<RectTransform>(), _shopUpgrade.GetComponent<CanvasGroup>(), 0));
                    }
                    else if (_oldType == 0)
                    {
                        StartCoroutine(PlayOut(_shopSingleUse.GetComponent<RectTransform>(), _shopSingleUse.GetComponent<CanvasGroup>(), 0));
                    }
                }

                break;

        }

        // Recorded after the animations have been started, because the branches above read the
        // previous value.
        _oldType = type;
    }

    IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, int direc)
    {
        // The 0.2 s delay lets the outgoing panel start before the new one becomes active.
        // Direction 0 starts at x = 200 and any other value at x = -200; position and alpha then
        // tween to rest over 0.75 s.
        yield return new WaitForSeconds(0.2f);
        rect.gameObject.SetActive(true);
        canvas.alpha = 0f;
        int posX = -200;
        if (direc == 0)
        {
            posX = 200;
        }
        Vector2 posNew = new Vector2(posX, rect.anchoredPosition.y);
        rect.anchoredPosition = posNew;

        rect.DOAnchorPosX (0f, 0.75f).SetEase(Ease.OutQuart);
        canvas.DOFade(1f, 0.75f).SetEase (Ease.OutQuad);
    }
    IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, int direc)
    {
        // Waits one frame. Direction 0 sends the panel to x = -300 and any other value to 300,
        // over 0.5 s.
        yield return null;

        int posX = 300;
        if (direc == 0)
        {
            posX = -300;
        }
        rect.DOAnchorPosX(posX, 0.5f).SetEase(Ease.OutQuart);
        // The panel is deactivated only once the fade has completed.
        canvas.DOFade(0f, 0.5f).SetEase (Ease.OutQuad).OnComplete (() => {
            rect.gameObject.SetActive (false);
        });
    }
}
