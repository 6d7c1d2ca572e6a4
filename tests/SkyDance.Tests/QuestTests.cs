/*
 * Drives whole runs through the game's tap, touch and frame calls, then checks quest state in
 * memory, on the challenge HUD and in savegame.json. Start brings a returning player to the menu,
 * and Run starts a run and moves it forward. In Run, each landing is a private OnCollisionEnter
 * invoked through reflection, and coins are taken by tapping OnCoinMagnus. JumpToDeath ends the
 * run, and FramesUntil waits for HUD states. Every helper reads the static SaveGame._this,
 * HudController.Instance and MainCharacter._this, so tests rely on running one at a time.
 */
using System;
using System.Linq;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Challenges (groups of three quests from the design), the daily challenge and achievements, met in runs started from the menu.
public class QuestTests
{
    /// <summary>
    /// Screen points on either half; touching both at once is a jump.
    /// </summary>
    static readonly Vector2 Left = new Vector2(200, 800), Right = new Vector2(880, 800);
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    static HudChallenges Challenges => HudController.Instance._hudChallenge;
    static MainCharacter Dancer => MainCharacter._this;
    const SaveGame.enumQuestState Open = SaveGame.enumQuestState.NotComplete, Done = SaveGame.enumQuestState.Complete;

    // A player past the tutorial, signed in to Google; `set` changes the saved progress before the start.
    static Game.Options Start(Action set = null, Game.Options o = null)
    {
        // set ignores the save passed in because Data reads SaveGame._this directly. Online with a
        // UserId is the setup under which the first test reads GoogleService._this._reports.
        return Play.ReturningPlayer(d => set?.Invoke(), o ?? new Game.Options { DataFolder = Play.NewFolder(), CloudFolder = Play.NewFolder(), UserId = "player", Online = true });
    }

