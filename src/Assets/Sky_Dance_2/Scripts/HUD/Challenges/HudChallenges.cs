/*
 * Drives the challenge screen shown during a run. Awake stores the instance in a static field so
 * other code can reach it. Init fills the quest list, the next score multiplier and the group
 * level, and chooses which tap prompts are shown. A tap hides the button and slides the screen
 * out. When the fade ends, the screen is deactivated and HudController is told to leave the
 * challenge state, passing the pause flag read at tap time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class HudChallenges : BaseHUDScreen
{
	public static HudChallenges Instance;
	public QuestHudManager QuestHudManagerChallenge;
	public Text ChallengeHudScoreMulti;
	public Text ChallengeHudGroupQuestLevel;
	public Text ChallengeText;
	public CanvasGroup ChallengeHudCanvasGroupIcon;
	public CanvasGroup ChallengeHudCanvasGroupText;
    public Button ChallengeHudButtonTapToContinue;
    public Text _txtTapToResume;
    public CanvasGroup _canvasGroupChallengeHud;

	private void Awake()
	{		
        Instance = this;
	}

	// Use this for initialization
	void Start ()
	{
		if (_canvasGroupChallengeHud == null)
            _canvasGroupChallengeHud = gameObject.GetComponent<CanvasGroup>();
    }
    public override void InitIn()
    {
    }
    public override void InitOut()
    {
    }

    public void Init(bool isPause, bool disTap){
		QuestHudManagerChallenge.InitText(isPause);
		SaveGame._this.ConfigCurrentMultiScore();
		ChallengeHudScoreMulti.text = SaveGame._this.GetNextMultiScore().ToString();
		ChallengeHudGroupQuestLevel.text =  (SaveGame._this.dataSaveDetail.currentQuestGroup + 1).ToString();

		// The threshold is totalData / 3 - 1, so 300 sheet rows give 99. At or past it, a
		// completed group makes the label show index + 2 instead of index + 1.
		if(SaveGame._this.dataSaveDetail.currentQuestGroup >= GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1){
			if(SaveGame._this.CompleteGroupQuest())
				ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 2).ToString();	
		}
		// The scale is reset on every call because the label is reused. From group index 99 on,
		// the label shows 100 or more and shrinks to 0.88.
		ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(1,1);
		if(SaveGame._this.dataSaveDetail.currentQuestGroup >= 99){
			ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(0.88f, 0.88f);
		}
        // The tap button is shown by default and only disTap hides it; the resume text follows
        // isPause on its own.
        ChallengeHudButtonTapToContinue.gameObject.SetActive(true);
        if (isPause)
        {
            _txtTapToResume.gameObject.SetActive(true);
        }
        else
        {
            _txtTapToResume.gameObject.SetActive(false);
        }
        if (disTap)
        {
            ChallengeHudButtonTapToContinue.gameObject.SetActive(false);
        }
    }
    public void OnButtonChallengeTapToContinue()
    {
        ChallengeHudButtonTapToContinue.gameObject.SetActive(false);
        StartCoroutine(PlayOutHud(HudMainMenu.TypeMove.LeftToRight, HudController.Instance._hudChallenge.GetComponent<CanvasGroup>(), HudController.Instance._hudChallenge.GetComponent<RectTransform>(), HudController.Instance._touchPause));
        CharacterSoundPlay._this.PlaySoundButton();
    }
    IEnumerator PlayOutHud(HudMainMenu.TypeMove typeMove, CanvasGroup canvas, RectTransform rectTransform, bool isPause)
    {
        // DOAnchorPosX targets an absolute X: 300 for LeftToRight and -300 for any other move
        // type.
        float pos = -300;
        if (typeMove == HudMainMenu.TypeMove.LeftToRight)
            pos = 300;
        yield return null;
        rectTransform.DOAnchorPosX(pos, 0.5f).SetEase(Ease.OutQuart);
        canvas.DOFade(0, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
        {
            HudController.Instance._hudChallenge.gameObject.SetActive(false);
            HudController.Instance.OutHudChallenge(isPause);
        });
    }

}
