/*
 * Shows the boost badges during a run. PlayIn sets each of four badges from save flags, then fades
 * the panel in over one second; PlayOut fades it out in half a second and deactivates it when the
 * fade ends. SetActive maps a promotion type to its badge and keeps every badge hidden until the
 * tutorial state is Complete. The score badge is also hidden during a special event, and any other
 * promotion type changes nothing.
 */
using DG.Tweening;
using UnityEngine;

public class BoostsActive : MonoBehaviour
{
    public CanvasGroup _canvas;
    public RectTransform _coinTriple;
    public RectTransform _starDouble;
    public RectTransform _headStart;
    public RectTransform _doubleScore;
    public void PlayIn()
    {
        // On iPhone X the panel is moved to a fixed anchored position before the badges are set;
        // other devices keep the position from the scene.
        if (DeviceSpecific.IphoneX())
        {
            gameObject.GetComponent<RectTransform>().anchoredPosition = new Vector2(440, 70f);
        }
        // The collector flag turns on both the coin and star badges, whatever their own flags
        // hold.
        SetActive(PromotionConfig.Promotion.Coin_Tripler, SaveGame._this.dataSaveDetail.isDoubleCoin || SaveGame._this.dataSaveDetail._isCollector ? true : false);
        SetActive(PromotionConfig.Promotion.Star_Doubler, SaveGame._this.dataSaveDetail._isDoubleStar || SaveGame._this.dataSaveDetail._isCollector ? true : false);
        SetActive(PromotionConfig.Promotion.Head_Start, SaveGame._this.dataSaveDetail._autoHeadStart == 1 ? true : false);
        SetActive(PromotionConfig.Promotion.Score_Doubler, SaveGame._this.dataSaveDetail._autoDoubleScore == 1 ? true : false);
        _canvas.gameObject.SetActive(true);
        _canvas.DOFade(1, 1f).OnComplete(() =>
        {
        });
    }
    public void PlayOut()
    {
        _canvas.DOFade(0, .5f).OnComplete(() =>
        {
            _canvas.gameObject.SetActive(false);
        });
    }

    public void SetActive(PromotionConfig.Promotion type, bool val)
    {
        if (SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
        {
            val = false;
        }

        if (type == PromotionConfig.Promotion.Coin_Tripler)
        {
            _coinTriple.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Star_Doubler)
        {
            _starDouble.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Head_Start)
        {
            _headStart.gameObject.SetActive(val);
        }
        else if (type == PromotionConfig.Promotion.Score_Doubler)
        {
            if (SegmentManager._this._isSpecialEvent)
            {
                _doubleScore.gameObject.SetActive(false);
            }
            else
            {
                _doubleScore.gameObject.SetActive(val);
            }
        }
    }
}
