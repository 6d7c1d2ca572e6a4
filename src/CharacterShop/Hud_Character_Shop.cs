/*
 * Runs the character shop screen as four tabs, each a separate panel with its own tab button.
 * SwitchTag is the single path for changing tabs: it restyles the buttons, then either shows the
 * new panel at once, as InitShop requests, or animates the change. When animating, it starts a
 * PlayOut coroutine for the old panel and a PlayIn coroutine for the new one, sliding from the
 * side that matches the direction of travel. The coroutines read the shared _tag field after their
 * waits, so fast repeated switches act on whichever tab is current at that moment.
 */
using System.Collections;
using AssemblyCSharp;
using UnityEngine;

public class HudCharacterShop : BaseHUDScreen
{
    /// <summary>
    /// Declaration order matters: the first four values index _listTag and are compared to pick the
    /// slide direction; None has no button or panel.
    /// </summary>
    public enum Tag
    {
        World,
        Dancer,
        Felix,
        Boost,
        None
    }

    private enum DirecMove
    {
        Left_To_Right,
        Right_To_Left
    }

    public static HudCharacterShop Instance;

    [Header("Button")]
    public RectTransform _rectTopButton;

    /// <summary>
    /// Buttons in Tag order, one per tab.
    /// </summary>
    public ButtonTitle[] _listTag = new ButtonTitle[4];

    public Tag_World _tagWorld;

    public Tag_Dancer _tagDancer;

    public Tag_Felix _tagFelix;

    public Tag_Boost _tagBoost;

    /// <summary>
    /// Tab currently selected; also read by the coroutines when their delays end.
    /// </summary>
    private Tag _tag;

    private bool isInited;

    private void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// Hides all panels and styles all buttons as inactive on the first call only; later calls do
    /// nothing.
    /// </summary>
    public override void InitIn()
    {
        if (!isInited)
        {
            _tagWorld.gameObject.SetActive(value: false);
            _tagDancer.gameObject.SetActive(value: false);
            _tagFelix.gameObject.SetActive(value: false);
            _tagBoost.gameObject.SetActive(value: false);
            for (int i = 0; i < _listTag.Length; i++)
            {
                _listTag[i].Disable(24);
            }
            isInited = true;
        }
    }

    public override void InitOut()
    {
    }

    /// <summary>
    /// Hides every panel first, because the no-effect path of SwitchTag shows the new panel without
    /// hiding the old one. Defaults to the Dancer tab.
    /// </summary>
    public void InitShop(Tag tag = Tag.Dancer)
    {
        _tagWorld.gameObject.SetActive(value: false);
        _tagDancer.gameObject.SetActive(value: false);
        _tagFelix.gameObject.SetActive(value: false);
        _tagBoost.gameObject.SetActive(value: false);
        _tag = tag;
        SwitchTag(_tag, playEffect: false);
    }

    /// <summary>
    /// Clears the static reference so it does not keep pointing at a destroyed screen.
    /// </summary>
    private void OnDestroy()
    {
        Instance = null;
    }

