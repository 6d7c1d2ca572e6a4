/*
 * Runs a three-tab screen whose tabs, Challenge, TopRun and Setting, each own a panel that lazily
 * creates its own HUD on Load. SwitchTag highlights the matching button in _listTag and either
 * shows the panel at once or slides the old panel out and the new one in with LeanTween. The
 * direction depends on the enum order. _tag is shared with the coroutines, which check it so that
 * quick successive switches leave only the latest tab visible.
 */
using System.Collections;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudSettingNew : BaseHUDScreen
{    
    /// <summary>
    /// Indexed by (int)Tag, so the buttons must follow the enum order: Challenge, TopRun, Setting.
    /// </summary>
    public ButtonTitle[] _listTag = new ButtonTitle[3];
    public RectTransform _rectButton;
    public Tag_Challenge _tagChallenge;
    public Tag_TopRun _tagTopRun;
    public Tag_Setting _tagSetting;

    public enum Tag
    {
        Challenge,
        TopRun,
        Setting
    }
    Tag _tag;
    private enum DirecMove
    {
        Left_To_Right,
        Right_To_Left
    }
    /// <summary>
    /// Makes InitIn's reset run once; later calls keep the current tab.
    /// </summary>
    bool isInited = false;

    void Start()
    {
        if(DeviceSpecific.IphoneX()){
            _tagChallenge.transform.localScale = new Vector3(0.9f, 0.9f, 0.9f);

            _rectButton.anchoredPosition = new Vector2(0f, 0f);
        }
    }
    public override void InitIn()
    {    
        if(!isInited){     
            _tagChallenge.gameObject.SetActive(false);
            _tagTopRun.gameObject.SetActive(false);
            _tagSetting.gameObject.SetActive(false);
            for (int i = 0; i < _listTag.Length; i++)
            {
                _listTag[i].Disable();
            }
            isInited = true;
        }
    }

    public override void InitOut()
    {        
    }

    /// <summary>
    /// Shows a tab with no animation: its panel goes to the origin at full opacity and is loaded.
    /// The default tab is Setting.
    /// </summary>
    public void InitShop(Tag tag = Tag.Setting)
    {
        _tagChallenge.gameObject.SetActive(false);
        _tagTopRun.gameObject.SetActive(false);
        _tagSetting.gameObject.SetActive(false);
        this._tag = tag;
        SwitchTag(this._tag, false);
    }

    public void OnClickButtonChallenge()
    {        
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Challenge, true);
    }
    public void OnClickButtonTopRun()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.TopRun, true);
    }
    public void OnClickButtonSetting()
    {
        CharacterSoundPlay._this.PlaySoundButton();
        SwitchTag(Tag.Setting, true);
    }

    public void SwitchTag(Tag tag, bool playEffect)
    {
        var lastTag = this._tag;
        this._tag = tag;

        for (int i = 0; i < _listTag.Length; i++)
        {
            _listTag[i].Disable();
        }
        _listTag[(int)this._tag].Enable();

        if(playEffect){
            // Pressing the active tab again does nothing, except on TopRun, where it opens the
            // login dialog when the player is not logged in.
            if(lastTag == this._tag){
                if(this._tag == Tag.TopRun){
                    if(!SaveGame._this.dataSaveDetail._isLoginFB){
                        HudController.Instance.InitDialog(Dialog.TypeDialog.Login_FB, "Join your Friends!");
                    }
                }
                return;
            }
            var lastDirecMove = DirecMove.Left_To_Right;
            var currentDirecMove = DirecMove.Left_To_Right;
            // A move to a lower enum value, such as Setting to Challenge, uses Left_To_Right: the
            // old panel exits to +300 and the new one enters from -300. A move to a higher value
            // does the reverse.
            if(this._tag < lastTag){
                lastDirecMove = DirecMove.Left_To_Right;
                currentDirecMove = DirecMove.Left_To_Right;
            }else{
                lastDirecMove = DirecMove.Right_To_Left;
                currentDirecMove = DirecMove.Right_To_Left;
            }
            switch(lastTag){
                case Tag.Challenge: {
                    StartCoroutine(PlayOut(_tagChallenge.GetComponent<RectTransform>(), _tagChallenge.GetComponent<CanvasGroup>(), lastDirecMove));
                }break;
                case Tag.TopRun: {
                    StartCoroutine(PlayOut(_tagTopRun.GetComponent<RectTransform>(), _tagTopRun.GetComponent<CanvasGroup>(), lastDirecMove));
                }break;
                case Tag.Setting: {
                    StartCoroutine(PlayOut(_tagSetting.GetComponent<RectTransform>(), _tagSetting.GetComponent<CanvasGroup>(), lastDirecMove));
                }break;
            }
            switch(this._tag){
                case Tag.Challenge: {
                    StartCoroutine(PlayIn(_tagChallenge.GetComponent<RectTransform>(), _tagChallenge.GetComponent<CanvasGroup>(), currentDirecMove));
                }break;
                case Tag.TopRun: {
                    StartCoroutine(PlayIn(_tagTopRun.GetComponent<RectTransform>(), _tagTopRun.GetComponent<CanvasGroup>(), currentDirecMove));
                }break;
                case Tag.Setting: {
                    StartCoroutine(PlayIn(_tagSetting.GetComponent<RectTransform>(), _tagSetting.GetComponent<CanvasGroup>(), currentDirecMove));
                }break;
            }
        }else{
            switch(this._tag){
                case Tag.Challenge: {
                    _tagChallenge.gameObject.SetActive(true);
                    _tagChallenge.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                    _tagChallenge.GetComponent<CanvasGroup>().alpha = 1f;
                    _tagChallenge.Load();
                }break;
                case Tag.TopRun: {
                    _tagTopRun.gameObject.SetActive(true);
                    _tagTopRun.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                    _tagTopRun.GetComponent<CanvasGroup>().alpha = 1f;
                    _tagTopRun.Load();
                }break;
                case Tag.Setting: {
                    _tagSetting.gameObject.SetActive(true);
                    _tagSetting.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 0f);
                    _tagSetting.GetComponent<CanvasGroup>().alpha = 1f;
                    _tagSetting.Load();
                }break;
            }
        }
    }

    private RectTransform TagRect(Tag tag)
    {
        switch(tag){
            case Tag.Challenge: return _tagChallenge.GetComponent<RectTransform>();
            case Tag.TopRun: return _tagTopRun.GetComponent<RectTransform>();
            default: return _tagSetting.GetComponent<RectTransform>();
        }
    }

    /// <summary>
    /// After 0.2 s this stops if another switch has changed _tag, so a stale panel is not shown.
    /// Cancelling the tweens on the panel's object stops a running PlayOut slide. Load runs before
    /// the panel eases from ±300 to 0 and fades in over 0.75 s.
    /// </summary>
    IEnumerator PlayIn(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        yield return new WaitForSeconds(0.2f);
        if (rect != TagRect(_tag)) yield break;
        LeanTween.cancel(rect.gameObject);
        rect.gameObject.SetActive(true);
        switch(_tag){
            case Tag.Challenge: {
                _tagChallenge.Load();
            }break;
            case Tag.TopRun: {
                _tagTopRun.Load();
            }break;
            case Tag.Setting: {
                _tagSetting.Load();
            }break;
        }
        canvas.alpha = 0;
        int posX = -300;
        if (direc == DirecMove.Right_To_Left)
        {
            posX = 300;
        }
        var posNew = new Vector2(posX, rect.anchoredPosition.y);
        rect.anchoredPosition = posNew;

        LeanTween.value(rect.gameObject, (float val) => {
                posNew = new Vector2(val, rect.anchoredPosition.y);
                rect.anchoredPosition = posNew;
        }, rect.anchoredPosition.x, 0, 0.75f).setEase(LeanTweenType.easeOutQuart);
        LeanTween.alphaCanvas(canvas, 1, 0.75f).setEase(LeanTweenType.easeOutQuad);
        
        yield return new WaitForSeconds(1.0f);
    }
    /// <summary>
    /// The panel is deactivated after its 0.5 s slide only if it is not the current tab, so
    /// switching straight back keeps it visible.
    /// </summary>
    IEnumerator PlayOut(RectTransform rect, CanvasGroup canvas, DirecMove direc)
    {
        LeanTween.cancel(rect.gameObject);
        int posX = 300;
        if (direc == DirecMove.Right_To_Left)
        {
            posX = -300;
        }

        LeanTween.value(rect.gameObject, (float val) => {
                var posNew = new Vector2(val, rect.anchoredPosition.y);
                rect.anchoredPosition = posNew;
        }, rect.anchoredPosition.x, posX, 0.5f).setEase(LeanTweenType.easeOutQuart);
        LeanTween.alphaCanvas(canvas, 0, 0.5f).setEase(LeanTweenType.easeOutQuad);

        yield return new WaitForSeconds(0.5f);
        if (rect != TagRect(_tag)) rect.gameObject.SetActive(false);
    }
}
