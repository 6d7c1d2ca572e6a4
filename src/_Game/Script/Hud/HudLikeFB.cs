/*
 * Runs a side panel whose button opens the like-page dialog, sliding the box horizontally and
 * fading the button's CanvasGroup in and out. The coroutines run on HudController.Instance rather
 * than on this component, so they are not tied to this object's lifetime, and PlayOut can destroy
 * this panel without being stopped by that. _isPlayEffect blocks overlapping slides and button
 * clicks while a slide runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudLikeFB : MonoBehaviour
{
    public Button _button;
    public RectTransform _box;
    bool _isPlayEffect;
    private void Start()
    {
        _isPlayEffect = false;
    }
    /// <summary>
    /// Slides in with a 0.5 s delay only when appear is true; false leaves the panel in its scene
    /// layout.
    /// </summary>
    public void Init(bool appear)
    {
        if (appear)
        {
            InHud(0.5f);
        }
    }
    public void OnButtonOpen()
    {
        // Ignored while a slide runs or while HudController reports the main menu effects as
        // unfinished.
        if (_isPlayEffect == false && HudController.Instance.CheckDoneEffecctMainMenu(true))
        {
            CharacterSoundPlay._this.PlaySoundButton();
            DialogInterface.BoxConfig boxConfig = new DialogInterface.BoxConfig(700, 430, 20, 25, new Color(0, 0, 0, Pine.Util.StaticFunction.GetValueColor(50)));
            HudController.Instance.InitDialog(Dialog.TypeDialog.LikeFB, "Like Sky Dancer!",
              "Where all folks who play Sky Dancer's having fun as a family!\nWhere everyone can chat with us about everything relating to Sly Dancer too.", boxConfig,
              null, false, true, string.Empty, "Like Now!");
        }
    }
    public void OutHud()
    {
        if (_isPlayEffect == false)
        {
            HudController.Instance.StartCoroutine(PlayOut());
        }
    }
    public void InHud(float delay)
    {
        if (_isPlayEffect == false)
        {
            HudController.Instance.StartCoroutine(PlayIn(delay));
        }
    }
    IEnumerator PlayOut()
    {
        _isPlayEffect = true;
        // Slides the box from its current x to 222 over 0.5 s; the 0.5 s wait below matches this
        // tween, so the button is deactivated only after the fade ends.
        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 222, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            _box.anchoredPosition = new Vector2(pos, _box.anchoredPosition.y);
        });
        _button.GetComponent<CanvasGroup>().alpha = 1;
        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 0, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.5f);
        _button.gameObject.SetActive(false);
        _isPlayEffect = false;
        // With _stateLikeFB at 2 the panel is destroyed and HudController's reference is nulled;
        // the null check stops a later pass from destroying it twice.
        if(SaveGame._this.dataSaveDetail._stateLikeFB == 2)
        {
            if (HudController.Instance._hudLikeFB != null)
            {
                Destroy(HudController.Instance._hudLikeFB.gameObject);
                HudController.Instance._hudLikeFB = null;
            }
            // _stateTopboxAds moves from 0 to 1 only once, and HudController's waiting coroutine
            // starts only on that change.
            if (SaveGame._this.dataSaveDetail._stateTopboxAds == 0)
            {
                SaveGame._this.dataSaveDetail._stateTopboxAds = 1;
                HudController.Instance.StartCoroutine(HudController.Instance.WaiteWeldenexAdsComptete());
            }
        }
    }
    IEnumerator PlayIn(float delay)
    {
        // HudManager's effect flag stays raised for the whole slide-in, delay included, and is
        // lowered at the end.
        HudManager._this.IsEffectDoing = true;
        _isPlayEffect = true;
        // Starts at x 220 with the button fully transparent, so nothing shows during the delay
        // before the tween to x 0.
        _box.anchoredPosition = new Vector2(220, _box.anchoredPosition.y);
        _button.GetComponent<CanvasGroup>().alpha = 0;
        yield return new WaitForSeconds(delay);
        LeanTween.value(_box.gameObject, _box.anchoredPosition.x, 0, 0.5f).setEase(LeanTweenType.easeInOutQuad).setOnUpdate((float pos) =>
        {
            _box.anchoredPosition = new Vector2(pos, _box.anchoredPosition.y);
        });
        LeanTween.alphaCanvas(_button.GetComponent<CanvasGroup>(), 1, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.5f);
        _isPlayEffect = false;
        HudManager._this.IsEffectDoing = false;
    }
}
