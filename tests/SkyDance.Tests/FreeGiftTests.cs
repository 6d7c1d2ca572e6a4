/*
 * Drives the main menu's free gift, chest, weekly event and like-page flows through a simulated
 * game. Each test builds a returning player's save, calls UI handlers by component and method
 * name, advances frames, then checks the live save, HUD texts and sometimes the savegame.json
 * written to the options' data folder. The run helpers move the dancer from road to road by
 * invoking MainCharacter's private collision and trigger handlers through reflection until a chest
 * or the event's end road is reached. Tests share the SaveGame._this and HudController.Instance
 * singletons. The shard test swaps UnityEngine.Random's private generator and restores it in a
 * finally block.
 */
using System;
using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Free gift, events and offers of the main menu, as a returning player (past the tutorial, today's daily reward claimed) meets them.
public class FreeGiftTests
{
    /// <summary>
    /// Read again on every access, so the save each test's setup builds is the one checked.
    /// </summary>
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;

    static Game.Options ReturningPlayer(Action<SaveGame.DataSaveDetailNew> progress)
    {
        // The daily reward's reset is set before the caller's edits run, so a test can still
        // change any field of the same save.
        return Play.ReturningPlayer(d => { d._dailyReward.SetNextTimeReset(); progress(d); });
    }

    /// <summary>
    /// Advances one frame at a time, checking before each frame, and stops early once done holds.
    /// It returns done() checked again, so a condition met on the last allowed frame still passes.
    /// With the default of 900, at most 900 frames run.
    /// </summary>
    static bool FramesUntil(Func<bool> done, int max = 900)
    {
        for (int i = 0; i < max && !done(); i++) Game.Frames(1);
        return done();
    }

    // The third run since the last chest: the first chest of the day spawns on segment 3; the dancer lands from road to
    // road (the engine's collision), runs through the chest (its trigger), then jumps into the void; the chest is offered.
    static Game.Options RunToTheDaysFirstChest()
    {
        Game.Options o = ReturningPlayer(d =>
        {
            // Two runs already made without a chest, so the coming run is the third, as the
            // comment above requires.
            d._numRunCollectChest = 2;
            d.dailyQuest.QuestState = SaveGame.enumQuestState.Complete; // today's challenge done: no quest chest first
            d.dailyQuest.SetNextTimeReset();
        });
        // Start the run, then fire the animation event that sets the dancer running.
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
        Trophy chest = null;
        // At most 30 roads are tried. If no active chest item appears, chest stays null and the
        // call after the loop throws, which fails the test.
        for (int i = 0; i < 30 && chest == null; i++)
        {
            // With no current road, -1 lets the first spawned road, index 0, be chosen.
            int last = MainCharacter._this.CurrentRoad ? MainCharacter._this.CurrentRoad._indexSpawn_1 : -1;
            // The next road ahead that has a path, taken in spawn order. First throws if none is
            // spawned yet.
            RoadModel road = Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>())
                .Where(r => r._indexSpawn_1 > last && r.GetComponent<PathModel>() != null).OrderBy(r => r._indexSpawn_1).First();
            // Calls the private handler as if the dancer had landed on that road.
            typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { new Collision(road.GetComponent<Collider>()) });
            // Frames for the hop to finish before looking for the chest.
            Game.Frames(85);
            chest = TrophyManager._this.ListTrophy.FirstOrDefault(t => t.gameObject.activeSelf && t._items._typeItem == ItemConfig.TypeItem._Chest);
        }
        chest.OnTakeTrophy();
        Game.Frames(30);
        // A left-to-right swipe at one height. Per the comment above, the dancer then jumps into
        // the void and the run ends.
        Game.Touch(new Vector2(200, 800), new Vector2(880, 800));
        Assert.True(FramesUntil(() => HudController.Instance._hudOpenReward != null));
        // The chest screen must come from a chest taken in a run, not from a quest or gift.
        Assert.Equal(HudController.TypeOpenChest._Chest_In_Game, HudController.Instance._typeOpenChest);
        return o;
    }

    // Coins, stars and boosts the first chest of the day gives, in units of its table (200 coins, 2 stars, one boost).
    static double ChestRewards(JObject d) => (double)d["currentCoin"] / 200 + (double)d["_star"] / 2 + (int)d["_numTimeShift"]
        + (int)d["_numActiveCoin"] + (int)d["_numHeadStart"] + (int)d["_numDoubleScore"];

    [Fact]
    public void Free_gift_opened_with_a_watched_ad_grants_its_coins_then_a_tap_in_the_cool_down_grants_nothing()
    {
        // Setting _timeNext a second in the past makes the gift collectable as soon as the menu
        // opens.
        ReturningPlayer(d => d._freeGift._timeNext = DateTime.Now.AddSeconds(-1)); // the first gift's 5 minutes are over
        HudFreeGift gift = HudController.Instance._hudFreeGift;
        Assert.Equal(SaveGame.FreeGift.Status.COLLECT, Data._freeGift._state);
        Assert.True(gift._rectOpenNow.gameObject.activeSelf);

        Game.Tap("HudFreeGift", "OnButtonOpen"); // the rewarded ad is shown and watched, the gift opens
        Game.Frames(100);
        Assert.NotNull(HudController.Instance._hudOpenReward);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(200);

        Assert.Null(HudController.Instance._hudOpenReward);
        // 100 is the first gift's pay. The check relies on the returning player starting with no
        // coins.
        Assert.Equal(100, Data.currentCoin);
        Assert.Equal("100", MainTopHud.Instance._strCoin.text); // the top bar's count-up ends on the saved coins
        Assert.Equal(SaveGame.FreeGift.Status.COOL_DOWN, Data._freeGift._state);
        Assert.Equal(1, Data._freeGift._count);
        // The range allows for the frames already run: a 15-minute wait seen a few seconds later
        // is just under 15.
        Assert.InRange((Data._freeGift._timeNext - DateTime.Now).TotalMinutes, 14, 15); // the second gift in 15 minutes
        Assert.True(gift._rectBackIn.gameObject.activeSelf);
        // Just under 15 minutes left, so the countdown reads 00:14.
        Assert.StartsWith("00:14:", gift._timeBack.text);

        // A second open during the cool-down: no reward screen opens, and coins and count stay
        // unchanged.
        Game.Tap("HudFreeGift", "OnButtonOpen");
        Game.Frames(100);
        Assert.Null(HudController.Instance._hudOpenReward);
        Assert.Equal(100, Data.currentCoin);
        Assert.Equal(1, Data._freeGift._count);
    }

    [Fact]
    public void Last_free_gift_of_the_day_opens_without_an_ad_for_a_premium_player_and_ends_the_gifts_until_tomorrow()
    {
        ReturningPlayer(d =>
        {
            d.isPremium = true;
            // Four gifts already opened, so this open is the fifth and last of the day.
            d._freeGift._count = 4; // the fifth gift: 500 coins
            d._freeGift._timeNext = DateTime.Now.AddSeconds(-1);
        });
        // No ad step follows because the player is premium, per the test name.
        Game.Tap("HudFreeGift", "OnButtonOpen");
        Game.Frames(100);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(200);

        Assert.Equal(500, Data.currentCoin);
        Assert.Equal(SaveGame.FreeGift.Status.DONE, Data._freeGift._state);
        // The next gift is due at exactly tomorrow's midnight, not a fixed delay from now.
        Assert.Equal(DateTime.Today.AddDays(1), Data._freeGift._timeNext);
        // The gift's HUD is removed rather than shown with a countdown.
        Assert.Null(HudController.Instance._hudFreeGift);
        Assert.False(Data._freeGift.IsEnable());
    }

    [Fact]
    public void Chest_taken_in_a_run_opens_with_a_watched_ad_and_its_reward_is_saved()
    {
        Game.Options o = RunToTheDaysFirstChest();
        HudOpenReward reward = HudController.Instance._hudOpenReward;
        Game.Frames(30);
        // The ad path: the ad is watched and the chest opens.
        Game.Tap("HudOpenReward", "OnButtonOpenViewAds");
        Assert.True(FramesUntil(() => reward._animChest.lastPlayed == "open"));
        Game.Tap("EventOpenChest", "EnablePartical"); // the chest's open animation events
        Game.Frames(10);
        // With both animation events fired by hand, the reward is shown and Continue can be
        // tapped.
        Game.Tap("EventOpenChest", "EndOpen");
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        // Waiting for the main menu with no run in play lets the save finish before the file is
        // read.
        Assert.True(FramesUntil(() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame));

        // Reads the file on disk rather than memory, so the reward is shown to be persisted.
        JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(o.DataFolder, "savegame.json")));
        // ChestRewards divides each entry by its table amount, so exactly one payout, such as 200
        // coins, 2 stars or one boost, sums to 1.
        Assert.Equal(1, ChestRewards(saved));
        Assert.Equal(1, (int)saved["_chestCollectInDay"]);
        // The chest resets the run counter that made it appear.
        Assert.Equal(0, (int)saved["_numRunCollectChest"]);
    }

    [Fact]
    public void Chest_left_unopened_until_its_ad_offer_runs_out_is_lost()
    {
        RunToTheDaysFirstChest();
        // Up to 300 frames for the ad offer to run out and the chest screen to close by itself.
        Assert.True(FramesUntil(() => HudController.Instance._hudOpenReward == null, 300));
        Assert.Equal(1, Data._chestCollectInDay);
        // Serializing the in-memory save gives the same field names ChestRewards reads. A sum of 0
        // means nothing was paid, even though the chest counts as collected today.
        Assert.Equal(0, ChestRewards(JObject.FromObject(Data)));
    }

    [Fact]
    public void Weekly_event_and_start_packs_show_their_offers_and_times_and_the_event_opens_on_a_free_play()
    {
        ReturningPlayer(d =>
        {
            d._listWorld[0]._unlockArea[0] = true; // the Mars intermediate area opens the treasure hunt
            // Both start packs are made active, so their HUDs show titles and end times.
            d._retentionFlow.SetRetensionFlow();
            d._dailyFlow.SetDailyFlow();
        });
        HudController h = HudController.Instance;
        Assert.Equal(SaveGame.SpecialEvent.Status.ACTIVE, Data._specialEvent._state);
        Assert.True(h._hudWeeklyEvent._open.gameObject.activeSelf);
        // Only checked to be non-empty, since the event's dancer differs by week.
        Assert.False(string.IsNullOrEmpty(h._hudWeeklyEvent._charName.text));
        Assert.StartsWith("Ends in: ", h._hudWeeklyEvent._strTimeEnd.text);
        Assert.Equal("Best Seller Pack", h._hudRetentionFlow._title.text);
        Assert.EndsWith("% OFF", h._hudRetentionFlow._txtOff.text);
        Assert.StartsWith("End in ", h._hudRetentionFlow._timeEnd.text);
        Assert.False(string.IsNullOrEmpty(h._hudDailyFlow._title.text));
        Assert.StartsWith("End in ", h._hudDailyFlow._timeEnd.text);

        Game.Tap("HudWeeklyEven", "OnButtonClick");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._SCREEN_EVENT, h.GetLastScreenStatus());
        // The event screen shows the same name upper-cased.
        Assert.Equal(h._hudWeeklyEvent._charName.text.ToUpper(), h._hudEventPlaying._name.text);
        Assert.True(h._hudEventPlaying._rectFree.gameObject.activeSelf);

        Game.Tap("HudEventPlaying", "OnButtonPlay", "0");
        Game.Frames(200);
        Assert.True(SegmentManager._this._isSpecialEvent);
        Assert.True(h._isPlayGame);
        Assert.Equal(1, Data._specialEvent._numPlay);
        Assert.Equal(SaveGame.SpecialEvent.Status.CLOSE, Data._specialEvent._stateFree);
        // The next free play is 4 hours away, seen a few seconds later, so the range is 3.9 to 4
        // hours.
        Assert.InRange((Data._specialEvent._timeResetDay - DateTime.Now).TotalHours, 3.9, 4); // 6 free plays a day: "once every 4 hours"
    }

    [Fact]
    public void Event_play_after_the_free_one_needs_stars_and_without_them_asks_to_buy()
    {
        ReturningPlayer(d =>
        {
            d._listWorld[0]._unlockArea[0] = true;
            d._specialEvent.IsEnable();
            // Setting the next free play and one play already made means the free play of this
            // period is used.
            d._specialEvent.SetNextPlayFree();
            d._specialEvent._numPlay = 1;
        });
        if (Data._specialEvent._stateFree == SaveGame.SpecialEvent.Status.FREEE) return; // Sunday: every play is free
        Game.Tap("HudWeeklyEven", "OnButtonClick");
        Game.Frames(60);
        HudController h = HudController.Instance;
        Assert.True(h._hudEventPlaying._rectStar.gameObject.activeSelf);
        // A wait of just under 4 hours shows 03 in the hours field.
        Assert.Equal("03", h._hudEventPlaying._strH.text); // the next free play, ticked by GameManagerConrol

        Game.Tap("HudEventPlaying", "OnButtonPlay", "0");
        Game.Frames(30);
        // Without enough stars, a buy dialog opens instead of a run, and no play is counted.
        Assert.Equal(HudController.ScreenStatus._DIALOG, h.GetLastScreenStatus());
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, h._dialog._type);
        Assert.False(h._isPlayGame);
        Assert.Equal(1, Data._specialEvent._numPlay);
    }

    // The event's last road (SegmentManager._roadEndSpecial) ends the run at its EndSpecial trigger: the big coins met
    // on the road are offered first.
    static Game.Options RunTheEventToItsEnd(Action<SaveGame.DataSaveDetailNew> prize)
    {
        Game.Options o = ReturningPlayer(d =>
        {
            d._listWorld[0]._unlockArea[0] = true;
            d._specialEvent.IsEnable();
            // The caller's edits run after the event is enabled, so they can set the week or the
            // prize's state.
            prize(d);
        });
        Game.Tap("HudWeeklyEven", "OnButtonClick");
        Game.Frames(60);
        Game.Tap("HudEventPlaying", "OnButtonPlay", "0");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
        RoadModel road = null;
        // Loops road by road until the dancer stands on the event's end road clone. road is null
        // at first, so the search starts above index 0.
        while (!road || road.name != "roadEndSpecial(Clone)")
        {
            road = Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>()).Where(r => r._indexSpawn_1 > (road ? road._indexSpawn_1 : 0)
                && r.GetComponent<PathModel>() != null).OrderBy(r => r._indexSpawn_1).First();
            typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { new Collision(road.GetComponent<Collider>()) });
            Game.Frames(85);
        }
        // The end trigger is the child collider tagged EndSpecial on that road.
        Collider end = road.GetComponentsInChildren<Collider>().First(c => c.CompareTag("EndSpecial"));
        // Entering the trigger ends the run, and the big-coin screen opens first.
        typeof(MainCharacter).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { end });
        Assert.True(FramesUntil(() => HudController.Instance._hudOpenReward != null));
        return o;
    }

    static void OpenEventChest(HudOpenReward reward)
    {
        // Waits until the chest can be opened, because taps before then are ignored.
        Assert.True(FramesUntil(() => reward._btOpen.interactable));
        Game.Tap("HudOpenReward", "OnButtonOpen");
        Assert.True(FramesUntil(() => reward._animChest.lastPlayed == "open"));
        Game.Tap("EventOpenChest", "EnablePartical");
        Game.Frames(10);
        Game.Tap("EventOpenChest", "EndOpen");
    }

    /// <summary>
    /// Reads a private field by name. A misspelled name makes GetField return null and GetValue
    /// then throws.
    /// </summary>
    static object Get(HudOpenReward reward, string field) => typeof(HudOpenReward).GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(reward);

    // The big coins are paid, then the chests reached (all three) open one by one, doubled by a watched ad or taken plain.
    [Fact]
    public void Event_run_ends_on_its_last_road_and_its_chests_pay_doubled_by_an_ad_or_plain()
    {
        Game.Options o = RunTheEventToItsEnd(d =>
        {
            // The prize row is indexed by the save's current week.
            var prize = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetEvent_Line._propertyDetail[d._specialEvent._week];
            // A character_id of -1 marks a pet prize, so the pet is owned instead.
            if (prize.character_id == -1) d._listPet[prize.pet_id]._state = SaveGame.Pets.enumPetState.bough; // the week's prize owned:
            else d.listCharacterShop[prize.character_id].state = SaveGame.CharacterShop.enumCharacterShopState.bough; // chests pay from their tables
        });
        HudOpenReward reward = HudController.Instance._hudOpenReward;
        Assert.Equal(HudController.TypeOpenChest._Big_coin, HudController.Instance._typeOpenChest);
        int bigCoins = MainCharacter._this._numBigCoin;
        // The check expects between 1 and 7 big coins on the road.
        Assert.InRange(bigCoins, 1, 7);
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        // Each big coin pays 100. For example, 3 big coins give 300, added to the save's starting
        // coins.
        Assert.Equal(100 * bigCoins, Data.currentCoin);

        // Three chests, taken in order: doubled, plain, doubled.
        foreach (string take in new[] { "OnButtonDouble", "OnButtonNoThanks", "OnButtonDouble" }) // the normal, hard and insane chests
        {
            OpenEventChest(reward);
            Assert.True(FramesUntil(() => reward._rectButtonDouble.GetComponent<CanvasGroup>().interactable)); // the double offer
            // The drawn reward type picks the save field it pays into. Any type not listed maps to
            // _numHeadStart.
            var type = (HudOpenReward.TypeReward)Get(reward, "_typeReward");
            Func<double> saved = () => JObject.FromObject(Data)[type switch { HudOpenReward.TypeReward._Coin => "currentCoin", HudOpenReward.TypeReward._Star => "_star",
                HudOpenReward.TypeReward._Slow => "_numTimeShift", HudOpenReward.TypeReward._CoinMagnet => "_numActiveCoin", _ => "_numHeadStart" }].Value<double>();
            // Expected gain: for example, a 50-coin reward taken through the double button adds
            // 100.
            double before = saved(), value = (float)Get(reward, "_valueReward") * (take == "OnButtonDouble" ? 2 : 1);
            Game.Tap("HudOpenReward", take); // the ad is shown and watched, the reward doubled / no thanks: taken as it is
            Game.Frames(60);
            // The doubled path needs one more Continue, while No Thanks takes the reward at once.
            if (take == "OnButtonDouble") Game.Tap("HudOpenReward", "OnButtonContinue");
            // Waits for the saved value to change, then checks it changed by exactly the expected
            // amount.
            Assert.True(FramesUntil(() => saved() != before));
            Assert.Equal(before + value, saved());
        }
        Assert.True(FramesUntil(() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame));
        Assert.Null(HudController.Instance._hudOpenReward);
        // The coins on disk must equal the coins in memory once back on the main menu.
        Assert.Equal(Data.currentCoin, (double)JObject.Parse(File.ReadAllText(Path.Combine(o.DataFolder, "savegame.json")))["currentCoin"]);
    }

    // Each roll at its lowest: every event chest draws the week's dancer, and the fewest shards its mode gives.
    class LowestRolls : System.Random
    {
        /// <summary>
        /// Every ranged draw returns its lower bound, so the outcome of each roll is fixed.
        /// </summary>
        public override int Next(int min, int max) => min;
    }

    // An event chest that draws the week's locked dancer adds the shards it rolls; the dancer unlocks once they complete it.
    [Fact]
    public void Event_chest_unlocks_the_weeks_dancer_only_when_its_rolled_shards_complete_it()
    {
        const int dancer = 25; // the prize of week 0
        int shards = 0;
        RunTheEventToItsEnd(d =>
        {
            // The shard count needed to complete the dancer comes from the shard sheet.
            shards = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[dancer].shard;
            d._specialEvent._week = 0;
            // Three shards short. The normal chest's 1 leaves two missing, and the hard chest's 2
            // complete the dancer.
            d.listCharacterShop[dancer].currentShard = shards - 3;
        });
        HudOpenReward reward = HudController.Instance._hudOpenReward;
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue"); // the big coins
        // The generator behind UnityEngine.Random is a private static field. Its current value is
        // kept so it can be put back.
        FieldInfo rng = typeof(UnityEngine.Random).GetField("rng", BindingFlags.Static | BindingFlags.NonPublic);
        object random = rng.GetValue(null);
        rng.SetValue(null, new LowestRolls());
        try
        {
            OpenEventChest(reward); // the normal chest: 1 shard
            Assert.True(FramesUntil(() => reward._rectResult.gameObject.activeSelf));
            Assert.Equal(HudOpenReward.TypeReward._ShardChar, Get(reward, "_typeReward"));
            Assert.Equal(1f, Get(reward, "_valueReward"));
            // Continue is tapped only after the shard effect has finished playing.
            Assert.True(FramesUntil(() => !(bool)Get(reward, "_playingEffect")));
            Game.Tap("HudOpenReward", "OnButtonContinue");
            // One shard added: three short becomes two short.
            Assert.True(FramesUntil(() => Data.listCharacterShop[dancer].currentShard == shards - 2));

            OpenEventChest(reward); // the hard chest: 2 shards complete the dancer
            Assert.True(FramesUntil(() => reward._rectResult.gameObject.activeSelf));
            // The second chest's shards complete the count, so the reward becomes an unlock
            // instead of shards.
            Assert.Equal(HudOpenReward.TypeReward._UnlockChar, Get(reward, "_typeReward"));
        }
        finally
        {
            // Restored even when an assertion fails, so later tests draw from the original
            // generator.
            rng.SetValue(null, random);
        }
    }

    [Fact]
    public void Like_page_reward_unlocks_its_dancer_in_the_saved_progress()
    {
        // State 1 makes the like-page offer show on the menu, and state 2 marks it as taken.
        ReturningPlayer(d => d._stateLikeFB = 1); // offered after the third daily quest
        Assert.NotNull(HudController.Instance._hudLikeFB);
        Game.Tap("HudLikeFB", "OnButtonOpen");
        Game.Frames(30);
        Game.Tap("Dialog", "OnButtonYes"); // offline: the reward is given at once
        Game.Frames(120);
        Assert.NotNull(HudController.Instance._hudOpenReward);
        // Later still grants the dancer, since the reward was already given when the dialog was
        // accepted.
        Game.Tap("HudOpenReward", "OnButtonLater");
        Game.Frames(120);

        // Dancer 14 is the like-page reward, and its owned state is in the save.
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.bough, Data.listCharacterShop[14].state);
        Assert.Equal(2, Data._stateLikeFB);
        Assert.Null(HudController.Instance._hudLikeFB);
    }
}
