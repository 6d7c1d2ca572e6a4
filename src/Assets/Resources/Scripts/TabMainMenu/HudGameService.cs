// The Google Play Games screen, opened by HudController.LoadHudGameService once the player is signed in; the back
// key or its tap-out area closes it.
using DG.Tweening;
using UnityEngine;

public class HudGameService : MonoBehaviour
{
    public CanvasGroup _canvas;

    public void InitIn()
    {
        _canvas.alpha = 0f;
        _canvas.interactable = true;
        _canvas.DOFade(1f, 0.3f);
    }

    public void OnButtonTapOut()
    {
        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._GAME_SERVICE)
        {
            HudController.Instance.RemoveLastScreen();
        }
        _canvas.interactable = false;
        _canvas.DOFade(0f, 0.3f).OnComplete(() => gameObject.SetActive(false));
    }
}
