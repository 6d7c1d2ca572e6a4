/*
 * Loops a tap hint that runs on unscaled time, so it keeps playing while the game is paused. On
 * each pass the hand dips to 0.8 scale and springs back, while the circle starts at full alpha and
 * zero scale, grows to 1.3 and fades out. The circle's grow tween starts the next pass when it
 * completes. Disabling or destroying the object stops any pending coroutine.
 */
using System.Collections;
using UnityEngine;

public class AnimHint : MonoBehaviour
{
    public RectTransform _circle;
    public RectTransform _hand;
    void OnEnable()
    {
        StartCoroutine(PlayAnim());

    }
    void OnDisable()
    {
        StopAllCoroutines();
    }
    IEnumerator PlayAnim()
    {
        float time = 0.5f;
        _circle.GetComponent<CanvasGroup>().alpha = 1;
        _circle.transform.localScale = Vector3.zero;
        LeanTween.scale(_hand.gameObject, new Vector3(0.8f, 0.8f, 0.8f), time).setEase(LeanTweenType.easeInQuart).setUseEstimatedTime(true).setOnComplete(() =>
        {
            LeanTween.scale(_hand.gameObject, new Vector3(1f, 1f, 1f), time).setEase(LeanTweenType.easeOutQuart).setUseEstimatedTime(true);
        });
        yield return new WaitForSecondsRealtime(0.3f);
        LeanTween.scale(_circle.gameObject, new Vector3(1.3f, 1.3f, 1.3f), 0.7f).setEase(LeanTweenType.easeOutQuad).setUseEstimatedTime(true).setOnComplete(() =>
        {
            // A tween can finish after the object has been disabled, so this check stops the loop
            // rather than starting a coroutine on an inactive object.
            if (gameObject.activeInHierarchy)
            {
                StartCoroutine(PlayAnim());
            }
        });
        yield return new WaitForSecondsRealtime(0.1f);
        LeanTween.alphaCanvas(_circle.GetComponent<CanvasGroup>(), 0, 0.4f).setEase(LeanTweenType.easeInQuart).setUseEstimatedTime(true);
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
