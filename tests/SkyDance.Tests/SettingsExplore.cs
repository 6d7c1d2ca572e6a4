using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class SettingsExplore
{
    readonly ITestOutputHelper log;
    public SettingsExplore(ITestOutputHelper log) { this.log = log; }
    void P(string s) { System.Console.WriteLine("### " + s); }
    void S(string what)
    {
        MainCharacter mc = MainCharacter._this;
        P(what + ": screen " + HudController.Instance.GetLastScreenStatus() + " state " + mc._characterState + " pos " + mc.transform.position
          + " tut " + SaveGame._this.dataSaveDetail.StateTutorial + " sub " + TutorialControl._this.SubState + " inTut " + TutorialControl._this.IsInTutorialState() + " ts " + Time.timeScale + " play " + HudController.Instance._isPlayGame + " road " + (mc.CurrentRoad ? mc.CurrentRoad.name : "-") + " ctl " + mc._isCanControl + " hs " + mc.stateHeadStart + " canTouch " + TouchControl._this.IsCanTouch + " start " + typeof(MainCharacter).GetField("_varStartEffect", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(mc).GetType().GetField("StartState").GetValue(typeof(MainCharacter).GetField("_varStartEffect", System.Reflection.BindingFlags.NonPublic|System.Reflection.BindingFlags.Instance).GetValue(mc)));
    }
    static void Touch(TouchPhase phase, float x)
    {
        if (x < 0) Input.SimulateTouches(new Touch { fingerId = 0, position = new Vector2(200, 800), phase = phase }, new Touch { fingerId = 1, position = new Vector2(880, 800), phase = phase });
        else Input.SimulateTouches(new Touch { fingerId = 0, position = new Vector2(x, 800), phase = phase });
        Game.Frames(1);
    }
    [Fact]
    public void ExploreTutorial()
    {
        Play.ToMenu();
        S("menu");
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        S("started");
        Game.Frames(90);
        S("running");
        P("roads " + string.Join(",", Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>()).Select(r => r.name + "#" + r._indexSpawn_1 + (r.gameObject.activeInHierarchy ? "" : "(off)"))));
        P("tutevents " + Engine.LiveObjects.SelectMany(g => g.GetComponents<TutorialEvent>()).Count());
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(60);
        S("begun");
        var go = new GameObject("tut"); go.tag = "TutorialEvent"; var te = go.AddComponent<TutorialEvent>(); var col = go.AddComponent<BoxCollider>();
        foreach (var st in new[] { SaveGame.StateTutorial.Jump1, SaveGame.StateTutorial.Jump2, SaveGame.StateTutorial.MoveRight, SaveGame.StateTutorial.MoveRightEnd, SaveGame.StateTutorial.TurnLeftAtPlatform, SaveGame.StateTutorial.TurnRightAtPlatform, SaveGame.StateTutorial.Jump3, SaveGame.StateTutorial.TrophyText, SaveGame.StateTutorial.Complete })
        {
            te.StateTutorial = st;
            Game.Tap("MainCharacter", "OnTriggerEnter", "TutorialEvent");
            Game.Frames(30);
            S("trig " + st);
            Touch(TouchPhase.Began, st == SaveGame.StateTutorial.TurnLeftAtPlatform ? 200 : st == SaveGame.StateTutorial.Jump1 || st == SaveGame.StateTutorial.Jump2 || st == SaveGame.StateTutorial.Jump3 ? -1 : 880);
            Game.Frames(30);
            S("touch");
            Touch(TouchPhase.Ended, st == SaveGame.StateTutorial.TurnLeftAtPlatform ? 200 : st == SaveGame.StateTutorial.Jump1 || st == SaveGame.StateTutorial.Jump2 || st == SaveGame.StateTutorial.Jump3 ? -1 : 880);
            Game.Frames(60);
            S("end");
        }
        Game.Frames(200);
        S("final");
    }
}
