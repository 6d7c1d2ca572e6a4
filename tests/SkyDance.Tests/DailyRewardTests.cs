using System;
using UnityEngine;
using Xunit;

// Daily reward (30-day sheet, count-down to the reset hour) and VIP 14 days, from the main menu.
public class DailyRewardTests
{
    /// <summary>
    /// Properties, not fields: each use reads the instances current after a restart by Play.ToMenu,
    /// not ones cached from an earlier start.
    /// </summary>
    static HudController Hud => HudController.Instance;
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    static SaveGame.DailyReward Daily => SaveGame._this.dataSaveDetail._dailyReward;

    // A player past the tutorial (the daily reward shows only then); `set` changes the saved progress before the start.
    static Game.Options Start(Game.Options o = null, Action set = null)
    {
        o = Play.ToMenu(o);
        Data.StateTutorial = SaveGame.StateTutorial.Complete;
        set?.Invoke();
        // Written to the save file so that the second start, which loads the progress, sees the
        // change made by `set`.
        SaveGame._this.DataSave();
        return Play.ToMenu(o);
    }

    // The reward screen's tap to continue, then its coin count-up and close.
    static void Continue()
    {
        // Waits for the reward screen to open before the tap, then gives the count-up time to
        // finish and close.
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(150);
    }

    [Fact]
    public void First_start_collects_day_1_a_start_before_the_reset_grants_nothing_a_start_after_it_collects_day_2()
    {
        Game.Options o = Start();
        Assert.Equal(HudController.ScreenStatus._VIEW_DAILY_REWARD, Hud.GetLastScreenStatus()); // opened after loading
        Assert.Equal("Day 1", Hud._hudDailyRewardCollect._textDay.text);
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._MAINMENU, Hud.GetLastScreenStatus());
        Game.Tap("HudDailyRewardCollect", "OnButtonOpen");
        Game.Frames(60);
        // "0" is the index of the day in the sheet: the first day.
        Game.Tap("DayReward", "OnButtonClame", "0");
        Continue();
        Assert.Equal(500f, Data.currentCoin); // design day 1: coins 500
        Assert.Equal(1, Daily._day);
        Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, Daily._state);
        Assert.True(Daily._nextTime > DateTime.Now);
        // The 30-day sheet is closed after the claim; only the main menu's daily button stays, now
        // naming the next day.
        Assert.Null(Hud._hudDailyInfo);
        Assert.Equal("Day 2", Hud._hudDailyRewardCollect._textDay.text);
        SaveGame._this.DataSave(); // the game writes its save file at other moments; the claim is in dataSaveDetail

        // The same options, so the same data folder: this start loads the claim saved just above.
        Play.ToMenu(o); // before the reset hour: the count-down, and the day can't be claimed
        Assert.Equal(HudController.ScreenStatus._MAINMENU, Hud.GetLastScreenStatus());
        Game.Frames(40);
        Assert.True(Hud._hudDailyRewardCollect.timeInfo.gameObject.activeSelf);
        Assert.Matches(@"^\d\d:\d\d:\d\d$", Hud._hudDailyRewardCollect.timeInfo.text);
        Game.Tap("HudDailyRewardCollect", "OnButtonOpen");
        Game.Frames(60);
        // "1" is day 2's index; before the reset hour the tap opens no reward and changes no
        // count.
        Game.Tap("DayReward#2", "OnButtonClame", "1");
        Game.Frames(60);
        Assert.Null(Hud._hudOpenReward);
        Assert.Equal(500f, Data.currentCoin);
        Assert.Equal(1, Daily._day);

        // A next time one second in the past makes the reset due without waiting for the real
        // hour.
        Daily._nextTime = DateTime.Now.AddSeconds(-1); // the reset hour has passed
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        Assert.Equal(HudController.ScreenStatus._VIEW_DAILY_REWARD, Hud.GetLastScreenStatus());
        DayReward[] days = Hud._hudDailyInfo._listDaily; // the sheet's 28 days: day 1 checked, day 2's claim button shown
        Assert.Equal(GameDesign.Instance._FileSkyDance_30DayReward._SheetDay.totalData, days.Length);
        Assert.True(days[0]._check.gameObject.activeSelf && !days[0]._btClame.gameObject.activeSelf);
        Assert.True(days[1]._btClame.gameObject.activeSelf);
        // Day 2's value from the design sheet: 5 stars.
        Assert.Equal("5", days[1]._value.text);
        Game.Tap("DayReward#2", "OnButtonClame", "1");
        Continue();
        Assert.Equal(5f, Data._star); // design day 2: stars 5
        Assert.Equal(500f, Data.currentCoin);
        Assert.Equal(2, Daily._day);
        Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, Daily._state);
    }

    [Fact]
    public void The_timer_turns_the_daily_reward_active_when_its_time_comes()
    {
        // SetNextTimeReset starts the count-down, as if today's reward were already claimed.
        Start(set: () => Daily.SetNextTimeReset());
        Game.Frames(40);
        Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, Daily._state);
        Assert.True(Hud._hudDailyRewardCollect.timeInfo.gameObject.activeSelf);

        Daily._nextTime = DateTime.Now.AddSeconds(-1);
        // Frames for the timer to notice that the time has passed and turn the state back to
        // active.
        Game.Frames(40);
        Assert.Equal(SaveGame.DailyReward.State._ACTIVE, Daily._state);
        Assert.False(Hud._hudDailyRewardCollect.timeInfo.gameObject.activeSelf);
    }

    [Fact]
    public void A_new_players_VIP_pays_a_day_share_once_a_day_and_its_last_day_ends_it()
    {
        Start();
        GameDesignParam p = GameDesignParam.Instance;
        Assert.True(Hud._vip14._button.gameObject.activeSelf);
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(60);
        // The daily share uses integer division: with 50000 coins and 14 days a day pays 3571, so
        // 14 days pay 49994, not 50000; stars pay 7 a day, 98 in all.
        for (int day = 1; day <= p.vip_max_day; day++)
        {
            Game.Tap("VipDay14", "OnButton");
            Continue();
            Assert.Equal(day * (p.vip_max_coin / p.vip_max_day), (int)Data.currentCoin); // 50000 / 14 a day
            Assert.Equal(day * (p.vip_max_star / p.vip_max_day), (int)Data._star); // 100 / 14 a day
            if (day == 1)
            {
                Game.Tap("VipDay14", "OnButton"); // the same day again: no reward
                Game.Frames(60);
                Assert.Null(Hud._hudOpenReward);
                Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, Daily._stateVip14);
            }
            // Moves the next VIP time into the past to play the next day.
            Daily._nextTimeVip = DateTime.Now.AddSeconds(-1); // the next day
            Game.Frames(40);
        }
        // After the last day the VIP ends and its button hides.
        Assert.Equal(SaveGame.DailyReward.State._COMPLETE, Daily._stateVip14);
        Assert.False(Hud._vip14._button.gameObject.activeSelf);
    }

    [Fact]
    public void The_last_day_of_the_sheet_ends_the_daily_reward()
    {
        // _day counts claimed days, so totalData - 1 leaves only the sheet's last day to claim.
        Game.Options o = Start(set: () => Daily._day = GameDesign.Instance._FileSkyDance_30DayReward._SheetDay.totalData - 1);
        Game.Tap("DayReward", "OnButtonClame", "0");
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonLater"); // day 28: the shards complete dancer 19 (Rosa)
        Game.Frames(60);
        Assert.Equal(SaveGame.DailyReward.State._COMPLETE, Daily._state);
        // The last day's shards unlock dancer 19, so its state is no longer Lock.
        Assert.NotEqual(SaveGame.CharacterShop.enumCharacterShopState.Lock, Data.listCharacterShop[19].state);
        SaveGame._this.DataSave();

        Play.ToMenu(o);
        Assert.Equal(HudController.ScreenStatus._MAINMENU, Hud.GetLastScreenStatus());
        // A complete daily reward gets no main menu button after a restart.
        Assert.Null(Hud._hudDailyRewardCollect);
    }
}
