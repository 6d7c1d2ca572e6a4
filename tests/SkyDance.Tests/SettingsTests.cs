/*
 * Tests drive the running game through simulated taps, keys and touches, then check the saved
 * settings, the HUD screen, the time scale and the analytics events. Each simulated input is
 * followed by a fixed number of frames so the game can react. Send calls MainCharacter's
 * non-public collision handlers through reflection. Pass and Land build the arguments for those
 * handlers from the live scene objects. Jump combines a two-finger touch with a landing. Saved
 * reads dataSaveDetail from whichever SaveGame instance is current, so after a restart it reflects
 * the reloaded save.
 */
using System.Linq;
using System.Reflection;
using Assets.SimpleAndroidNotifications;
using UnityEngine;
using Xunit;
using State = SaveGame.StateTutorial;

public class SettingsTests
{
    /// <summary>
    /// Saved is a property, so it is read again on each access; after Play.ToMenu restarts the
    /// game, it points at the new instance.
    /// </summary>
    static SaveGame.DataSaveDetailNew Saved => SaveGame._this.dataSaveDetail;

    static void OpenSettings()
    {
        // The tap names a scene object, a method and an argument; the 60 frames let the screen
        // change before the check.
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Setting");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._SETTING, HudController.Instance.GetLastScreenStatus());
    }

    static void BackKey()
    {
        Input.SimulateKey(KeyCode.Escape);
        Game.Frames(60);
    }

    // Fingers on the left (x 200) and/or right (x 880) half of the screen; both at once is a jump.
    static void Touch(TouchPhase phase, params float[] xs)
    {
        // Each x becomes one finger whose id is its index in xs, at height 800, all in the same
        // phase; for example, Touch(Began, 200, 880) presses fingers 0 and 1 together.
        Input.SimulateTouches(xs.Select((x, i) => new Touch { fingerId = i, position = new Vector2(x, 800), phase = phase }).ToArray());
        Game.Frames(20);
    }

