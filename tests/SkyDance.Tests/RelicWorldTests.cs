using System.Reflection;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// Relics (a dancer's relic quest met in runs, the relic unlocked, switched on and acting in the next run) and
// worlds (Ice bought with stars, chosen, and the next run played on its segments and look).
public class RelicWorldTests
{
    static readonly Vector2 Left = new Vector2(200, 800), Right = new Vector2(880, 800);
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    /// <summary>
    /// Indexed by the enum, while the tests also write _listRelic[0]. Both must be the same entry.
    /// </summary>
    static SaveGame.Relic WindGloves => Data._listRelic[(int)SaveGame.Relic.typeRelic.Wind_Gloves];
    static Dialog Shown => HudController.Instance._dialog;
    static MainCharacter Dancer => MainCharacter._this;

    // A player past the tutorial, today's daily reward claimed, comes back to a save with some progress.
    static Game.Options ReturningPlayer(Action<SaveGame.DataSaveDetailNew> progress)
    {
        // The reward is marked claimed before progress runs, so progress may still change it.
        return Play.ReturningPlayer(d => { d._dailyReward.SetNextTimeReset(); progress(d); });
    }

    static void Tap(string component, string method, params string[] args)
    {
        Game.Tap(component, method, args);
        // Every tap made here waits 30 frames.
        Game.Frames(30);
    }

    static bool FramesUntil(Func<bool> done, int max = 900)
    {
        for (int i = 0; i < max && !done(); i++) Game.Frames(1);
        return done();
    }

    // The play button, the start animation's BeginRun event, the speed-up; the run's first road.
    static PathModel StartRun()
    {
        Tap("HudController", "OnButtonStartClick");
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
        return NextRoad(null);
    }

    // The road after the given one, in the order the run spawned them.
    static PathModel NextRoad(PathModel from) => SegmentManager._this.GetComponentsInChildren<PathModel>()
        .Where(p => from == null || p.GetComponent<RoadModel>()._indexSpawn_1 > from.GetComponent<RoadModel>()._indexSpawn_1)
        .OrderBy(p => p.GetComponent<RoadModel>()._indexSpawn_1).First();

    // Engine messages the stand-in has no physics for, delivered as the engine would.
    static void Send(string message, object arg)
    {
        // Looked up by name at any visibility. The message must take exactly one argument.
        typeof(MainCharacter).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(Dancer, new[] { arg });
    }

    static void Land(PathModel road) => Send("OnCollisionEnter", new Collision(road.GetComponent<Collider>()));

    // A jump made in the jump zone at a road's end (a long jump), landing on the next road.
    static PathModel JumpOverTheChasm(PathModel from)
    {
        PathModel to = NextRoad(from);
        // The road's jump zone, found by its tag. First throws if the road has none.
        Collider zone = from.GetComponentsInChildren<Collider>().First(c => c.CompareTag("highJumpObstacle"));
        // Enter, touch, exit: the touch falls inside the zone, which makes it a long jump; outside
        // the zone it is a plain hop.
        Send("OnTriggerEnter", zone);
        Game.Touch(Left, Right);
        Send("OnTriggerExit", zone);
        // 20 frames in the air before the landing.
        Game.Frames(20);
        Land(to);
        return to;
    }

    // A coin touched while the dancer is in the air (a hop), then the landing.
    static void CoinInTheAir(PathModel road)
    {
        Game.Touch(Left, Right);
        // Checked before the coin, so the coin is one touched in the air.
        Assert.Equal(MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR, Dancer._characterState);
        Game.Tap("CoinObstacle", "OnCoinMagnus");
        Game.Frames(8);
        Land(road);
    }

    // A hop and no platform under it: the dancer falls; the run ends on the relic unlock or result screen, then the menu.
    static void FallAndBackToMenu()
    {
        Game.Touch(Left, Right);
        Game.Frames(125);
        Assert.True(Dancer.IsDie());
        // Stops on either: the run has ended, or a reward screen has opened.
        Assert.True(FramesUntil(() => !HudController.Instance._isPlayGame || HudController.Instance._hudOpenReward != null));
    }

