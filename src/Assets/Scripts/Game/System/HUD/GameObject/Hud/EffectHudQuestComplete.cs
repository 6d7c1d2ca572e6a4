/*
 * Queues quest-complete messages and shows them one at a time as a banner that drops in, fades up,
 * holds, then rises and fades out. AddCompleteQuest puts the text in a free slot (state 0) or a
 * new one, marks it state 1, and asks CheckAndPlayCoroutine to start PlayAnim if nothing is
 * running. When PlayAnim ends it frees its slot and checks again, so waiting slots play lowest
 * index first. Nothing starts while the saved daily quest state is None. Start must run before
 * AddCompleteQuest, since it builds the list.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class EffectHudQuestComplete : MonoBehaviour
{
    public Text textQuest;
    public CanvasGroup canvasGroup;

    /// <summary>
    /// Resting local Y of the banner, read once in Start; each animation starts 200 units above it.
    /// </summary>
    private float baseY;

    private List<varQuestDetail> listQuestDetail;
    private Coroutine currentCoroutine;
    /// <summary>
    /// One message slot: state 0 is free, 1 is waiting or playing.
    /// </summary>
    class varQuestDetail
    {
        public int state;
        public string text;
    }
    // 0 : off    1 : on
    void Start()
    {
        baseY = canvasGroup.transform.localPosition.y;
        canvasGroup.alpha = 0;
        listQuestDetail = new List<varQuestDetail>();
        // Seed slot, so the first message reuses it instead of growing the list.
        varQuestDetail valRoot = new varQuestDetail();
        valRoot.state = 0;
        listQuestDetail.Add(valRoot);
    }
    public void AddCompleteQuest(string text)
    {
        varQuestDetail valLast = null;
        for (int i = 0;i < listQuestDetail.Count;i++)
        {
            if (listQuestDetail[i].state == 0)
            {
                valLast = listQuestDetail[i];
                break;
            }
        }
        if (valLast == null)
        {
            valLast = new varQuestDetail();
            valLast.state = 0;
            listQuestDetail.Add(valLast);
        }
        valLast.state = 1;
        StringBuilder tmpString = new StringBuilder();
        tmpString.AppendFormat("{0}", text);
        valLast.text = tmpString.ToString();
        CheckAndPlayCoroutine();
    }

    private IEnumerator PlayAnim(int index)
    {
        // The slot stays at state 1 until the end, so AddCompleteQuest cannot overwrite this text
        // while it shows.
        textQuest.text = listQuestDetail[index].text.ToString();
        // play anim
        var currentPosition = canvasGroup.transform.localPosition;
        currentPosition.y = baseY + 200;
        canvasGroup.transform.localPosition = currentPosition;

        LeanTween.moveLocalY(canvasGroup.gameObject,baseY,0.5f).setEase(LeanTweenType.easeInOutQuad);
        LeanTween.alphaCanvas(canvasGroup,1,0.5f).setEase(LeanTweenType.easeInOutQuad);
        // Timing is 0.5 s in, held until 2.5 s from the start, then 0.5 s out, so each message
        // takes 3 s.
        yield return new WaitForSeconds(2.5f);
        LeanTween.moveLocalY(canvasGroup.gameObject, baseY + 200, 0.5f).setEase(LeanTweenType.easeInOutQuad);
        LeanTween.alphaCanvas(canvasGroup, 0, 0.5f).setEase(LeanTweenType.easeInOutQuad);

        // end anim
        yield return new WaitForSeconds(0.5f);
        listQuestDetail[index].state = 0;
        currentCoroutine = null;
        CheckAndPlayCoroutine();
    }
    public Coroutine GetCoroutineQuestEffect()
    {
        return currentCoroutine;
    }

    private void CheckAndPlayCoroutine()
    {
        if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.None)
        {
            // Nếu không có nhiệm vụ nào tiếp tục thì out luôn
            return;
        }
        if (currentCoroutine == null)
        {
            for (int i = 0; i < listQuestDetail.Count; i++)
            {
                if (listQuestDetail[i].state == 1)
                {
                    currentCoroutine = StartCoroutine(PlayAnim(i));
                    break;
                }
            }
        }
    }
}