    // The engine messages the stand-in can't compute: the character passing a trigger, landing on a road.
    static void Send(string message, object other)
    {
        // The handler is looked up by name among the non-public instance methods and invoked on
        // MainCharacter._this with the single argument.
        typeof(MainCharacter).GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { other });
        Game.Frames(20);
    }

    /// <summary>
    /// Counts the active cloud objects among the three, so the result ranges from 0 to 3.
    /// </summary>
    static int Clouds() => new[] { CloudConfig.Instance._cloudMars, CloudConfig.Instance._cloudIce, CloudConfig.Instance._cloudJungle }.Count(c => c.activeSelf);

    /// <summary>
    /// Sends the Collider of the first live TutorialEvent for the given step as the trigger; First
    /// throws if no such event is live.
    /// </summary>
    static void Pass(State step) => Send("OnTriggerEnter", Engine.LiveObjects.SelectMany(g => g.GetComponents<TutorialEvent>()).First(t => t.StateTutorial == step).GetComponent<Collider>());

    /// <summary>
    /// The first PathModel that is active in the hierarchy serves as the road the character lands
    /// on.
    /// </summary>
    static void Land() => Send("OnCollisionEnter", new Collision(Engine.LiveObjects.SelectMany(g => g.GetComponents<PathModel>()).First(p => p.gameObject.activeInHierarchy).GetComponent<Collider>()));

    /// <summary>
    /// Asserts that pressing both halves advances the tutorial to the next step at normal speed,
    /// then releases and lands so the character is grounded before the next Pass.
    /// </summary>
    static void Jump(State next)
    {
        Touch(TouchPhase.Began, 200, 880);
        Assert.Equal(next, Saved.StateTutorial);
        Assert.Equal(1f, Time.timeScale);
        Touch(TouchPhase.Ended, 200, 880);
        Land();
    }

    [Fact]
    public void Music_and_sound_switched_off_in_settings_are_still_off_on_the_next_start()
    {
        // The options are kept so that Play.ToMenu(o) restarts on the same device data.
        Game.Options o = Play.ToMenu();
        OpenSettings();
        Assert.True(HudController.Instance._hudSetting.gameObject.activeSelf);

        Game.Tap("HudSetting", "OnButtonMusicClicked");
        Game.Tap("HudSetting", "OnButtonSoundClicked");
        Assert.True(SoundBackGroundManager._this._audioSource.mute);
        Assert.True(CharacterSoundPlay._this.Jump.mute);
        Assert.Equal("OFF", ((HudSetting)Game.Find("HudSetting"))._txtMusic_ON_OFF.text);

        // Quitting and restarting from the same options shows that both flags are read back from
        // the save rather than kept in memory.
        Engine.Quit();
        Play.ToMenu(o);
        Assert.False(Saved.isMusicOn);
        Assert.False(Saved.isSoundOn);
        Assert.True(SoundBackGroundManager._this._audioSource.mute);
        Assert.True(CharacterSoundPlay._this.Button.mute);
    }

    [Fact]
    public void A_new_players_first_run_walks_the_tutorial_to_complete_and_the_next_start_knows_it()
    {
        Game.Options o = Play.ToMenu();
        // The event count is recorded so that only events from this run are compared at the end.
        int events = Firebase.Analytics.FirebaseAnalytics.Events.Count;
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(150);

        Pass(State.Jump1);
        // Reaching the first jump point pauses the game; a single right-half touch leaves the step
        // unchanged.
        Assert.Equal(0f, Time.timeScale);
        Touch(TouchPhase.Began, 880);
        Touch(TouchPhase.Ended, 880);
        Assert.Equal(State.Jump1, Saved.StateTutorial);
        Jump(State.Jump2);
        Pass(State.Jump2);
        Jump(State.MoveRight);
        Pass(State.MoveRight);
        // The right half is held from the MoveRight point until the MoveRightEnd point is passed.
        Touch(TouchPhase.Began, 880);
        Pass(State.MoveRightEnd);
        Touch(TouchPhase.Ended, 880);
        Pass(State.TurnLeftAtPlatform);
        Touch(TouchPhase.Began, 200);
        Touch(TouchPhase.Ended, 200);
        Pass(State.TurnRightAtPlatform);
        Touch(TouchPhase.Began, 880);
        Touch(TouchPhase.Ended, 880);
        Pass(State.Jump3);
        Jump(State.TrophyText);
        Pass(State.TrophyText);
        Pass(State.Complete);
        Game.Frames(200);
        Assert.Equal(State.Complete, Saved.StateTutorial);
        // Exactly eight Step_Tutorial events, numbered 1 to 8 in order, must appear after the
        // recorded count.
        Assert.Equal(Enumerable.Range(1, 8).Select(i => "Step_Tutorial Step=" + i), Firebase.Analytics.FirebaseAnalytics.Events.Skip(events).Where(e => e.StartsWith("Step_Tutorial")));

        Play.ToMenu(o);
        Assert.Equal(State.Complete, Saved.StateTutorial);
        Assert.False(TutorialControl._this.IsInTutorialState());
        // On the start after completion, the cross-promotion popup shows, its open event is the
        // last one logged, and the back key closes it.
        Assert.True(CrossPromotionPopup._this.gameObject.activeSelf);
        Assert.StartsWith("CROSS_PROMOTION_OPEN", Firebase.Analytics.FirebaseAnalytics.Events.Last());
        BackKey();
        Assert.False(CrossPromotionPopup._this.gameObject.activeSelf);
    }

    [Fact]
    public void The_main_menu_buttons_open_their_screens_and_a_second_tap_closes_them()
    {
        Play.ToMenu();
        HudController hud = HudController.Instance;
        // Each button opens its screen in turn; only the last one, settings, stays visible and the
        // shop is hidden again.
        foreach (var (button, screen) in new[] {
            ("BT_Dancers", HudController.ScreenStatus._DANCER), ("BT_Upgrade", HudController.ScreenStatus._UPGRADE),
            ("BT_Shop", HudController.ScreenStatus._SHOP), ("BT_Setting", HudController.ScreenStatus._SETTING) })
        {
            Game.Tap("HudMainMenu", "OnButtonClick", button);
            Game.Frames(60);
            Assert.Equal(screen, hud.GetLastScreenStatus());
        }
        Assert.True(hud._hudCharacterShop != null && hud._hudUpgrade != null && hud._hudShop != null);
        Assert.True(hud._hudSetting.gameObject.activeSelf);
        Assert.False(hud._hudShop.gameObject.activeSelf);

        // A second tap on the settings button returns to the main menu.
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Setting");
        Game.Frames(60);
        Assert.Equal(HudController.ScreenStatus._MAINMENU, hud.GetLastScreenStatus());
        Assert.False(hud._hudSetting.gameObject.activeSelf);
    }

    [Fact]
    public void Quality_toggles_low_and_high_difficulty_stays_within_the_unlocked_modes_and_reminders_are_sent_only_when_on()
    {
        Play.ToMenu();
        OpenSettings();
        HudSetting setting = (HudSetting)Game.Find("HudSetting");
        Game.Tap("HudSetting", "OnQualityChange");
        Game.Frames(30);
        // The first tap stores 3, shown as LOW, with no clouds; the second sets quality level 5
        // with one cloud active.
        Assert.Equal(3, Saved.currentQualitySetting);
        Assert.Equal("LOW", setting._txtQualityLevel.text);
        Assert.Equal(0, Clouds());
        Game.Tap("HudSetting", "OnQualityChange");
        Game.Frames(30);
        Assert.Equal(5, QualitySettings.GetQualityLevel());
        Assert.Equal(1, Clouds());

        Game.Tap("HudSetting", "OnDifficultyChange");
        // For this player, a difficulty change leaves the mode at Normal.
        Assert.Equal(SaveGame.TypeDifficult.Normal, Saved._typeCurrentPlay);

        // Pausing schedules nothing until the reminder is switched on; after that, pausing
        // schedules notifications.
        Game.Tap("HudController", "OnApplicationPause", "true");
        Assert.Empty(NotificationManager.Scheduled);
        Game.Tap("HudSetting", "OnButtonReminder");
        Game.Tap("HudController", "OnApplicationPause", "true");
        Assert.NotEmpty(NotificationManager.Scheduled);
    }

    [Fact]
    public void The_back_key_closes_settings_then_asks_to_quit_and_quits_only_on_yes()
    {
        Play.ToMenu();
        OpenSettings();
        BackKey();
        Assert.Equal(HudController.ScreenStatus._MAINMENU, HudController.Instance.GetLastScreenStatus());

        // A back key press on the main menu opens the quit dialog and stops time.
        BackKey();
        Dialog dialog = HudController.Instance._dialog;
        Assert.True(dialog.gameObject.activeSelf);
        Assert.Equal(Dialog.TypeDialog.Quit_Game, dialog._type);
        Assert.Equal("Do you want to quit this game?", dialog.GetDialog()._strDesc.text);
        Assert.Equal(0f, Time.timeScale);

        // No closes the dialog, restores the time scale to 1 and requests no quit.
        Game.Tap("Dialog", "OnButtonNo");
        Game.Frames(30);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Engine.QuitRequested);

        // Back reopens the dialog, and only Yes sets QuitRequested.
        BackKey();
        Game.Tap("Dialog", "OnButtonYes");
        Assert.True(Engine.QuitRequested);
    }
}
