/*
 * Shows a top-box ad banner whose title, description and icon come from GameManagerConrol's ad
 * info. Tapping it opens the ad link, sets the top-box state to 2 and slides the banner out. Both
 * animations use LeanTween to move the box between x = 220 and 0 and fade the button's
 * CanvasGroup, and _isPlayEffect blocks overlapping runs.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HudWeldeNexAds : MonoBehaviour
{
    public Button _button;
    public RectTransform _box;
    public Text _txtTitle;
    public Text _txtDescription;
    public Image _icon;

    /// <summary>
    /// Set for the whole run of PlayIn or PlayOut; while it is true, InHud, OutHud and OnButtonOpen
    /// are ignored.
    /// </summary>
    bool _isPlayEffect;

    void Start()
    {
        _isPlayEffect = false;
    }
    public void Init(bool appear)
    {
        if (appear)
        {
            InHud(0.5f);
        }
        else
        {
            Config();
        }
    }
    public void Config()
    {
        _txtDescription.text = GameManagerConrol.Instance._adsInfo.description;
        _txtTitle.text = GameManagerConrol.Instance._adsInfo.title;
        GameManagerConrol.Instance.SetIcon(_icon);
    }
    public void OnButtonOpen()
    {
        if (!_isPlayEffect && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            CharacterSoundPlay._this.PlaySoundButton();
            Application.OpenURL(GameManagerConrol.Instance._adsInfo.link);
            // State 2 records that the ad was opened; PlayOut checks it to destroy the banner once
            // hidden.
            SaveGame._this.dataSaveDetail._stateTopboxAds = 2;
            OutHud();
        }

    }
    public void OutHud()
    {
        if (_isPlayEffect == false)
        {
            StartCoroutine(PlayOut());
        }
    }
    public void InHud(float delay)
    {
        if (_isPlayEffect == false)
        {
            Config();
            // PlayIn runs on HudController, while PlayOut runs on this component.
            HudController.Instance.StartCoroutine(PlayIn(delay));
        }
    }
    IEnumerator PlayOut()
    {
        _isPlayEffect = true;
        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 220, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            _box.anchoredPosition = new Vector2(pos, _box.anchoredPosition.y);
        });
        _button.GetComponent<CanvasGroup>().alpha = 1;
        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 0,0.5f).setEase(LeanTweenType.easeInOutQuad);
        // Waits for the 0.5 s tweens to finish before hiding the button.
        yield return new WaitForSeconds(0.5f);
        _button.gameObject.SetActive(false);
        _isPlayEffect = false;
        // After an ad click the banner registered on HudController is destroyed and its reference
        // cleared.
        if (SaveGame._this.dataSaveDetail._stateTopboxAds == 2 && HudController.Instance._hudWeldenexAds != null)
        {
            Destroy(HudController.Instance._hudWeldenexAds.gameObject);
            HudController.Instance._hudWeldenexAds = null;
        }
    }
    IEnumerator PlayIn(float delay)
    {
        HudManager._this.IsEffectDoing = true;
        _isPlayEffect = true;
        // Position and alpha are reset before the delay, so the banner stays hidden to the right
        // until the tweens start. IsEffectDoing stays true through the delay plus 0.5 s.
        _box.anchoredPosition = new Vector2(220, _box.anchoredPosition.y);
        _button.GetComponent<CanvasGroup>().alpha = 0;
        yield return new WaitForSeconds(delay);
        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 0, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            _box.anchoredPosition = new Vector2(pos, _box.anchoredPosition.y);
        });
        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 1,0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.5f);
        _isPlayEffect = false;
        HudManager._this.IsEffectDoing = false;
        
    }
}