    static JObject Saved(Game.Options o) => JObject.Parse(File.ReadAllText(Path.Combine(o.DataFolder, "savegame.json")));

    [Fact]
    public void A_relic_quest_met_in_a_run_unlocks_the_relic_and_in_the_next_run_a_coin_in_the_air_counts_twice()
    {
        // Ava's relic, the Wind Gloves: 48 of the 50 landings made in earlier runs.
        Game.Options o = ReturningPlayer(d => d._listRelic[0]._currentValue = 48);
        PathModel road = StartRun();
        // 48 of 50 landings: 48 / 50 = 0.96.
        Assert.Equal(0.96f, HudRelicUnlockProcess.Instance._relicUnlockFill.fillAmount);
        Land(road);
        CoinInTheAir(road);
        // The relic is not yet active, so the coin in the air counts once.
        Assert.Equal(1, Dancer.GetCurrentCoin());
        road = JumpOverTheChasm(road);
        // Only the chasm landing counts: 48 + 1 = 49. The hop's landing added nothing.
        Assert.Equal(49, WindGloves._currentValue);
        JumpOverTheChasm(road);
        // Relic_Complete during the run. The screen afterwards makes it Relic_Active.
        Assert.Equal(SaveGame.Relic.StateRelic.Relic_Complete, WindGloves._state);

        // After the run the relic is shown unlocked and switched on.
        FallAndBackToMenu();
        HudOpenReward shown = null;
        Assert.True(FramesUntil(() => (shown = HudController.Instance._hudOpenReward) != null && shown._rewardRelic.gameObject.activeSelf));
        Game.Frames(60); // the reveal, before the screen takes a tap
        Assert.Equal(("You Unlocked", "+1 coin per obstacle touched in the air"), (shown._txtTitle.text, shown._strRelicValue.text));
        Assert.Equal(SaveGame.Relic.StateRelic.Relic_Active, WindGloves._state);
        Tap("HudOpenReward", "OnButtonContinue");
        Assert.True(FramesUntil(() => HudController.Instance._hudOpenReward == null && HudController.Instance.CheckDoneEffecctMainMenu()));
        JToken saved = Saved(o)["_listRelic"][0];
        Assert.Equal(((int)SaveGame.Relic.StateRelic.Relic_Active, 50.0), ((int)saved["_state"], (double)saved["_currentValue"]));
        Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        Game.Frames(30);
        Assert.Equal("+1 coin per obstacle touched in the air", HudDancer.Instance._item._strQuest.text);

        // The next run: a coin taken running is one coin, a coin touched in the air two.
        road = StartRun();
        Land(road);
        Game.Tap("CoinObstacle", "OnCoinMagnus");
        Game.Frames(8);
        // A coin taken running counts once, even with the relic on.
        Assert.Equal(1, Dancer.GetCurrentCoin());
        CoinInTheAir(road);
        // 1 + 2 for the coin touched in the air.
        Assert.Equal(3, Dancer.GetCurrentCoin());
        Assert.Equal("4", MainTopHud.Instance._strCoin.text); // the purse: the first run's coin and these three
    }

    [Fact]
    public void Only_a_landing_after_a_jump_over_a_chasm_counts_for_the_relic_quest()
    {
        ReturningPlayer(d => d._listRelic[0]._currentValue = 10);
        PathModel road = StartRun();
        Land(road);
        Game.Touch(Left, Right);
        Land(road = NextRoad(road));
        // A hop onto the next road is not a long jump, so the count stays at 10.
        Assert.Equal(10, WindGloves._currentValue);
        JumpOverTheChasm(road);
        Assert.Equal(11, WindGloves._currentValue);
        // Relic_IsON: the quest is under way but not met.
        Assert.Equal(SaveGame.Relic.StateRelic.Relic_IsON, WindGloves._state);
    }

