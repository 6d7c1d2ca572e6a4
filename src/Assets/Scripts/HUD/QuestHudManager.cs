/*
 * Drives the three-slot challenge panel: it fills each QuestHud child with the current quest
 * group's description, progress percent, tick icon and text color, and animates the change from
 * one group to the next. Quest rows come from the quest_design sheet, three per group, and each
 * row's quest_id is matched to a quest_type row whose index is also its enumTypeQuest value.
 * InitText paints a static view and, outside pause, marks saved quests that reached 100% as
 * Complete. InitTextCompete waits for the panel to fade out, then plays tick effects for newly
 * finished quests and, once a group is done, slides the panel out and back in with the next group.
 * Progress comes from lifetime counters in the save data, or from MainCharacter while paused.
 */
using DG.Tweening;
using System.Collections;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class QuestHudManager : MonoBehaviour
{
    /// <summary>
    /// Text color for a finished quest; also the target color of the fade in
    /// PlayEffectCompleteQuest.
    /// </summary>
    public Color completeText;
    /// <summary>
    /// Text color for a quest still in progress.
    /// </summary>
    public Color notCompelteText;

    /// <summary>
    /// Replaced in InitValue by the QuestHud children in hierarchy order, so slot i shows quest i
    /// of the group and reads questState[i]; the drawing code expects three children.
    /// </summary>
    public QuestHud[] listQuestHud = new QuestHud[3];

    /// <summary>
    /// Each member's value is a row index in the quest_type sheet: GetTypeQuest casts the matching
    /// row index to this enum and callers index that sheet with (int)type, so reordering members or
    /// sheet rows breaks the mapping.
    /// </summary>
    public enum enumTypeQuest
    {
        unknow = -1,
        land_01,
        land_02,
        land_03,
        land_04,
        score_01,
        score_02,
        score_03,
        jump_01,
        jump_02,
        jump_03,
        jump_04,
        jump_05,
        jump_06,
        landtrick_01,
        landtrick_02,
        landtrick_03,
        landtrick_04,
        landtrick_05,
        landtrick_06,
        landtrick_07,
        landtrick_08,
        landtrick_09,
        landtrick_10,
        landtrick_11,
        landtrick_12,
        coin_01,
        coin_02,
        coin_03,
        coin_04,
        coin_05,
        coin_06,
        coin_07,
        coinspent_01,
        coinspent_02,
        chasm_01,
        chasm_02,
        chasm_03,
        survice_01,
        survice_02,
        cloud_01,
        cloud_02,
        cloud_03,
        trophy_01,
        trophy_02,
        trophy_03,
        trophy_04,
        trophy_05,
        combo_land_jump_01,
        combo_land_jump_02,
        combo_land_jump_03,
        moment_land_jump_01,
        moment_land_jump_02,
        moment_land_jump_03,
        moment_land_jump_04,
        moment_land_jump_05,
        moment_land_jump_06,
        ziczac_01,
        ziczac_02,
        ziczac_03,
        combo_charm_land_01,
        combo_charm_land_02,
        combo_charm_land_03,
        land_05,
        land_06,
        jump_07,
        hit_sandfall_1,
        hit_sandfall_2,
        hit_sandfall_3,
        hit_sandfall_4,
        bonus_score_01,
        bonus_score_02,
        treasure_box_01,
        treasure_box_02,
        coin_08,
        trophy_06,
        /// <summary>
        /// The explicit 75 equals the value this member would get anyway after trophy_06 (74), so
        /// the following members stay in step with the sheet rows.
        /// </summary>
        run_not_touch_01 = 75,
        single_touch_01,
        single_touch_02,
        single_touch_03,
        single_touch_04,
        single_touch_05,
        single_touch_06,
        double_jump_01,
        double_jump_02,
        double_jump_03,
        double_jump_04,
        double_jump_05,
        double_jump_06,
        triple_jump_01,
        triple_jump_02,
        triple_jump_03,
        triple_jump_04,
        triple_jump_05,
        triple_jump_06
    }

    private void Start()
    {
        InitValue();
    }

    /// <summary>
    /// Called again at the start of InitText and PlayQuestComplete, so neither draws into the
    /// three-entry placeholder array from the field initializer.
    /// </summary>
    private void InitValue()
    {
        listQuestHud = GetComponentsInChildren<QuestHud>();
    }

    /// <summary>
    /// Paints the panel for the current quest group. With isPause true, progress for each slot
    /// comes from MainCharacter and saved quest states are left untouched; with false, saved
    /// counters are used and any NotComplete quest at 100% or more is marked Complete in the save
    /// data.
    /// </summary>
    public void InitText(bool isPause)
    {
        // True when the current group is the last one the design sheet holds and all its quests
        // are done; e.g. with 30 rows there are 10 groups, so group index 9 with every quest
        // finished qualifies. In that case the slot loop draws nothing and only the coming-soon
        // message is shown.
        bool completeAll = SaveGame._this.dataSaveDetail.currentQuestGroup >= GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1
            && SaveGame._this.CompleteGroupQuest();
        InitValue();

        var saveGame = SaveGame._this.dataSaveDetail;

        // First design row of this group: group 4 with three slots starts at row 12, so
        // currentIndex + i must stay below the sheet's row count.
        int currentIndex = saveGame.currentQuestGroup * listQuestHud.Length;

        for (int i = 0; i < listQuestHud.Length; i++)
        {
            var questDesign = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[currentIndex + i];
            enumTypeQuest type = GetTypeQuest(questDesign.quest_id);

            // Indexing by (int)type needs quest_id to be found in quest_type; unknow would be -1.
            var questType = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_type._propertyDetail[(int)type];

            // Reset because the coming-soon layout enlarges the middle slot's font to 50.
            listQuestHud[i].text.fontSize = 25;

            if (!completeAll)
            {
                if (!isPause)
                {
                    float percent = GetPercentComplete(type, questDesign.value);
                    // The state is written before the icon and color are chosen below, so the same
                    // call already draws the quest as finished.
                    if (saveGame.questState[i] == SaveGame.enumQuestState.NotComplete && percent >= 100)
                    {
                        SaveGame._this.dataSaveDetail.questState[i] = SaveGame.enumQuestState.Complete;
                    }
                }


                // Re-shown because the coming-soon layout hides slots 0 and 2.
                listQuestHud[i].canvasGroup.gameObject.SetActive(true);

                var stringBuilder = new StringBuilder();

                // The survival quest's value is a duration in seconds and is shown in words via
                // GetTimeString; every other type passes value and value_2 as format arguments {0}
                // and {1}.
                if (type == enumTypeQuest.survice_01)
                {
                    stringBuilder.AppendFormat(questType.quest_description, GetTimeString(questDesign.value));
                    float percent = GetPercentComplete(type, questDesign.value);

                    if (isPause)
                    {
                        percent = MainCharacter._this.GetPercentComplete(i, type, questDesign.value);
                    }

                    // Only partial progress gets a suffix, truncated toward zero: 37.8 shows "
                    // (37%)"; below 1% and at 100% or more nothing is added.
                    if (percent >= 1 && percent < 100)
                    {
                        stringBuilder.AppendFormat(" ({0}%)", (int)percent);
                    }

                    listQuestHud[i].text.text = stringBuilder.ToString();
                }
                else
                {
                    stringBuilder.AppendFormat(questType.quest_description, questDesign.value, questDesign.value_2);
                    float percent = GetPercentComplete(type, questDesign.value);

                    if (isPause)
                    {
                        percent = MainCharacter._this.GetPercentComplete(i, type, questDesign.value);
                    }

                    if (percent >= 1 && percent < 100)
                    {
                        stringBuilder.AppendFormat(" ({0}%)", (int)percent);
                    }

                    listQuestHud[i].text.text = stringBuilder.ToString();
                }

                // Restores full opacity in case a completion effect left the icon transparent.
                listQuestHud[i].iconComplete.color = Color.white;

                if (saveGame.questState[i] == SaveGame.enumQuestState.NotComplete)
                {                   
                    //Current state: compleing

                    listQuestHud[i].iconComplete.gameObject.SetActive(false);
                    listQuestHud[i].text.color = notCompelteText;
                    // Here the percent only decides the tick and the color: at 100% or more a
                    // quest still saved as NotComplete, for example while paused, is already drawn
                    // as finished.
                    float percent = GetPercentComplete(type, questDesign.value);

                    if (isPause)
                    {
                        percent = MainCharacter._this.GetPercentComplete(i, type, questDesign.value);
                    }

                    if (percent >= 1 && percent < 100)
                    {
                        stringBuilder.AppendFormat(" ({0}%)", (int)percent);
                    }
                    else if (percent >= 100)
                    {
                        listQuestHud[i].iconComplete.gameObject.SetActive(true);
                        listQuestHud[i].text.color = completeText;
                    }
                    
                }
                else if(saveGame.questState[i] == SaveGame.enumQuestState.Complete || saveGame.questState[i] == SaveGame.enumQuestState.PreCompete)
                {
                    //Current state: complete

                    listQuestHud[i].iconComplete.gameObject.SetActive(true);
                    // PreCompete quests are drawn as finished here too, without the animated tick
                    // PlayQuestComplete gives them.
                    listQuestHud[i].text.color = completeText;
                }
            }
        }

        if (completeAll)
        {
            for (int i = 0; i < listQuestHud.Length; i++)
            {
                // Final-group layout: the outer slots are hidden and the middle one carries the
                // message in a large font.
                if (i == 0 || i == 2)
                {
                    listQuestHud[i].canvasGroup.gameObject.SetActive(false);
                }
                else
                {
                    listQuestHud[i].canvasGroup.gameObject.SetActive(true);
                    listQuestHud[i].iconComplete.gameObject.SetActive(false);
                    listQuestHud[i].text.color = completeText;
                    listQuestHud[i].text.text = "more challenges are coming soon";
                    listQuestHud[i].text.fontSize = 50;
                }
            }
        }
    }

    /// <summary>
    /// Animated tick for one slot: after timeDelay it makes the icon transparent white, plays the
    /// check sound, fades the icon in over timeIconAppear and then, once that fade ends, fades the
    /// text to completeText over timeTextChangeColor. The DOTween tweens keep running after the
    /// coroutine returns.
    /// </summary>
    private IEnumerator PlayEffectCompleteQuest(int index, float timeDelay, float timeIconAppear, float timeTextChangeColor)
    {
        yield return new WaitForSeconds(timeDelay);

        Color colorBase = new Color(1, 1, 1, 0);

        listQuestHud[index].iconComplete.color = colorBase;

        CharacterSoundPlay._this.PlaySoundQuestCheck();

        listQuestHud[index].iconComplete.DOColor(Color.white, timeIconAppear);

        listQuestHud[index].text.DOColor(completeText, timeTextChangeColor).SetDelay(timeIconAppear);
    }

    /// <summary>
    /// Group-change transition: slides every slot and the icon and text groups off to the right
    /// while fading them, rewrites the slots for the current group while they are invisible,
    /// updates the level and multiplier labels, then slides everything back to x = 0 and unlocks
    /// the panel. Texts and labels are read from the group the save points to after timeDelay.
    /// </summary>
    private IEnumerator PlayEffectCompleteAll(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);

        // Horizontal local offsets used as off-screen positions; the slots leave toward +667 and
        // regular slots come back from -667.
        int targetRight = 667;
        int targetLeft = -667;

        for (int i = 0; i < listQuestHud.Length; i++)
        {
            LeanTween.alphaCanvas(listQuestHud[i].canvasGroup, 0, 0.5f);
            LeanTween.moveLocalX(listQuestHud[i].gameObject, targetRight, 0.5f).setEase(LeanTweenType.easeInOutQuad);
            // Staggers the slots by 0.1 s; with three slots the text group starts at 0.4 s and its
            // 0.5 s tween ends at 0.9 s, which the 0.5 s wait below covers.
            yield return new WaitForSeconds(0.1f);
        }

        LeanTween.alphaCanvas(HudChallenges.Instance.ChallengeHudCanvasGroupIcon, 0, 0.5f);
        LeanTween.moveLocalX(HudChallenges.Instance.ChallengeHudCanvasGroupIcon.gameObject, targetRight, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        yield return new WaitForSeconds(0.1f);

        LeanTween.alphaCanvas(HudChallenges.Instance.ChallengeHudCanvasGroupText, 0, 0.5f);
        LeanTween.moveLocalX(HudChallenges.Instance.ChallengeHudCanvasGroupText.gameObject, targetRight, 0.5f).setEase(LeanTweenType.easeInOutQuad);

        yield return new WaitForSeconds(0.5f);

        var saveGame = SaveGame._this.dataSaveDetail;

        // Jumped straight to the left while transparent, so the entry slide comes from the
        // opposite side.
        var currentLocal = HudChallenges.Instance.ChallengeHudCanvasGroupIcon.transform.localPosition;
        currentLocal.x = targetLeft;
        HudChallenges.Instance.ChallengeHudCanvasGroupIcon.transform.localPosition = currentLocal;
        currentLocal = HudChallenges.Instance.ChallengeHudCanvasGroupText.transform.localPosition;
        currentLocal.x = targetLeft;
        HudChallenges.Instance.ChallengeHudCanvasGroupText.transform.localPosition = currentLocal;

        for (int i = 0; i < listQuestHud.Length; i++)
        {
            // Reset from the coming-soon size; this path uses 30 where InitText uses 25.
            listQuestHud[i].text.fontSize = 30;

            // If the group just finished was the last in the sheet, the slots get the coming-soon
            // layout instead of new quests.
            if (SaveGame._this.dataSaveDetail.currentQuestGroup >= GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1
                && SaveGame._this.CompleteGroupQuest())
            {
                if (i == 0 || i == 2)
                {
                    listQuestHud[i].canvasGroup.gameObject.SetActive(false);
                }
                else
                {
                    listQuestHud[i].canvasGroup.gameObject.SetActive(true);
                    listQuestHud[i].iconComplete.gameObject.SetActive(false);
                    listQuestHud[i].text.text = "more challenges are coming soon";
                    listQuestHud[i].text.fontSize = 50;
                }
            }
            else
            {
                listQuestHud[i].canvasGroup.gameObject.SetActive(true);
                listQuestHud[i].iconComplete.gameObject.SetActive(false);
                listQuestHud[i].text.color = notCompelteText;

                // Same row arithmetic as InitText but counting by the saved state list: group 2
                // with three states gives rows 6, 7 and 8.
                int currentDesign = saveGame.currentQuestGroup * saveGame.questState.Count + i;
                var questDesign = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[currentDesign];

                enumTypeQuest type = GetTypeQuest(questDesign.quest_id);

                var questType = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_type._propertyDetail[(int)type];

                var stringBuilder = new StringBuilder();

                // Unlike InitText, no percent is appended here, and only trophy_06 receives
                // value_2; other non-survival types get value alone.
                if (type == enumTypeQuest.survice_01)
                {
                    stringBuilder.AppendFormat(questType.quest_description, GetTimeString(questDesign.value));
                }
                else if (type == enumTypeQuest.trophy_06)
                {
                    stringBuilder.AppendFormat(questType.quest_description, questDesign.value, questDesign.value_2);
                }
                else
                {
                    stringBuilder.AppendFormat(questType.quest_description, questDesign.value);
                }

                listQuestHud[i].text.text = stringBuilder.ToString();

                // Only the regular layout parks slots on the left; in the coming-soon layout they
                // keep the right-hand position from the exit slide and slide back in from there.
                currentLocal = listQuestHud[i].gameObject.transform.localPosition;
                currentLocal.x = targetLeft;
                listQuestHud[i].gameObject.transform.localPosition = currentLocal;
            }
        }

        // The multiplier is recomputed before GetNextMultiScore is read for the label.
        SaveGame._this.ConfigCurrentMultiScore();

        HudChallenges.Instance.ChallengeHudScoreMulti.text = SaveGame._this.GetNextMultiScore().ToString();

        // The level label is one-based: group index 4 shows "5".
        HudChallenges.Instance.ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 1 ).ToString();

        if (SaveGame._this.dataSaveDetail.currentQuestGroup >= GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1
            && SaveGame._this.CompleteGroupQuest())
        {
            // After the last group is finished the label shows the following number, e.g. group
            // index 9 shows "11".
            HudChallenges.Instance.ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 2).ToString();
        }

        HudChallenges.Instance.ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(1, 1);

        // Index 99 displays "100", so from there on the label is scaled to 0.88.
        if (SaveGame._this.dataSaveDetail.currentQuestGroup >= 99)
        {
            HudChallenges.Instance.ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(0.88f, 0.88f);
        }
        CharacterSoundPlay._this.PlaySoundNewChallenge();

        for (int i = 0; i < listQuestHud.Length; i++)
        {
            // Entry tweens last 1 s with easeOutBack, staggered by 0.1 s like the exit.
            LeanTween.alphaCanvas(listQuestHud[i].canvasGroup, 1, 1);
            LeanTween.moveLocalX(listQuestHud[i].gameObject, 0, 1).setEase(LeanTweenType.easeOutBack);
            yield return new WaitForSeconds(0.1f);
        }

        LeanTween.alphaCanvas(HudChallenges.Instance.ChallengeHudCanvasGroupIcon, 1, 1);
        LeanTween.moveLocalX(HudChallenges.Instance.ChallengeHudCanvasGroupIcon.gameObject, 0, 1).setEase(LeanTweenType.easeOutBack);
        yield return new WaitForSeconds(0.1f);

        LeanTween.alphaCanvas(HudChallenges.Instance.ChallengeHudCanvasGroupText, 1, 1);
        LeanTween.moveLocalX(HudChallenges.Instance.ChallengeHudCanvasGroupText.gameObject, 0, 1).setEase(LeanTweenType.easeOutBack);

        yield return new WaitForSeconds(0.5f);

        // The panel becomes clickable again only here, 0.5 s after the last entry tween starts;
        // PlayQuestComplete locked it before starting this coroutine.
        HudChallenges.Instance._canvasGroupChallengeHud.interactable = true;
    }

    /// <summary>
    /// Unlocks the panel after the tick animations when no group change follows; timeDelay is the
    /// end time computed in PlayQuestComplete.
    /// </summary>
    private IEnumerator ActiveWhenEffectComplete(float timeDelay)
    {
        yield return new WaitForSeconds(timeDelay);
        HudChallenges.Instance._canvasGroupChallengeHud.interactable = true;
    }

    /// <summary>
    /// End-of-run view: waits until the challenge panel is fully transparent, then paints each slot
    /// from MainCharacter.listQuestStatus, animates quests in PreCompete state, and afterwards
    /// either unlocks the panel or plays the group-change transition.
    /// </summary>
    private IEnumerator PlayQuestComplete()
    {
        // Checked once per frame; the loop ends only when alpha is exactly 0.
        while (HudChallenges.Instance._canvasGroupChallengeHud.alpha != 0)
        {
            yield return null;
        }

        HudChallenges.Instance.ChallengeHudScoreMulti.text = SaveGame._this.GetNextMultiScore().ToString();

        HudChallenges.Instance.ChallengeHudGroupQuestLevel.text = (SaveGame._this.dataSaveDetail.currentQuestGroup + 1).ToString();

        HudChallenges.Instance.ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(1, 1);

        if (SaveGame._this.dataSaveDetail.currentQuestGroup >= 99)
        {
            HudChallenges.Instance.ChallengeHudGroupQuestLevel.transform.localScale = new Vector3(0.88f, 0.88f);
        }

        bool IsNeedPerformEffect = false;
        InitValue();

        var listQuestStatus = MainCharacter._this.listQuestStatus;

        float timeDelayBegin = 0.5f;
        for (int i = 0; i < listQuestStatus.Length; i++)
        {          
            // Rows are taken as group × 3 + i here, and listQuestStatus supplies the slot text
            // rather than the design sheet.
            var questDesign = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design._propertyDetail[SaveGame._this.dataSaveDetail.currentQuestGroup * 3 + i];
            enumTypeQuest type = GetTypeQuest(questDesign.quest_id);

            var stringBuilder = new StringBuilder();
            stringBuilder.Append(listQuestStatus[i].Text);

            listQuestHud[i].iconComplete.color = Color.white;

            if (listQuestStatus[i].state == SaveGame.enumQuestState.NotComplete)
            {               
                //Current state stilll compleing quest

                listQuestHud[i].iconComplete.gameObject.SetActive(false);
                listQuestHud[i].text.color = notCompelteText;

                // Percent comes from saved counters only; types GetPercentComplete does not track
                // stay at 0 and get no suffix.
                float percent = GetPercentComplete(type, questDesign.value);
                if (percent >= 1 && percent < 100)
                {
                    stringBuilder.AppendFormat(" ({0}%)", (int)percent);
                }
            }
            else if (listQuestStatus[i].state == SaveGame.enumQuestState.PreCompete)
            {
                //Current state is precompele
                //Chuyen thanh complete

                IsNeedPerformEffect = true;
                listQuestHud[i].iconComplete.gameObject.SetActive(true);
                Color baseColor = Color.white;
                baseColor.a = 0.0f;
                listQuestHud[i].iconComplete.color = baseColor;
                listQuestHud[i].text.color = notCompelteText;
                // Each pending tick starts 0.5 s after the previous one: with two PreCompete
                // quests the effects begin at 0.5 s and 1.0 s and timeDelayBegin ends at 1.5 s,
                // which then delays the unlock or the group transition.
                StartCoroutine(PlayEffectCompleteQuest(i, timeDelayBegin, 0.25f, 0.25f));
                timeDelayBegin += 0.5f;
            }
            else if (listQuestStatus[i].state == SaveGame.enumQuestState.Complete)
            {
                //Current state is complete cac quest truoc da completed

                listQuestHud[i].iconComplete.gameObject.SetActive(true);
                listQuestHud[i].text.color = completeText;
            }


            listQuestHud[i].text.text = stringBuilder.ToString();
        }

        if (IsNeedPerformEffect)
        {        
            // Locked only when something animates; each path below ends by starting a coroutine
            // that unlocks it.
            HudChallenges.Instance._canvasGroupChallengeHud.interactable = false;

            // While the design still has quests left, the group counts as finished when no status
            // is NotComplete; then the save is advanced and the transition runs, otherwise the
            // panel just unlocks after the ticks.
            if (!SaveGame._this.IsCompleteQuestDesign())
            {
                bool IsCompleteAll = true;
                for (int i = 0; i < listQuestStatus.Length; i++)
                {
                    if (listQuestStatus[i].state == SaveGame.enumQuestState.NotComplete)
                    {
                        IsCompleteAll = false;
                    }
                }

                if (IsCompleteAll)
                {
                    // Called before the transition starts; the transition reads the group index
                    // from the save only after its delay.
                    SaveGame._this.ComplateAllQuest();
                    StartCoroutine(PlayEffectCompleteAll(timeDelayBegin));
                }
                else
                {
                    StartCoroutine(ActiveWhenEffectComplete(timeDelayBegin));
                }
            }
            else if(SaveGame._this.CompleteGroupQuest() 
                && SaveGame._this.dataSaveDetail.currentQuestGroup >= GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / 3 - 1)
            {            
                // Final group finished: the transition ends on the coming-soon layout.
                StartCoroutine(PlayEffectCompleteAll(timeDelayBegin));
            }
            else
            {
                StartCoroutine(ActiveWhenEffectComplete(timeDelayBegin));
            }
            
        }

        // Shown on every path, including when nothing animates.
        HudChallenges.Instance.ChallengeHudButtonTapToContinue.gameObject.SetActive(true);
    }

    /// <summary>
    /// Entry point for the end-of-run panel: hides the resume prompt and starts PlayQuestComplete,
    /// which idles until the panel's alpha reaches 0.
    /// </summary>
    public void InitTextCompete()
    {
        HudChallenges.Instance._txtTapToResume.gameObject.SetActive(false);
        StartCoroutine(PlayQuestComplete());
    }

    /// <summary>
    /// design must be a quest_id present in the quest_type sheet; an unknown id maps to unknow
    /// (-1), which is not a valid row index.
    /// </summary>
    public static GameDesign.FileSkyDance_Challenges.Sheetquest_type.PropertyDetail GetQuestTypeDetail(string design)
    {
        enumTypeQuest type = GetTypeQuest(design);
        return GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_type._propertyDetail[(int)type];
    }

    /// <summary>
    /// Linear search over the quest_type rows; the row index itself becomes the enum value, and the
    /// first matching row wins if ids repeat. design must not be null, since Equals is called on
    /// it.
    /// </summary>
    public static enumTypeQuest GetTypeQuest(string design)
    {
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_type.totalData; i++)
        {
            if (design.Equals(GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_type._propertyDetail[i].quest_id))
            {
                return (enumTypeQuest)i;
            }
        }

        return enumTypeQuest.unknow;
    }

    /// <summary>
    /// Lifetime progress toward valueComplete from saved counters, on a 0–100 scale: InverseLerp
    /// clamps the ratio to 0..1, so 5 perfect landings against a target of 20 gives 25 and 30
    /// against 20 gives 100. Types without a case, and unknow, return 0.
    /// </summary>
    public static float GetPercentComplete(enumTypeQuest typeQuest, float valueComplete)
    {
        var dataSaveDetail = SaveGame._this.dataSaveDetail;

        float lerp = 0;
        switch (typeQuest)
        {
            case enumTypeQuest.land_02:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectLanding);
                break;
            case enumTypeQuest.score_02:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.totalScorePoint));
                break;
            case enumTypeQuest.score_03:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(SaveGame._this.GetCurrentQuest15MinScoreTotalScore()));
                break;
            case enumTypeQuest.jump_02:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectJump);
                break;
            case enumTypeQuest.landtrick_05:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countLandingWhileDrivingLeft);
                break;
            case enumTypeQuest.landtrick_06:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countLandingWhileDrivingRight);
                break;
            case enumTypeQuest.landtrick_11:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectLandingWhileDrivingLeft);
                break;
            case enumTypeQuest.landtrick_12:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectLandingWhileDrivingRight);
                break;
            case enumTypeQuest.coin_02:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.totalCoinCollect));
                break;
            case enumTypeQuest.coin_04:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.totalCoinCollectWhileJumping));
                break;
            case enumTypeQuest.coin_07:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectGrinds);
                break;
            case enumTypeQuest.coinspent_02:
                // Counts characters currently owned, whether merely bought or the one selected.
                int characterBougedAmount = 0;
                for (int i = 0; i < dataSaveDetail.listCharacterShop.Count; i++)
                {
                    if (dataSaveDetail.listCharacterShop[i].state == SaveGame.CharacterShop.enumCharacterShopState.bough
                        || dataSaveDetail.listCharacterShop[i].state == SaveGame.CharacterShop.enumCharacterShopState.chossing)
                    {
                        characterBougedAmount += 1;
                    }
                }
                lerp = Mathf.InverseLerp(0, valueComplete, characterBougedAmount);
                break;
            case enumTypeQuest.chasm_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countDiveAcrossChasm);
                break;
            // Both trophy types measure the same lifetime counter.
            case enumTypeQuest.trophy_06:
            case enumTypeQuest.trophy_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countTrophyTake);
                break;
            case enumTypeQuest.trophy_05:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countTrophyTakeAtNight);
                break;
            case enumTypeQuest.combo_land_jump_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countComboJumpAfterLanding);
                break;
            case enumTypeQuest.moment_land_jump_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countMomentLandJump);
                break;
            case enumTypeQuest.moment_land_jump_06:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countPerfectMomentLandJump);
                break;
            case enumTypeQuest.combo_charm_land_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countComboCharmLand);
                break;
            case enumTypeQuest.hit_sandfall_2:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countHitSandFall);
                break;
            case enumTypeQuest.hit_sandfall_4:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countHitSandFallOnAir);
                break;
            case enumTypeQuest.ziczac_03:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countZicZac);
                break;
            case enumTypeQuest.bonus_score_01:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.bonusScorePoint));
                break;
            case enumTypeQuest.treasure_box_01:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countTreasure);
                break;
            case enumTypeQuest.treasure_box_02:
                lerp = Mathf.InverseLerp(0, valueComplete, dataSaveDetail.countGoldTreasure);
                break;
            case enumTypeQuest.single_touch_02:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countLanding));
                break;
            case enumTypeQuest.single_touch_05:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectOneTouch));
                break;
            case enumTypeQuest.double_jump_02:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countDoubleJump));
                break;
            case enumTypeQuest.double_jump_05:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectDoubleJump));
                break;
            case enumTypeQuest.triple_jump_02:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countTripleJump));
                break;
            case enumTypeQuest.triple_jump_05:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectTripleJump));
                break;
            case enumTypeQuest.land_05:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectLandingWhenSun));
                break;
            case enumTypeQuest.land_06:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectLandingWhenNoSunMoon));
                break;
            case enumTypeQuest.jump_07:
                lerp = Mathf.InverseLerp(0, valueComplete, System.Convert.ToSingle(dataSaveDetail.countPerfectJumpWhenMoon));
                break;
            default:
                break;
        }

        return lerp * 100;
    }

    /// <summary>
    /// Splits seconds into minutes and seconds for quest descriptions: 45 gives "45 seconds", 60
    /// gives "1 minute", 90 gives "1 minute 30 seconds" and 180 gives "3 minutes".
    /// </summary>
    public static string GetTimeString(int sec)
    {
        int min = sec / 60;
        int seconds = sec % 60;

        string returnString = string.Empty;

        if (min == 0)
        {
            returnString = seconds + " seconds";
        }
        else if (min == 1)
        {
            if (seconds == 0)
                returnString = min + " minute";
            else
                returnString = min + " minute " + seconds + " seconds";
        }
        else
        {
            if (seconds == 0)
                returnString = min + " minutes";
            else
                returnString = min + " minutes " + seconds + " seconds";
        }

        return returnString;
    }
}
