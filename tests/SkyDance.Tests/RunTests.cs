using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Xunit;

// A run: started from the menu, a jump (a two-finger touch), coins, a death, the revive offer, the result, the record and replay.
public class RunTests
{
    /// <summary>
    /// Left and Right are at x 200 and 880, one in each half of the screen at the same height.
    /// Touching both at once is a jump; touching one alone is a side move.
    /// </summary>
    internal static readonly Vector2 Left = new Vector2(200, 800), Right = new Vector2(880, 800);

    // A returning player: the first start's save past the tutorial (the tutorial's own end state) and some runs ended, the game started again.
    static Game.Options ToMenuPastTutorial(int runs = 0)
    {
        return Play.ReturningPlayer(d => d._countPlay = runs);
    }

    // The play button (from the third run on, Run on the boosts dialog it opens), then the dancer's start animation
    // reaching its BeginRun event, then the speed-up.
    internal static void StartRun()
    {
        Game.Tap("HudController", "OnButtonStartClick");
        // ShowSubMenu tells whether the boosts dialog opened. Only then is there a Run button to
        // tap.
        if (HudController.Instance.ShowSubMenu()) Game.Tap("Dialog", "OnButtonRun");
        Game.Frames(40);
        // The start animation's event is delivered directly after 40 frames. The 70 frames that
        // follow let the speed-up run before a test acts.
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
    }

