/*
 * Tracks the daily distance challenge stored in SaveGame. ConfigValue runs once the reset time has
 * passed, moving the saved day index and group and picking the target distance from the design
 * sheet. UpdateDistance turns run distance into a completion fraction and marks the quest
 * PreCompete at 100 percent; CheckGetReward and OnGetRewardComplete then move it to Complete,
 * which the next reset reads to advance the day.
 */
using UnityEngine;
using System;

public class DailyQuest
 {          
    private double currentMaxDistance;
    private double currentDistance;
    private float currentPercentComplete;

    private bool doingDailyQuest;    // de kiem tra quest dang diễn ra
    public bool DoingDailyQuest{
        get{
            return doingDailyQuest;
        }
    }

    /// <summary>
    /// Progress is counted only after the tutorial is complete.
    /// </summary>
    public void setDailyQuestActive()
    {
        doingDailyQuest = false;
        if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete) {
            doingDailyQuest = true;
        }
    }

    /// <summary>
    /// Reads SaveGame and GameDesign immediately, so both singletons must exist before
    /// construction.
    /// </summary>
    public DailyQuest()
    {
        doingDailyQuest = false;

        ConfigValue();
    }

    public void ConfigValue() {
        setDailyQuestActive();

        currentDistance = 0;
        SaveGame.DailyQuest dailyQuest = SaveGame._this.dataSaveDetail.dailyQuest;       
        

        System.DateTime n = System.DateTime.Now;
        // Once the saved reset time has passed, the chest count per day is re-randomized, the day
        // is advanced or stepped back, and a new reset time is set.
        if (n > dailyQuest.TimeToReset) {
            TrophyManager._this.RandMaxChestPerDay(ref SaveGame._this.dataSaveDetail.maxRoadChestPerDay);
            if (dailyQuest.QuestState == SaveGame.enumQuestState.Complete) {
                dailyQuest.QuestState = SaveGame.enumQuestState.Doing;
                TimeSpan span = n - dailyQuest.TimeToReset;
                // More than a day since the reset time: the missed days are added to dayNewApp and
                // the index steps back one, not below 0.
                if (span.TotalDays > 1) {
                    SaveGame._this.dataSaveDetail.dayNewApp += (int)span.TotalDays;
                    dailyQuest.CurrentIndex--;
                    if(dailyQuest.CurrentIndex < 0)
                    {
                        dailyQuest.CurrentIndex = 0;
                    }
                }
                else {
                    // cộng thêm vào ngày hiện tại 
                    SaveGame.DailyQuest temp = SaveGame._this.dataSaveDetail.dailyQuest;
                    temp.CurrentIndex++;
                    // Index 4 with group 2, on completion within a day: the index goes to 5, is
                    // held at 4, group becomes 3 and CurrentDay5 rises by one; the group stops at
                    // 4.
                    if (temp.CurrentIndex > 4) { // có qua ngày 
                        temp.CurrentDay5++;
                        temp.CurrentIndex = 4;
                        temp.CurrentGroup++;
                        if (temp.CurrentGroup > 4) {
						    temp.CurrentGroup = 4;
					    }
                    }
                }
            }
            else {
                // The quest was not finished before the reset: one day is added and the index
                // steps back one, not below 0.
                SaveGame._this.dataSaveDetail.dayNewApp++;
                dailyQuest.QuestState = SaveGame.enumQuestState.Doing;
                dailyQuest.CurrentIndex--;
                if(dailyQuest.CurrentIndex < 0)
                {
                    dailyQuest.CurrentIndex = 0;
                }
             
                
            }
            
            dailyQuest.SetNextTimeReset();            
        }


		// The row is CurrentGroup and the column is day_(CurrentIndex+1); an index outside 0..4
		// leaves currentMaxDistance unchanged.
		GameDesign.FileSkyDance_DailyQuest.SheetDaily_Quest.PropertyDetail data = GameDesign.Instance._FileSkyDance_DailyQuest._SheetDaily_Quest._propertyDetail[dailyQuest.CurrentGroup];
		switch(dailyQuest.CurrentIndex) {
		case 0:
			currentMaxDistance = data.day_1;
			break;
		case 1:
			currentMaxDistance = data.day_2;
			break;
		case 2:
			currentMaxDistance = data.day_3;
			break;
		case 3:
			currentMaxDistance = data.day_4;
			break;
		case 4:
			currentMaxDistance = data.day_5;
			break;
		}

		currentPercentComplete = 0f;
        Debug.Log("currentDistance = " + currentDistance + " currentMaxDistance = " + currentMaxDistance);
    }

    /// <summary>
    /// Ignored before the tutorial ends, when the quest is not Doing, when inactive, and during a
    /// special event.
    /// </summary>
    public void UpdateDistance(double curRun, double newDistance) {
        if(SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete) {
            return;
        }
        
        // Check state
        if (SaveGame._this.dataSaveDetail.dailyQuest.QuestState != SaveGame.enumQuestState.Doing) {
            return;
        }
        
		if(doingDailyQuest && !SegmentManager._this._isSpecialEvent) {
			currentDistance = newDistance;
			// InverseLerp clamps to 0..1: a target of 2000 and a distance of 500 gives 0.25.
			currentPercentComplete = Mathf.InverseLerp(0f, Convert.ToSingle(currentMaxDistance), Convert.ToSingle(currentDistance));
			EffectInstantGame.Instance.UpdateDailyChallengeValue(curRun,currentPercentComplete);
			if(currentPercentComplete >= 1f) {// complete
				// Moving to PreCompete stops further updates, so the unlock message shows once.
				if(SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.Doing) {					
					SaveGame._this.dataSaveDetail.dailyQuest.QuestState = SaveGame.enumQuestState.PreCompete;
					EffectInstantGame.Instance.OutDailyChallenge();
					EffectInstantGame.Instance.AddDailyChallengeUnlock("Daily reward unlocked!");
				}
			}
		}
	}

    public double GetCurrentMaxDistance() {
        return currentMaxDistance;
    }

	public bool CheckGetReward() {
		if(SaveGame._this.dataSaveDetail.dailyQuest.QuestState == SaveGame.enumQuestState.PreCompete) {
			return true;			
		}
		else {
			return false;
		}
	}

	/// <summary>
	/// Only PreCompete moves to Complete, so calling this without a pending reward changes nothing.
	/// </summary>
	public void OnGetRewardComplete() {
        SaveGame.DailyQuest data = SaveGame._this.dataSaveDetail.dailyQuest;
		if(data.QuestState == SaveGame.enumQuestState.PreCompete) {                        
			SaveGame._this.dataSaveDetail.dailyQuest.QuestState = SaveGame.enumQuestState.Complete;		    
		}
	}
}