    [Fact]
    public void Ice_bought_with_stars_is_chosen_and_the_next_run_is_played_on_its_segments_and_saved()
    {
        Game.Options o = ReturningPlayer(d => d._star = 350);
        Tap("HudController", "LoadCharacterShop", "World");
        HudWorld world = HudWorld.Instance;
        // The current world shows no price.
        Assert.Equal("GO NOW!", world._txtPrice.text);
        world._scorllBar.GoToScreen(1); // the player swipes to Ice Skyland
        Game.Frames(5);
        // Ice costs 300 stars.
        Assert.Equal("300", world._txtPrice.text);
        Assert.True(world._txtUnlok.gameObject.activeSelf);

        Tap("HudWorld", "OnButtonPlay");
        Assert.Equal(Dialog.TypeDialog.Unlock_World, Shown._type);
        Tap("Dialog", "OnButtonYes");
        // 350 - 300 = 50.
        Assert.Equal(50, Data._star);
        Assert.True(Data._listWorld[1]._unlock);
        Assert.Equal("GO NOW!", world._txtPrice.text);

        Tap("HudWorld", "OnButtonPlay");
        // Time for the switch to Ice to finish.
        Game.Frames(150);
        Assert.Equal(1, Data._typeMapPlay);
        Assert.Equal(TextureManager.WorldMap.Ice_Map, TextureManager.Instance._useMap);
        Assert.True(CloudConfig.Instance._cloudIce.activeSelf);
        Assert.False(CloudConfig.Instance._cloudMars.activeSelf);

        StartRun();
        Assert.Same(SegmentManager._this.SegIceFirst, SegmentManager._this._segFirst);
        Assert.Same(SegmentManager._this.SegIceRun, SegmentManager._this._segRun);
        // This Ice run plays on Hard.
        Assert.Equal(SaveGame.TypeDifficult.Hard, Data._typeCurrentPlay);
        FallAndBackToMenu();
        JObject saved = Saved(o);
        Assert.Equal((1, true, 50), ((int)saved["_typeMapPlay"], (bool)saved["_listWorld"][1]["_unlock"], (int)saved["_star"]));

        // The game started again plays Ice.
        Play.ToMenu(o);
        Assert.Same(SegmentManager._this.SegIceRun, SegmentManager._this._segRun);
    }

    [Fact]
    public void Too_few_stars_for_Ice_offer_to_buy_stars_and_leave_it_locked()
    {
        // One short of Ice's 300.
        ReturningPlayer(d => d._star = 299);
        Tap("HudController", "LoadCharacterShop", "World");
        HudWorld.Instance._scorllBar.GoToScreen(1);
        Game.Frames(5);
        Tap("HudWorld", "OnButtonPlay");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, Shown._type);
        Tap("Dialog", "OnButtonNo");
        Assert.Equal((299, false, 0), (Data._star, Data._listWorld[1]._unlock, Data._typeMapPlay));
        Assert.Same(SegmentManager._this.SegMarsRun, SegmentManager._this._segRun);
    }

    [Fact]
    public void Reaching_the_Professional_area_of_Mars_in_a_run_unlocks_Ice()
    {
        ReturningPlayer(d => { });
        PathModel road = StartRun();
        Land(road);
        while (road.GetComponent<RoadModel>()._indexArea < 8) road = JumpOverTheChasm(road); // the roads of the Mars areas in turn
        // Area 8 reached: the first two of the five Mars areas are open, and Hard with them.
        Assert.Equal(new[] { true, true, false, false, false }, Data._listWorld[0]._unlockArea);
        Assert.Equal(SaveGame.TypeDifficult.Hard, Data._typeCurrentUnlock);
        Assert.Equal("Intermediate area! Hard mode unlocked", EffectInstantGame.Instance._effModeUnlock._txtUnlock.text);
        Assert.False(Data._listWorld[1]._unlock);

        while (road.GetComponent<RoadModel>()._indexArea < 9) road = JumpOverTheChasm(road);
        Assert.True(Data._listWorld[0]._unlockArea[2]);
        Assert.True(Data._listWorld[1]._unlock);
        Assert.True(EffectInstantGame.Instance._effUnlockMap.gameObject.activeSelf);
    }
}
