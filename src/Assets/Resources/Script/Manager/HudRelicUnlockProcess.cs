/*
 * Shows and hides a small relic quest progress badge. SetAppearRelicUnlock shows it only when a
 * quest index is set, the tutorial is over and that relic is Relic_IsON, fills the bar from
 * SaveGame's quest percent, and returns whether it showed. SetRunOutRelicUnlock fades it on real
 * time and deactivates it after half a second.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HudRelicUnlockProcess : MonoBehaviour
{
    public static HudRelicUnlockProcess Instance;

    public CanvasGroup _canvasRelicUnlockStatus;
    public Image _iconRelicUnlock;
    public Image _relicUnlockFill;
    
    void Awake()
    {
        Instance = this;
    }

    public bool SetAppearRelicUnlock ()
    {
        if (
            MainCharacter._this._indexRelicQuest != -1 &&
            TutorialControl._this.IsInTutorialState() == false &&
            SaveGame._this.dataSaveDetail._listRelic[MainCharacter._this._indexRelicQuest]._state ==
            SaveGame.Relic.StateRelic.Relic_IsON
        )
        {
            _canvasRelicUnlockStatus.gameObject.SetActive (true);
            _canvasRelicUnlockStatus.alpha = 0;
            _iconRelicUnlock.sprite = RelicHudObject._this._listRelic[MainCharacter._this._indexRelicQuest]._iconGray;
            _iconRelicUnlock.SetNativeSize ();

            _relicUnlockFill.fillAmount = SaveGame._this.GetPercentRelicQuest (MainCharacter._this._indexRelicQuest);

            // This fade-in uses LeanTween's default timing, unlike the real-time fade-out.
            LeanTween.alphaCanvas (_canvasRelicUnlockStatus, 1, 0.5f);

            return true;
        }

        return false;
    }

    public void SetRunOutRelicUnlock ()
    {
        StartCoroutine (RunOutRelicUnlock ());
    }

    IEnumerator RunOutRelicUnlock ()
    {
        LeanTween.alphaCanvas (_canvasRelicUnlockStatus, 0, 0.5f).setEase (LeanTweenType.easeInOutQuad).setUseEstimatedTime (true);
        yield return new WaitForSecondsRealtime (.5f);
        _canvasRelicUnlockStatus.gameObject.SetActive (false);
    }
    
}