    // The play button and the dancer's BeginRun event; then road after road: a landing (the collision) and the
    // road's coins (their triggers), until the run has `coins` coins and `distance` ft.
    static void Run(int coins, double distance = 0)
    {
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
        // At most 60 roads. The loop stops once both targets are met; with coins 0 and distance 0
        // it never runs, so Run(coins: 0) only starts the run.
        for (int i = 0; i < 60 && (Dancer.GetCurrentCoin() < coins || Dancer.GetCurrentDistance() < distance); i++)
        {
            // The next road is the one with the lowest _indexSpawn_1 above the current road's, or
            // above -1 before any landing. First throws if no such road is live.
            RoadModel road = Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>())
                .Where(r => r._indexSpawn_1 > (Dancer.CurrentRoad ? Dancer.CurrentRoad._indexSpawn_1 : -1) && r.GetComponent<PathModel>() != null).OrderBy(r => r._indexSpawn_1).First();
            // OnCollisionEnter is non-public, so it is invoked through reflection with a Collision
            // built from the road's collider.
            typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Dancer, new object[] { new Collision(road.GetComponent<Collider>()) });
            // Coins are taken one tap at a time, each followed by 8 frames, until the target is
            // reached or no active coin is left on the road.
            while (Dancer.GetCurrentCoin() < coins && CoinPool._this.CoinListActive.Any(c => c.gameObject.activeInHierarchy))
            {
                Game.Tap("CoinObstacle", "OnCoinMagnus");
                Game.Frames(8);
            }
            // Lets the dancer move along before the next landing is sent.
            Game.Frames(20);
        }
    }

    // A jump (both halves of the screen touched) past the next platform: the dancer falls.
    static void JumpToDeath()
    {
        Game.Touch(Left, Right);
        // 125 frames with no landing sent; the run must be over by then.
        Game.Frames(125);
        Assert.True(Dancer.IsDie());
    }

    static bool FramesUntil(Func<bool> done, int max = 900)
    {
        // Advances one frame at a time, up to max. done is checked once more at the end, so a
        // condition met on the last frame still counts.
        for (int i = 0; i < max && !done(); i++) Game.Frames(1);
        return done();
    }

    /// <summary>
    /// Both checks are needed: the status alone can read main menu while _isPlayGame is still true.
    /// </summary>
    static bool InMenu() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame;

    /// <summary>
    /// Each challenge row's value is turned into a string, so booleans compare as "True" and
    /// "False".
    /// </summary>
    static string[] Rows(Func<QuestHud, object> f) => Challenges.QuestHudManagerChallenge.listQuestHud.Select(r => f(r).ToString()).ToArray();

    [Fact]
    public void A_run_with_50_coins_completes_the_coin_challenge_the_challenge_screen_shows_it_and_it_is_saved_the_others_stay_open()
    {
        Game.Options o = Start();
        Run(coins: 50);
        Assert.Equal(new[] { Open, Done, Open }, Data.questState); // land_01, coin_01 (50), jump_01
        Assert.Contains(EffectInstantGame.Instance._listEffect, e => e._type == EffectInstantGame.TypeEffectInstant._QuestComplete && e._text == "Collect 50 coins in one run");

        JumpToDeath();
        // Waits for the challenge screen, which only takes a tap once its tap-to-continue button
        // is shown.
        Assert.True(FramesUntil(() => Challenges && Challenges.gameObject.activeSelf && Challenges.ChallengeHudButtonTapToContinue.gameObject.activeSelf));
        Game.Frames(60);
        Assert.Equal(new[] { "Make a perfect landing", "Collect 50 coins in one run", "Make a perfect jump" }, Rows(r => r.text.text));
        Assert.Equal(new[] { "False", "True", "False" }, Rows(r => r.iconComplete.gameObject.activeSelf));
        Assert.Equal("1", Challenges.ChallengeHudGroupQuestLevel.text);
        Assert.Equal("2", Challenges.ChallengeHudScoreMulti.text);

        Game.Tap("HudChallenges", "OnButtonChallengeTapToContinue");
        Assert.True(FramesUntil(InMenu));
        JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(o.DataFolder, "savegame.json")));
        // The saved questState holds the enum values as integers, in the same quest order as in
        // memory.
        Assert.Equal(new[] { (int)Open, (int)Done, (int)Open }, saved["questState"].Select(s => (int)s));
        // currentQuestGroup counts from 0, while the screen shows level "1" for it.
        Assert.Equal(0, (int)saved["currentQuestGroup"]);
        Assert.Equal(50, (double)saved["achivementCoinCollect"]);

        // Achievements: the run's counts reported to Google Play; an hour of play (time_01) is far from done.
        Assert.Contains("ach_coin_01=0.05", GoogleService._this._reports);
        Assert.DoesNotContain("ach_time_01=100", GoogleService._this._reports);
        Assert.Equal(SaveGame.enumQuestState.None, Data.listAchivementDetail[0].state);
    }

    [Fact]
    public void The_last_open_quest_of_a_group_moves_on_to_the_next_group_and_its_multiplier_the_last_group_stays()
    {
        // The other two quests are already Done, so completing the coin quest finishes the whole
        // group.
        Game.Options o = Start(() => { Data.questState[0] = Done; Data.questState[2] = Done; });
        Run(coins: 50);
        JumpToDeath();
        // Waits until the screen shows the next group's level and can be tapped again.
        Assert.True(FramesUntil(() => Challenges && Challenges.ChallengeHudGroupQuestLevel.text == "2" && Challenges._canvasGroupChallengeHud.interactable));
        Assert.Equal(1, Data.currentQuestGroup);
        // Moving to a new group resets all three quest states to open.
        Assert.Equal(new[] { Open, Open, Open }, Data.questState);
        Assert.Equal(new[] { "Score 2000 points in one run", "Make a perfect grind", "Collect a trophy" }, Rows(r => r.text.text));
        Assert.Equal("3", Challenges.ChallengeHudScoreMulti.text);
        Assert.Equal(2f, SaveGame._this.GetCurrentMultiScore());
        Game.Tap("HudChallenges", "OnButtonChallengeTapToContinue");
        Assert.True(FramesUntil(InMenu));

        // The design's last group (10), done: no group after it; the pause screen says so.
        Start(() => { Data.currentQuestGroup = 9; for (int i = 0; i < 3; i++) Data.questState[i] = Done; }, o);
        // Starting with the same options reuses the folders, so the edited save carries over.
        // Index 9 with all quests done makes GetCurrentMultiScore 11.
        Assert.Equal(11f, SaveGame._this.GetCurrentMultiScore());
        // With coins 0 the road loop does not run; this only starts a run so the pause screen can
        // be opened.
        Run(coins: 0);
        Game.Tap("HudController", "OnButtonPauseClick");
        Game.Frames(30);
        Assert.Equal(9, Data.currentQuestGroup);
        // Only the middle row stays visible, and it carries the message shown on the next line.
        Assert.Equal(new[] { "False", "True", "False" }, Rows(r => r.canvasGroup.gameObject.activeSelf));
        Assert.Equal("more challenges are coming soon", Challenges.QuestHudManagerChallenge.listQuestHud[1].text.text);
        Assert.Equal("11", Challenges.ChallengeHudGroupQuestLevel.text);
    }

    [Fact]
    public void The_timed_trophy_challenge_shows_its_trophies_and_minutes()
    {
        // Group index 5 is the design's sixth group; its third quest is the timed trophy one.
        Start(() => Data.currentQuestGroup = 5); // the design's group 6: score_01, hit_sandfall_1, trophy_06
        Run(coins: 0);
        Game.Tap("HudController", "OnButtonPauseClick");
        Game.Frames(30);
        Assert.Equal("Collect 5 trophies within 10 minutes", Challenges.QuestHudManagerChallenge.listQuestHud[2].text.text);
    }

    [Fact]
    public void Pausing_shows_the_challenges_with_the_runs_progress_and_tapping_resumes_the_run_a_quest_not_met_stays_open()
    {
        Start();
        // 24 of the 50 coins gives the 48% shown on the next assertion.
        Run(coins: 24);
        Game.Tap("HudController", "OnButtonPauseClick");
        Game.Frames(30);
        Assert.Equal(new[] { "Make a perfect landing", "Collect 50 coins in one run (48%)", "Make a perfect jump" }, Rows(r => r.text.text));
        Assert.True(Challenges._txtTapToResume.gameObject.activeSelf);
        // While paused, the challenge screen stops game time.
        Assert.Equal(0f, Time.timeScale);

        Game.Tap("HudChallenges", "OnButtonChallengeTapToContinue");
        // Time runs again only after the screen has closed and the count-down has ended.
        Game.Frames(150); // the screen out, then the 3-2-1 count-down
        Assert.False(Challenges.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        float z = Dancer.transform.position.z;
        Game.Frames(10);
        // Forward movement on z shows the run really resumed.
        Assert.True(Dancer.transform.position.z > z);

        JumpToDeath();
        Assert.True(FramesUntil(InMenu)); // no challenge screen: straight to the result, then the menu
        // No quest was met, so none of the three changes state.
        Assert.Equal(new[] { Open, Open, Open }, Data.questState);
    }

    [Fact]
    public void The_daily_challenge_run_opens_its_chest_once_a_day_the_next_day_asks_a_longer_run()
    {
        Game.Options o = Start();
        // Day 1 of design group 1 asks for 300 ft.
        Assert.Equal(300, HudController.Instance._dailyQuest.GetCurrentMaxDistance()); // design group 1, day 1
        Run(coins: 0, distance: 300);
        // The distance has been run but the chest is not yet opened, so the state is PreCompete.
        Assert.Equal(SaveGame.enumQuestState.PreCompete, Data.dailyQuest.QuestState);
        Assert.Equal("run 0ft to unlock Today's Chest", EffectInstantGame.Instance._effDailyChallenge._txtUnlock.text);
        Assert.Contains(EffectInstantGame.Instance._listEffect, e => e._type == EffectInstantGame.TypeEffectInstant._UnlockDaily && e._text == "Daily reward unlocked!");

        JumpToDeath();
        // The chest screen opens after the death, marked as the daily-quest chest.
        Assert.True(FramesUntil(() => HudController.Instance._hudOpenReward != null && HudController.Instance._typeOpenChest == HudController.TypeOpenChest._Daily_Quest));
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonOpen");
        Game.Frames(30);
        Game.Tap("HudOpenReward", "EnablePartical"); // the chest animation's events
        Game.Frames(30);
        Game.Tap("HudOpenReward", "EndOpen");
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Assert.True(FramesUntil(InMenu));
        Assert.Equal(SaveGame.enumQuestState.Complete, Data.dailyQuest.QuestState);
        Assert.True(Data.currentCoin == 500 && Data._star == 0 || Data.currentCoin == 0 && Data._star == 5); // design: 500 coins (70%) or 5 stars

        // The same day, a run opens no chest.
        double coins = Data.currentCoin, stars = Data._star;
        // Same day, same distance: the state is already Complete, so no chest opens and the coin
        // and star totals must not change.
        Run(coins: 0, distance: 300);
        JumpToDeath();
        Assert.True(FramesUntil(InMenu));
        Assert.Null(HudController.Instance._hudOpenReward);
        Assert.Equal(SaveGame.enumQuestState.Complete, Data.dailyQuest.QuestState);
        Assert.Equal((coins, stars), (Data.currentCoin, Data._star));

        // The next day: day 2 asks 400 ft, and 300 ft don't do it.
        Start(() => Data.dailyQuest.TimeToReset = DateTime.Now.AddSeconds(-1), o);
        // TimeToReset was set one second in the past before this start, so the daily quest moves
        // on to index 1.
        Assert.Equal(1, Data.dailyQuest.CurrentIndex);
        Assert.Equal(400, HudController.Instance._dailyQuest.GetCurrentMaxDistance());
        Run(coins: 0, distance: 300);
        JumpToDeath();
        Assert.True(FramesUntil(InMenu));
        // 300 ft is short of day 2's 400, so the quest stays Doing.
        Assert.Equal(SaveGame.enumQuestState.Doing, Data.dailyQuest.QuestState);
    }
}
