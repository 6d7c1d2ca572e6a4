/*
 * Slides a three-chest event badge in from the left and back out, tweening with LeanTween on real
 * time so the half-second motion also runs with the game paused. Init resets all three chests to
 * their lock sprites and native sizes before sliding in. OutEvent acts only while the badge is
 * active, and deactivates it once the slide ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HudChestEvent : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake; a later Awake replaces it.
    /// </summary>
    public static HudChestEvent Instance;

    public RectTransform _rect;
    public Image _chest_1;
    public Image _chest_2;
    public Image _chest_3;
    
    [Header("Data")]
    public Sprite _normalLock;
    public Sprite _normalActive;

    public Sprite _hardLock;
    public Sprite _hardActive;

    public Sprite _insaneLock;
    public Sprite _insaneActive;
    
    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        _rect.gameObject.SetActive(true);
        _chest_1.sprite = _normalLock;
        _chest_2.sprite = _hardLock;
        _chest_3.sprite = _insaneLock;			
        _chest_1.SetNativeSize();
        _chest_2.SetNativeSize();
        _chest_3.SetNativeSize();
        InEvent();
    }
    
    public void InEvent()
    {
        StartCoroutine(PlayInEvent());
    }

    /// <summary>
    /// Starts at x -120 and slides to 0, or to 66 with y fixed at 50 on iPhone X layouts; _rect
    /// must carry a CanvasGroup.
    /// </summary>
    IEnumerator PlayInEvent()
    {
        if (!_rect.gameObject.activeSelf)
        {
            _rect.gameObject.SetActive(true);
        }
		_rect.GetComponent<CanvasGroup>().alpha = 1;
        Vector2 pos = _rect.anchoredPosition;
        int targetX = 0;
        if (DeviceSpecific.IphoneX())
        {
            pos.y = 50;
            targetX = 66;
        }
        pos.x = -120;
        _rect.anchoredPosition = pos;
        LeanTween.alphaCanvas(_rect.GetComponent<CanvasGroup>(), 1, 0.5f).setEase(LeanTweenType.easeInOutQuad).setUseEstimatedTime(true);
		// The tween animates a bare float and writes it back as x each frame, keeping whatever y
		// is current.
		LeanTween.value(_rect.gameObject, _rect.anchoredPosition.x, targetX, 0.5f).setEase(LeanTweenType.easeInOutQuad).setUseEstimatedTime(true).setOnUpdate((float val) =>
		{
			pos = new Vector2(val, _rect.anchoredPosition.y);
			_rect.anchoredPosition = pos;
		});
        yield return new WaitForSecondsRealtime(0.5f);
    }
    
    public void OutEvent()
    {
        if (_rect.gameObject.activeSelf)
        {
            StartCoroutine(PlayOutEvent());            
        }
    }
    
    /// <summary>
    /// Mirrors PlayInEvent: it moves from x 0 to -120 while fading to 0. The object is deactivated
    /// only after the 0.5 s real-time wait, so the fade plays to the end.
    /// </summary>
    IEnumerator PlayOutEvent()
    {
        _rect.GetComponent<CanvasGroup>().alpha = 1;
        Vector2 pos = _rect.anchoredPosition;
        pos.x = 0;
        if (DeviceSpecific.IphoneX())
        {
            pos.y = 50;
        }
        _rect.anchoredPosition = pos;
        LeanTween.alphaCanvas(_rect.GetComponent<CanvasGroup>(), 0, 0.5f).setEase(LeanTweenType.easeInOutQuad).setUseEstimatedTime(true);
		LeanTween.value(_rect.gameObject, _rect.anchoredPosition.x, -120, 0.5f).setEase(LeanTweenType.easeInOutQuad).setUseEstimatedTime(true).setOnUpdate((float val) =>
		{
			pos = new Vector2(val, _rect.anchoredPosition.y);
			_rect.anchoredPosition = pos;
		});
        yield return new WaitForSecondsRealtime(0.5f);
        _rect.gameObject.SetActive(false);
    }
}
