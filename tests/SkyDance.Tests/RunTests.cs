using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;
using Xunit;
using Xunit.Abstractions;

public class RunTests
{
    readonly ITestOutputHelper log;
    public RunTests(ITestOutputHelper log) { this.log = log; }

    void P(string s) { log.WriteLine(s); System.Console.WriteLine("### " + s); }

    static void Send(Component target, string message, object arg)
        => target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, new[] { arg });

    static void Touch(TouchPhase phase)
    {
        Input.SimulateTouches(new Touch { fingerId = 0, position = new Vector2(200, 800), phase = phase },
                              new Touch { fingerId = 1, position = new Vector2(880, 800), phase = phase });
        Game.Frames(1);
    }

    void S(string what)
    {
        MainCharacter mc = MainCharacter._this;
        P(what + ": screen " + HudController.Instance.GetLastScreenStatus() + " state " + mc._characterState + " pos " + mc.transform.position
          + " score " + mc._currentScore + " dist " + mc._currentDistance + " coin " + mc._currentCoin + " saved coin " + SaveGame._this.dataSaveDetail.currentCoin
          + " hs " + SaveGame._this.dataSaveDetail.highScore + " star " + SaveGame._this.dataSaveDetail._star + " road " + (mc.CurrentRoad ? mc.CurrentRoad.name : "-"));
    }

    [Fact]
    public void Explore()
    {
        Game.Options o = Play.ToMenu();
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        MainCharacter mc = MainCharacter._this;
        var live = Object.FindObjectOfType<ButtonCoolDownManager>();
        P("cd live " + (live ? live.name : "none") + " same " + (live == HudManager._this._buttonCoolDown) + " hm " + HudManager._this._buttonCoolDown.GetInstanceID() + " " + HudManager._this._buttonCoolDown.gameObject.activeInHierarchy);
        S("menu");
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        S("started");
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(90);
        S("running");
        P("roads " + string.Join(",", Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>()).Select(r => r.name + "#" + r._indexSpawn_1 + (r.gameObject.activeInHierarchy ? "" : "(off)"))));
        P("coins " + CoinPool._this.CoinListActive.Count + " trophies " + Engine.LiveObjects.SelectMany(g => g.GetComponents<Trophy>()).Count());
        RoadModel road = Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>()).First(r => r.GetComponent<PathModel>() != null && r.gameObject.activeInHierarchy);
        Send(mc, "OnCollisionEnter", new Collision(road.GetComponent<Collider>()));
        Game.Frames(1);
        S("landed");
        foreach (CoinObstacle c in CoinPool._this.CoinListActive.Take(3).ToList()) c.OnCoinMagnus();
        Game.Frames(10);
        S("coins");
        Game.Frames(300);
        S("ran");
        Touch(TouchPhase.Began);
        S("touch");
        Touch(TouchPhase.Ended);
        S("jump");
        Game.Frames(150);
        S("died");
        Game.Frames(150);
        S("later");
        P("gameover2 " + HudManager._this.GameOver2Hud.gameObject.activeSelf + " cd " + HudManager._this._buttonCoolDown.name + " live " + Engine.LiveObjects.Contains(HudManager._this._buttonCoolDown.gameObject) + " complete " + HudManager._this._buttonCoolDown.IsComplete());
        for (int i = 0; i < 10; i++) { Game.Frames(30); S("t" + i + " dlg " + (HudController.Instance._dialog ? HudController.Instance._dialog._type.ToString() : "-") + " result " + (HudController.Instance._hudResult ? "yes" : "no")); }
        S("end");
        P("result " + (HudController.Instance._hudResult ? "shown" : "none"));
    }
}