    // The next platform: the next road spawned after the one the dancer stands on.
    static RoadModel NextRoad()
    {
        // With no current road yet, -1 lets every spawned road qualify, so the road with the
        // lowest spawn index is chosen.
        int last = MainCharacter._this.CurrentRoad ? MainCharacter._this.CurrentRoad._indexSpawn_1 : -1;
        // Only roads that carry a PathModel count as platforms. First throws when none is spawned
        // ahead, so the test fails there instead of going on with null.
        return Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>())
            .Where(r => r._indexSpawn_1 > last && r.GetComponent<PathModel>() != null).OrderBy(r => r._indexSpawn_1).First();
    }

    // The dancer lands on the next platform.
    static void LandOnNextRoad()
    {
        RoadModel road = NextRoad();
        // OnCollisionEnter is non-public, so it is invoked through reflection with a Collision
        // built on the road's collider. The assert shows the landing took.
        typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { new Collision(road.GetComponent<Collider>()) });
        Assert.Equal(road, MainCharacter._this.CurrentRoad);
    }

    // A jump (both halves of the screen touched), then the dancer misses the next platform: 4 s in the air.
    internal static void JumpToDeath()
    {
        Game.Touch(Left, Right);
        Assert.Equal(MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR, MainCharacter._this._characterState);
        Game.Frames(125);
        Assert.True(MainCharacter._this.IsDie());
    }

    // Four roads landed on, then a fall: a run long enough for the revive offer (100 ft and more).
    static void DieAfterFourRoads()
    {
        // Each landing is followed by 85 frames of running. Four of them give the distance the
        // revive offer needs.
        for (int i = 0; i < 4; i++)
        {
            LandOnNextRoad();
            Game.Frames(85);
        }
        JumpToDeath();
    }

    // The dancer passes a trigger: the tap delivers the engine's message, naming its object as the N-th live one carrying its type.
    static void Pass(Component c)
    {
        // Only active objects count, and IsInstanceOfType also matches subclasses. The index is
        // 1-based, so the third matching component is sent as "Type#3".
        List<Component> live = Engine.LiveObjects.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Component>()).Where(c.GetType().IsInstanceOfType).ToList();
        Game.Tap("MainCharacter", "OnTriggerEnter", c.GetType().FullName + "#" + (live.IndexOf(c) + 1));
    }

    // A long jump (made in the jump zone at the road's end), landed on the next platform that far (m) into it: its middle is at 20 m.
    static void LongJumpAndLand(float into)
    {
        MainCharacter dancer = MainCharacter._this;
        // The jump zone is the road's BoxCollider tagged highJumpObstacle. It is passed before the
        // touch so that the touch makes a long jump.
        Pass(dancer.CurrentRoad.GetComponentsInChildren<BoxCollider>().First(c => c.CompareTag("highJumpObstacle")));
        Game.Touch(Left, Right);
        // The target is measured from the next road's position: 20 puts the landing at its middle,
        // 5 near its start.
        float z = NextRoad().transform.position.z + into;
        // This fails if that z is not reached within FramesUntil's 900 frames, or if the dancer
        // dies on the way.
        Assert.True(FramesUntil(() => dancer.transform.position.z >= z) && !dancer.IsDie());
        LandOnNextRoad();
    }

    /// <summary>
    /// Steps one frame at a time until done holds or max frames pass, then asks done once more, so
    /// true means the condition holds right now.
    /// </summary>
    internal static bool FramesUntil(System.Func<bool> done, int max = 900)
    {
        for (int i = 0; i < max && !done(); i++) Game.Frames(1);
        return done();
    }

    [Fact]
    public void A_run_with_a_jump_and_coins_ends_on_the_result_and_saves_coins_and_high_score()
    {
        Game.Options o = ToMenuPastTutorial();
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        Assert.Equal(HudController.ScreenStatus._PLAYGAME, HudController.Instance.GetLastScreenStatus());
        Assert.True(dancer.transform.position.z > 10f);

        // Landing on a PathModel gives the dancer a current road, which the asserts below need.
        Game.Tap("MainCharacter", "OnCollisionEnter", "PathModel");
        Assert.NotNull(dancer.CurrentRoad);
        for (int i = 0; i < 3; i++)
        {
            Game.Tap("CoinObstacle", "OnCoinMagnus");
            Game.Frames(8);
        }
        Assert.Equal(3, dancer.GetCurrentCoin());
        Assert.Equal("3", MainTopHud.Instance._strCoin.text);
        // The HUD shows the score with group separators ("n0"), so 1234 reads "1,234" in an
        // English culture.
        Assert.Equal(dancer.GetCurrentScore().ToString("n0"), MainTopHud.Instance._strScore.text);

        JumpToDeath();
        double score = dancer.GetCurrentScore();
        Assert.True(score > 0);
        // The first run beat the best score (none yet): the death message says so.
        Assert.Contains(HudManager._this.GameOver1TextDie.text, GameDesign.Instance._FileDieMessage._SheetBreak_highscore._propertyDetail.Select(m => m.Text));
        // The result screen can exist before its coin text is filled in, so the wait is for the
        // text itself.
        Assert.True(FramesUntil(() => HudController.Instance._hudResult != null && HudController.Instance._hudResult._strCoin.text == "3"));
        Assert.Equal(score.ToString("n0"), HudController.Instance._hudResult._score.text);
        Assert.True(FramesUntil(() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame));

        JObject saved = JObject.Parse(File.ReadAllText(Path.Combine(o.DataFolder, "savegame.json")));
        Assert.Equal(3, (double)saved["currentCoin"]);
        // The high score comes back from JSON as a double, so it is compared to 3 decimal places.
        Assert.Equal(score, (double)saved["highScore"], 3);
        Assert.Equal(1, (int)saved["countPlayGame"]);
        Assert.Equal(1, (int)saved["_countPlay"]);
        Assert.True((double)saved["bestDistance"] > 0);
    }

    [Fact]
    public void After_six_runs_the_result_waits_for_its_buttons_and_restart_runs_again_at_once()
    {
        // With six runs already ended, the result stays up until one of its buttons is pressed.
        ToMenuPastTutorial(6);
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        Game.Tap("MainCharacter", "OnCollisionEnter", "PathModel");
        Game.Tap("CoinObstacle", "OnCoinMagnus");
        Game.Frames(8);
        JumpToDeath();
        Assert.True(FramesUntil(() => HudController.Instance._hudResult != null && HudController.Instance._hudResult._btContinue.interactable));
        // The result is still there 30 frames after its buttons are enabled, so it is not closing
        // on its own.
        Game.Frames(30);
        Assert.NotNull(HudController.Instance._hudResult);

        Game.Tap("HudResult", "OnButtonRestart");
        Assert.True(FramesUntil(() => HudController.Instance._dialog != null && HudController.Instance._dialog.gameObject.activeSelf, 60));
        Assert.Equal(Dialog.TypeDialog.Sellect_Run, HudController.Instance._dialog._type);
        Game.Tap("Dialog", "OnButtonRun");
        Assert.True(FramesUntil(() => !dancer.IsDie(), 120));
        // The new run starts from 0 coins, while the single coin of the last run stays in the
        // save.
        Assert.Equal(0, dancer.GetCurrentCoin());
        Assert.Equal(1, SaveGame._this.dataSaveDetail.currentCoin);
        float z = dancer.transform.position.z;
        Game.Frames(60);
        Assert.True(dancer.transform.position.z > z);
        Assert.Equal(HudController.ScreenStatus._PLAYGAME, HudController.Instance.GetLastScreenStatus());
    }

    [Fact]
    public void A_revive_costs_stars_and_continues_the_run_and_the_next_one_costs_more()
    {
        // One saved star pays for the first revive (1) but not the second (2).
        Play.ReturningPlayer(d => d._star = 1);
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        float stars = SaveGame._this.dataSaveDetail._star;
        DieAfterFourRoads();

        // The revive offer (its price shown) comes after the game-over screen, for a run of 100 ft and more; one star revives.
        Assert.True(FramesUntil(() => HudManager._this.starRevive.text == "1"));
        double score = dancer.GetCurrentScore();
        Game.Tap("HudManager", "OnButtonReviveCoin");
        Assert.True(FramesUntil(() => !dancer.IsDie() && !HudManager._this.GameOver2Hud.gameObject.activeSelf, 60));
        Assert.Equal(stars - 1, SaveGame._this.dataSaveDetail._star);
        Assert.Equal(1, dancer.GetReviveTimes());
        float z = dancer.transform.position.z;
        Game.Frames(30);
        Assert.True(dancer.transform.position.z > z);
        // The score keeps growing after the revive, so the run goes on rather than starting over.
        Assert.True(dancer.GetCurrentScore() > score);

        // The second revive costs two stars: with fewer, the buy-stars dialog, and the dancer stays down.
        JumpToDeath();
        Assert.True(FramesUntil(() => HudManager._this.starRevive.text == "2"));
        Game.Tap("HudManager", "OnButtonReviveCoin");
        Game.Frames(5);
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, HudController.Instance._dialog._type);
        Assert.True(dancer.IsDie());
        // A revive that could not be paid for is not counted.
        Assert.Equal(1, dancer.GetReviveTimes());
    }

    [Fact]
    public void A_revive_by_a_watched_ad_continues_the_run_and_costs_no_stars()
    {
        Play.ReturningPlayer(d => d._star = 1);
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        DieAfterFourRoads();

        Assert.True(FramesUntil(() => HudManager._this.GameOver2Hud.gameObject.activeSelf && HudManager._this.starRevive.text == "1"));
        Game.Tap("HudController", "OnButtonReviceAds");
        Assert.True(FramesUntil(() => !dancer.IsDie() && !HudManager._this.GameOver2Hud.gameObject.activeSelf, 120));
        // The ad revive leaves the one star untouched.
        Assert.Equal(1, SaveGame._this.dataSaveDetail._star);
        Assert.Equal(1, dancer.GetReviveTimes());
        // After an ad the run goes on from a 3, 2, 1 count-down.
        Assert.True(FramesUntil(() => dancer._isCanControl, 150));
        float z = dancer.transform.position.z;
        Game.Frames(30);
        Assert.True(dancer.transform.position.z > z);
    }

    [Fact]
    public void Running_into_an_obstacle_kills_the_dancer_and_ends_the_run_on_the_result()
    {
        ToMenuPastTutorial();
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        // Landed on the roads ahead up to one whose obstacle's model is spawned, the dancer runs into it.
        do { LandOnNextRoad(); Game.Frames(5); } while (!dancer.CurrentRoad.GetComponentInChildren<Obstacle>());
        Collider rock = dancer.CurrentRoad.GetComponentInChildren<Obstacle>().GetComponent<Collider>();
        Assert.True(rock.enabled && !dancer.IsDie());
        // The obstacle's collider is sent through reflection in the same way as a road landing.
        typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(dancer, new object[] { new Collision(rock) });
        Assert.True(dancer.IsDie());
        Assert.Equal(MainCharacter.enumTypeDie.HitObstacleWhenRun, dancer.LastTypeDie);

        // The result, then the camera's obstacle death (the dancer's model hidden), then the menu.
        Assert.True(FramesUntil(() => HudController.Instance._hudResult != null));
        Assert.True(FramesUntil(() => !dancer._currentCharacterModel.gameObject.activeSelf));
        Assert.True(FramesUntil(() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame));
        // The run ended by the obstacle is counted, starting from 0.
        Assert.Equal(1, SaveGame._this.dataSaveDetail._countPlay);
    }

    [Fact]
    public void A_run_places_stars_shards_and_coin_magnets_on_the_roads_and_each_one_taken_counts()
    {
        ToMenuPastTutorial();
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        float stars = SaveGame._this.dataSaveDetail._star;
        // Landed on road after road until a star, a shard and a coin magnet lie ahead on the roads' trophy spots.
        var types = new[] { ItemConfig.TypeItem._Star_, ItemConfig.TypeItem._Shard, ItemConfig.TypeItem._CoinMagnet };
        Trophy Placed(ItemConfig.TypeItem type) => TrophyManager._this.ListTrophy.FirstOrDefault(t => t.gameObject.activeInHierarchy && t._items._typeItem == type);
        // This stops after 40 landings at most. If a type is still not placed, Placed gives null,
        // and Pass throws on its GetType.
        for (int i = 0; i < 40 && types.Any(t => Placed(t) == null); i++)
        {
            LandOnNextRoad();
            Game.Frames(5);
        }
        foreach (ItemConfig.TypeItem type in types) Pass(Placed(type));
        Game.Frames(20);
        // Each pickup adds exactly one to its own count.
        Assert.Equal(stars + 1, SaveGame._this.dataSaveDetail._star);
        Assert.Equal(1, dancer.GetCurrentShard());
        Assert.True(dancer.IsUseCoinMagnet());
    }

    [Fact]
    public void Two_high_jump_hints_passed_count_perfect_jumps_and_let_a_slo_mo_start_that_lasts_the_Timeshift_seconds()
    {
        // Power-up 2 at level 2 sets the 7 s slow-motion checked below. The single Timeshift is
        // the one use it spends.
        Play.ReturningPlayer(d => { d._listPowerUp[2]._level = 2; d._numTimeShift = 1; });
        MainCharacter dancer = MainCharacter._this;
        StartRun();
        LandOnNextRoad();
        // The first hint stops the run on its help; the jump made there goes on and is a perfect jump.
        Pass(HighJumpHintPool._this.activeJumpHintModels[0]);
        // The first hint pauses the game (timeScale 0), and the jump touch resumes it at 1.
        Assert.Equal(0, Time.timeScale);
        Game.Touch(Left, Right);
        Assert.Equal(1, Time.timeScale);
        Assert.EndsWith("Perfect Jump", EffectTrickShot._this.Text.text);
        LandOnNextRoad();

        // At the second hint the slo-mo starts (its button), and lasts the Timeshift seconds of level 2 (7 s; 12 for the Coin Magnet's).
        Pass(HighJumpHintPool._this.activeJumpHintModels[1]);
        Game.Tap("HudController", "OnButtonTimeShift");
        // Unscaled time is used because scaled time runs slower during the slow-motion, which
        // would stretch the measured 7 s.
        float start = Time.unscaledTime;
        Assert.True(dancer._parSlow.activeSelf);
        Game.Touch(Left, Right);
        LandOnNextRoad();
        Assert.True(FramesUntil(() => !dancer._parSlow.activeSelf));
        Assert.Equal(7f, Time.unscaledTime - start, 0.1f);
        // The only Timeshift owned is spent.
        Assert.Equal(0, SaveGame._this.dataSaveDetail._numTimeShift);
        // The time scale returns to 1 once the slow-motion ends.
        Assert.True(FramesUntil(() => Time.timeScale == 1, 60));

        JumpToDeath();
        // Both hint jumps count as perfect jumps.
        Assert.Equal(2, SaveGame._this.dataSaveDetail.countPerfectJump);
    }

    [Fact]
    public void A_long_jump_landed_on_the_middle_of_the_next_platform_is_a_perfect_landing_and_one_landed_off_it_is_not()
    {
        ToMenuPastTutorial();
        StartRun();
        LandOnNextRoad();
        LongJumpAndLand(5f);
        // Landing 5 m in shows no trick text.
        Assert.Equal("", EffectTrickShot._this.Text.text);
        LongJumpAndLand(20f);
        Assert.EndsWith("Perfect Landing", EffectTrickShot._this.Text.text);
        JumpToDeath();
        // Only the landing at the middle is counted.
        Assert.Equal(1, SaveGame._this.dataSaveDetail.countPerfectLanding);
    }

    [Fact]
    public void A_recorded_run_is_saved_and_played_back()
    {
        // The developer's tool writes its record into the project's folder, the editor's working folder.
        string project = Play.NewFolder(), was = Directory.GetCurrentDirectory();
        Directory.CreateDirectory(Path.Combine(project, "Assets/GamePlay/Resources/Design"));
        // The working folder is process-wide. The finally block restores it so that later tests do
        // not resolve paths inside this project folder.
        Directory.SetCurrentDirectory(project);
        try
        {
            ToMenuPastTutorial();
            MainCharacter dancer = MainCharacter._this;
            StartRun();
            Game.Tap("AutoPlayAction", "StartRecord");
            Game.Frames(30);
            Game.Touch(Left);
            Assert.False(dancer._isMoveLeft);
            JumpToDeath();

            using FileStream file = File.OpenRead("Assets/GamePlay/Resources/Design/recordPlay.txt");
            var recorded = (List<AutoPlayAction.AutoPlayPositionStore>)new BinaryFormatter().Deserialize(file);
            Assert.True(recorded.Count > 100);
            Assert.Contains(recorded, r => r.Action == AutoPlayAction.enumAutoPlayAction.left);
            Assert.True(FramesUntil(() => HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._MAINMENU && !HudController.Instance._isPlayGame));

            // Played back on the next run: the dancer goes through the recorded places and touches.
            StartRun();
            Game.Tap("AutoPlayAction", "StartPlayRecord");
            Assert.True(AutoPlayAction._this.IsPlayingRecord());
            Assert.True(FramesUntil(() => dancer._isMoveLeft, 120));
            // This is exact Vector3 equality: playback puts the dancer on a recorded place, not
            // near one.
            Assert.Contains(recorded, r => r.Position.GetVector3() == dancer.transform.position);
            Assert.True(FramesUntil(() => !AutoPlayAction._this.IsPlayingRecord()));
        }
        finally
        {
            Directory.SetCurrentDirectory(was);
        }
    }
}
