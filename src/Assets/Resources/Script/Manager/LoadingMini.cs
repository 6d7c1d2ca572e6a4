/*
 * Shows a dimming overlay with optional text, fading it in and out over 0.3 s, plus a separate
 * white flash. _isLoading marks a fade in progress. SetInLoading is ignored while a fade runs or
 * the overlay is already shown. SetOutLoading during a fade sets _pendingOut, which the fade-in's
 * completion turns into a fade-out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using DG.Tweening;

public class LoadingMini : MonoBehaviour, IPointerClickHandler
{
    public static LoadingMini Instance;

    public CanvasGroup _canvas;
    public CanvasGroup _canvasWhite;
    public Text _text;
    public bool _isLoading;
    public bool _isTrackingAds;
    private bool _pendingOut;

    void Awake ()
    {
        Instance = this;
    }

    void Start ()
    {
        _isLoading = false;
    }

    public void SetInLoading (float alpha = 1, string text = null)
    {
        if (!_isLoading && !_canvas.gameObject.activeSelf)
        {
            // Null or empty text hides the label; alpha sets the black backing Image, so the
            // canvas object needs an Image.
            _text.text = text;
            _text.gameObject.SetActive (!string.IsNullOrEmpty (text));
            _canvas.GetComponent<Image> ().color = new Color (0, 0, 0, alpha);
            _canvas.gameObject.SetActive (true);
            PlayIn ();
        }
    }

    public void SetOutLoading ()
    {
        if (!_isLoading)
        {
            PlayOut ();
        }
        else
        {
            _pendingOut = true;
        }
    }

    public void OnPointerClick (PointerEventData eventData)
    {
    }

    void PlayIn ()
    {
        _isLoading = true;
        _pendingOut = false;
        _canvas.alpha = 0;
        _canvas.DOFade (1, 0.3f).OnComplete (() =>
        {
            _isLoading = false;
            if (_pendingOut)
            {
                _pendingOut = false;
                PlayOut ();
            }
        });
    }

    void PlayOut ()
    {
        _isLoading = true;
        _canvas.alpha = 1;
        _canvas.DOFade (0, 0.3f).OnComplete (() =>
        {
            _canvas.gameObject.SetActive (false);
            _isLoading = false;

            // Once the overlay is hidden, a pending login reward (state 1) is opened.
            if (SaveGame._this.dataSaveDetail._stateRewardLogin == 1)
            {
                HudController.Instance.LoadOpenReward (HudController.TypeOpenChest._Character_LoginFB, 0f);
            }
        });
    }

    public void SetWhiteEffect ()
    {
        _canvasWhite.gameObject.SetActive (true);
        _canvasWhite.alpha = 0;
        // The white flash fades up over 1 s and down over 0.5 s, then is deactivated.
        _canvasWhite.DOFade (1, 1).OnComplete (() =>
        {
            _canvasWhite.DOFade (0, 0.5f).OnComplete (() => {
                _canvasWhite.gameObject.SetActive (false);
            });
        });
    }
}