    public void OnClickButtonDancer()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        // Only the Dancer button also calls RelicHudObject.SetOffAllTexture before switching.
        RelicHudObject._this.SetOffAllTexture();
        SwitchTag(Tag.Dancer, playEffect: true);
    }

    public void OnClickButtonWorld()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.World, playEffect: true);
    }

    public void OnClickButtonFelix()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Felix, playEffect: true);
    }

    public void OnClickButtonBoots()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Boost, playEffect: true);
    }

    /// <summary>
    /// Button styling is updated on every call, even when the current tab is reselected, and a
    /// value of None would index past the four buttons. The numeric arguments are passed unchanged
    /// to ButtonTitle.
    /// </summary>
    public void SwitchTag(Tag tag, bool playEffect)
    {
        Tag tag2 = _tag;
        _tag = tag;
        for (int i = 0; i < _listTag.Length; i++)
        {
            _listTag[i].Disable(24);
        }
        _listTag[(int)_tag].Enable(28);
        if (playEffect)
        {
            // Reselecting the current tab with the effect on restyles the buttons but plays no
            // animation.
            if (tag2 == _tag)
            {
                return;
            }
            DirecMove direc = DirecMove.Left_To_Right;
            DirecMove direc2 = DirecMove.Left_To_Right;
            // Moving to a tab declared earlier slides panels left to right, and moving to a later
            // one slides them right to left. Both variables always get the same value.
            if (_tag < tag2)
            {
                direc = DirecMove.Left_To_Right;
                direc2 = DirecMove.Left_To_Right;
            }
            else
            {
                direc = DirecMove.Right_To_Left;
                direc2 = DirecMove.Right_To_Left;
            }
            switch (tag2)
            {
                case Tag.World:
                    StartCoroutine(PlayOut(_tagWorld.GetComponent<RectTransform>(), _tagWorld.GetComponent<CanvasGroup>(), direc));
                    break;
                case Tag.Dancer:
                    StartCoroutine(PlayOut(_tagDancer.GetComponent<RectTransform>(), _tagDancer.GetComponent<CanvasGroup>(), direc));
                    break;
                case Tag.Felix:
                    StartCoroutine(PlayOut(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direc));
                    break;
                case Tag.Boost:
                    StartCoroutine(PlayOut(_tagBoost.GetComponent<RectTransform>(), _tagBoost.GetComponent<CanvasGroup>(), direc));
                    break;
            }
            switch (_tag)
            {
                case Tag.World:
                    StartCoroutine(PlayIn(_tagWorld.GetComponent<RectTransform>(), _tagWorld.GetComponent<CanvasGroup>(), direc2));
                    break;
                case Tag.Dancer:
                    StartCoroutine(PlayIn(_tagDancer.GetComponent<RectTransform>(), _tagDancer.GetComponent<CanvasGroup>(), direc2));
                    break;
                case Tag.Felix:
                    StartCoroutine(PlayIn(_tagFelix.GetComponent<RectTransform>(), _tagFelix.GetComponent<CanvasGroup>(), direc2));
                    break;
                case Tag.Boost:
                    StartCoroutine(PlayIn(_tagBoost.GetComponent<RectTransform>(), _tagBoost.GetComponent<CanvasGroup>(), direc2));
                    break;
            }
            return;
        }
        // Without the effect, the new panel is shown in place immediately, at full alpha, and
        // loaded.
        switch (_tag)
        {
            case Tag.World:
                _tagWorld.gameObject.SetActive(value: true);
                _tagWorld.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                _tagWorld.GetComponent<CanvasGroup>().alpha = 1f;
                _tagWorld.Load();
                break;
            case Tag.Dancer:
                _tagDancer.gameObject.SetActive(value: true);
                _tagDancer.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                _tagDancer.GetComponent<CanvasGroup>().alpha = 1f;
                _tagDancer.Load();
                break;
            case Tag.Felix:
                _tagFelix.gameObject.SetActive(value: true);
                _tagFelix.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                _tagFelix.GetComponent<CanvasGroup>().alpha = 1f;
                _tagFelix.Load();
                break;
            case Tag.Boost:
                _tagBoost.gameObject.SetActive(value: true);
                _tagBoost.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                _tagBoost.GetComponent<CanvasGroup>().alpha = 1f;
                _tagBoost.Load();
                break;
        }
    }

    /// <summary>
    /// After 0.2 seconds, shows the panel and the top buttons, then loads whichever tab _tag names
    /// at that moment. That tab may differ from rect if another switch happened during the wait.
    /// The panel then starts 300 units to the left (Left_To_Right) or right (Right_To_Left) at
    /// alpha 0, and eases to x = 0 and full alpha over 0.75 seconds.
    /// </summary>
    private IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        yield return new WaitForSeconds(0.2f);
        rect.gameObject.SetActive(value: true);
        PlayInTopRect();
        switch (_tag)
        {
            case Tag.World:
                _tagWorld.Load();
                break;
            case Tag.Dancer:
                _tagDancer.Load();
                break;
            case Tag.Felix:
                _tagFelix.Load();
                break;
            case Tag.Boost:
                _tagBoost.Load();
                break;
        }
        canvas.alpha = 0f;
        int num = -300;
        if (direc == DirecMove.Right_To_Left)
        {
            num = 300;
        }
        Vector2 vector = new Vector2(num, rect.anchoredPosition.y);
        rect.anchoredPosition = vector;
        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, 0f, 0.75f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate (float val)
        {
            vector = new Vector2(val, rect.anchoredPosition.y);
            rect.anchoredPosition = vector;
        });
        LeanTween.alphaCanvas(canvas, 1f, 0.75f).setEase(LeanTweenType.easeOutQuad);
        // This final wait only keeps the coroutine alive; nothing follows it.
        yield return new WaitForSeconds(1f);
    }

    /// <summary>
    /// Slides the panel out toward the side opposite the new panel's entry: to +300 for
    /// Left_To_Right, to -300 for Right_To_Left, fading to alpha 0 over 0.5 seconds.
    /// </summary>
    private IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        int posX = 300;
        if (direc == DirecMove.Right_To_Left)
        {
            posX = -300;
        }
        LeanTween.value(rect.gameObject, rect.anchoredPosition.x, posX, 0.5f).setEase(LeanTweenType.easeOutQuart).setOnUpdate(delegate (float val)
        {
            Vector2 vector2 = new Vector2(val, rect.anchoredPosition.y);
            rect.anchoredPosition = vector2;
        });
        LeanTween.alphaCanvas(canvas, 0f, 0.5f).setEase(LeanTweenType.easeOutQuad);
        yield return new WaitForSeconds(0.5f);
        // If the user switched back to this panel's tab during the half second, the panel stays
        // active so that PlayIn's activation is not undone.
        if (rect.gameObject != CurrentTagObject())
        {
            rect.gameObject.SetActive(value: false);
        }
    }

    /// <summary>
    /// Panel object for _tag, or null for None.
    /// </summary>
    private GameObject CurrentTagObject()
    {
        switch (_tag)
        {
            case Tag.World:
                return _tagWorld.gameObject;
            case Tag.Dancer:
                return _tagDancer.gameObject;
            case Tag.Felix:
                return _tagFelix.gameObject;
            case Tag.Boost:
                return _tagBoost.gameObject;
            default:
                return null;
        }
    }

    /// <summary>
    /// Shows the top button bar; PlayIn calls this each time a panel slides in.
    /// </summary>
    public void PlayInTopRect()
    {
        _rectTopButton.gameObject.SetActive(value: true);
    }

    public void PlayOutTopRect()
    {
        _rectTopButton.gameObject.SetActive(value: false);
    }
}
