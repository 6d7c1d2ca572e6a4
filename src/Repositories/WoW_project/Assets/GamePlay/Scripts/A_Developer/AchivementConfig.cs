/*
 * Turns quest type ids from the design sheet into an enum and reports achievement progress to the
 * Google service. CompleteAchivement reports a single achievement at 100 and marks it complete
 * once the service confirms. ReportAchivement walks the saved achievements that are not yet
 * complete, divides each save counter by its design target, stores the higher percent and reports
 * it. An entry becomes Complete only when the report succeeds at 100 percent.
 */
using UnityEngine;

public class AchivementConfig : MonoBehaviour
{
    /// <summary>
    /// The values run from 0 in declaration order and GetTypeAchivement casts a sheet row index to
    /// this enum, so the order here must match the rows of the type sheet.
    /// </summary>
    public enum enumTypeAchivement
    {
        unknow = -1,
        time_01,
        score_01,       // ทำคะเเนนสูงสุดได้หลัก xxx xxx xxx xxx
        score_02,       // คะเเนน Jump on Air /25/
        jump_01,       // Jump ต่อเนื่อง ขอ perfect ครบ 100 ครั้ง
        land_01,         // Land ต่อเนื่อง ขอ perfect ครบ 100 ครั้ง
        coin_01,       // เก็บเหรียญได้ 1000000 เหรียญ
        trophy_01      // เก็บถ้วยทั้งหมด 50 ถ้วย
    }
    public static AchivementConfig _this;
    private void Awake()
    {
        _this = this;
    }

    /// <summary>
    /// Linear search by quest_id. A match on row 2 returns (enumTypeAchivement)2, which is
    /// score_02, and no match returns unknow.
    /// </summary>
    public static enumTypeAchivement GetTypeAchivement(string design)
    {
        for (int i = 0; i < GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_achievement_type.totalData; i++)
        {
            if (design.Equals(GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_achievement_type._propertyDetail[i].quest_id))
            {
                return (enumTypeAchivement)i;
            }
        }
        return enumTypeAchivement.unknow;
    }

    #region CompleteAchivement
    public void CompleteAchivement(int index)
    {
        bool checkConnext = false;

        if (GoogleService._this.IsAuthenticated())
        {
            checkConnext = true;
        }
        if (checkConnext == true)
        {
            GameDesign.FileSkyDance_Challenges.Sheetachievements.PropertyDetail data = GameDesign.Instance._FileSkyDance_Challenges._Sheetachievements._propertyDetail[index];
            // Marked PreCompete before the call. If the callback never reports success, the entry
            // stays eligible for PlayReportAchivement, which also retries PreCompete entries.
            SaveGame._this.dataSaveDetail.listAchivementDetail[index].state = SaveGame.enumQuestState.PreCompete;
            GoogleService._this.ReportAchivement(data.quest_android_id, index, 100, (complete, achieveId, idx, progress) =>
            {
                if (complete)
                {
                    // Uses the index handed back by the service, not the captured one.
                    SaveGame._this.dataSaveDetail.listAchivementDetail[idx].state = SaveGame.enumQuestState.Complete;
                }
            });
        }
    }
    #endregion
    #region OLD CODE
    public void ReportAchivement()
    {    
        bool checkConnext = false;

        checkConnext = GoogleService._this.IsAuthenticated();
        // Any exception from the reporting loop is logged instead of propagating.
        try
        {
            if (checkConnext == true)
            {
                PlayReportAchivement();
            }
        }
        catch(System.Exception ex)
        {
            Debug.LogError("Report Achievement Error:" + ex);
        }
    }
    private void PlayReportAchivement()
    {
        Debug.Log("<== SaveGame._this.dataSaveDetail.listAchivementDetail.Count: " + SaveGame._this.dataSaveDetail.listAchivementDetail.Count);

        for (int i = 0, iMax = SaveGame._this.dataSaveDetail.listAchivementDetail.Count; i < iMax; i++)
        {
            if (SaveGame._this.dataSaveDetail.listAchivementDetail[i].state == SaveGame.enumQuestState.None ||
                SaveGame._this.dataSaveDetail.listAchivementDetail[i].state == SaveGame.enumQuestState.PreCompete)
            {
                // Saved entries with no matching design row are skipped.
                if (i >= GameDesign.Instance._FileSkyDance_Challenges._Sheetachievements._propertyDetail.Length)
                {
                    continue;
                }

                Debug.Log("<== ReportAchivement " + i + " ==> 1");
                GameDesign.FileSkyDance_Challenges.Sheetachievements.PropertyDetail data = GameDesign.Instance._FileSkyDance_Challenges._Sheetachievements._propertyDetail[i];

                if (data != null)
                {
                
                    enumTypeAchivement type =   GetTypeAchivement(data.quest_ios_type);
                    Debug.Log("<== ReportAchivement " + i + " ==> 2");
                    // An unknow type matches no case, so the progress stays 0 and nothing is
                    // reported for that entry.
                    float percentComplete = 0;
                    switch (type)
                    {
                        case enumTypeAchivement.time_01:
                            // The counter is divided by 3600 before comparison. 7200 against a
                            // target of 4 gives InverseLerp(0, 4, 2) = 0.5.
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, SaveGame._this.dataSaveDetail.achivementSecondPlay / 3600);
                            break;
                        case enumTypeAchivement.score_01:
                            // InverseLerp clamps to 0..1, so a high score of 500 against a target
                            // of 1000 gives 0.5 and any score above the target gives 1.
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.highScore);
                            break;
                        case enumTypeAchivement.score_02:
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.achivementScorePointOnAir);
                            break;
                        case enumTypeAchivement.jump_01:
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.achivementCountPerfectJump);
                            break;
                        case enumTypeAchivement.land_01:
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.achivementCountPerfectLanding);
                            break;
                        case enumTypeAchivement.coin_01:
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.achivementCoinCollect);

                            break;
                        case enumTypeAchivement.trophy_01:
                            percentComplete = Mathf.InverseLerp(0, (float)data.quest_ios_value, (float)SaveGame._this.dataSaveDetail.achivementTrophyTake);
                            break;
                    }

                    Debug.Log("<== ReportAchivement " + i + " ==> 3");
                    // call google save achivement
                    if (percentComplete > 0)
                    {   
                        // Turned into a percent: 0.5 becomes 50.
                        percentComplete *= 100;

                        // The stored percent only rises and never goes down.
                        if (SaveGame._this.dataSaveDetail.listAchivementDetail[i]._percent < percentComplete)
                        {
                            SaveGame._this.dataSaveDetail.listAchivementDetail[i]._percent = percentComplete;
                        }

                        GoogleService._this.ReportAchivement(data.quest_android_id, i, percentComplete, (complete, achieveID, index, progress) =>
                        {
                            // percentComplete is declared inside the loop, so each callback sees
                            // its own value. The entry is completed only if the call succeeded and
                            // it reached 100.
                            if (complete && percentComplete >= 100)
                            {
                                SaveGame._this.dataSaveDetail.listAchivementDetail[index].state = SaveGame.enumQuestState.Complete;
                            }
                        });
                        Debug.Log("<== ReportAchivement " + i + " ==> 6");
                    }
                    Debug.Log("<== ReportAchivement End");
                }
            }
        }
    }
    #endregion
}
