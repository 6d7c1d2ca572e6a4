/*
 * Plays the quest banner animation during a run. Start records each quest row's resting local Y,
 * and every tween uses that value as its base. The effect refreshes the texts, lifts all rows 200
 * units and hides them, waits one second, then drops them back in from the last row first with a
 * fade. After a five-second hold it lifts them out again from the first row. _isPlayEffect stays
 * true until the rows have left; the banner is turned off two seconds later, or at once through
 * ForceCloseQuestHud.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudQuestInGame : MonoBehaviour
{
	public static HudQuestInGame Instance;
	public RectTransform _effectQuestTop;
	public QuestHudManager _questHudManger;
	[HideInInspector]
	public bool _isPlayEffect;
	private void Awake()
	{	
        Instance = this;
		_isPlayEffect = false;
	}

	// Use this for initialization
	void Start ()
	{
		// The effect positions rows relative to these saved values, so it must not start before
		// Start has run.
		for(int a = 0; a < _questHudManger.listQuestHud.Length; a ++){
			_questHudManger.listQuestHud[a].CurrentLocalY = _questHudManger.listQuestHud[a].transform.localPosition.y;
		}
	}

	public void StartEffectQuestHud(){
		StartCoroutine(CoroutineStartEffectQuestHud());
	}

    IEnumerator CoroutineStartEffectQuestHud()
    {
        _isPlayEffect = true;
        _questHudManger.InitText(false);
        _effectQuestTop.gameObject.SetActive(true);
        for (int a = 0; a < _questHudManger.listQuestHud.Length; a++)
        {
            Vector3 localPos = _questHudManger.listQuestHud[a].transform.localPosition;
            localPos.y = _questHudManger.listQuestHud[a].CurrentLocalY + 200;
            _questHudManger.listQuestHud[a].transform.localPosition = localPos;
            _questHudManger.listQuestHud[a].canvasGroup.alpha = 0;
        }
        // These waits use scaled time, so the sequence stalls while timeScale is zero.
        yield return new WaitForSeconds(1f);
        for (int a = _questHudManger.listQuestHud.Length - 1; a >= 0; a--)
        {
            _questHudManger.listQuestHud[a].gameObject.transform.DOLocalMoveY(_questHudManger.listQuestHud[a].CurrentLocalY, .5f).SetEase(Ease.OutBack);
            _questHudManger.listQuestHud[a].canvasGroup.DOFade(1, .5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.1f);
        }
        yield return new WaitForSeconds(5f);
        for (int a = 0; a < _questHudManger.listQuestHud.Length; a++)
        {
            _questHudManger.listQuestHud[a].gameObject.transform.DOLocalMoveY(_questHudManger.listQuestHud[a].CurrentLocalY + 200, .5f).SetEase(Ease.InOutQuad);
            _questHudManger.listQuestHud[a].canvasGroup.DOFade(0, .5f).SetEase(Ease.Linear);
            yield return new WaitForSeconds(0.1f);
        }
        _isPlayEffect = false;
        yield return new WaitForSeconds(2f);
        _effectQuestTop.gameObject.SetActive(false);
    }


	public void ForceCloseQuestHud(){
		if(_effectQuestTop.gameObject.activeSelf){
			_effectQuestTop.gameObject.SetActive(false);
		}
	}
}
