using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class QuestTests
{
    readonly ITestOutputHelper log;
    public QuestTests(ITestOutputHelper log) { this.log = log; }
    void P(string s) { log.WriteLine(s); System.Console.WriteLine("### " + s); }
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;

    void S(string what)
    {
        MainCharacter mc = MainCharacter._this;
        P(what + ": screen " + HudController.Instance.GetLastScreenStatus() + " state " + mc._characterState + " dist " + mc._currentDistance + " coin " + mc._currentCoin
          + " quests " + string.Join(",", Data.questState) + " live " + string.Join(",", (mc.listQuestStatus ?? new MainCharacter.varQuestStatus[0]).Select(q => q.state + ":" + q.PercentComplete))
          + " group " + Data.currentQuestGroup + " chall " + (HudController.Instance._hudChallenge ? HudController.Instance._hudChallenge.gameObject.activeSelf.ToString() : "-")
          + " effects " + string.Join(",", EffectInstantGame.Instance._listEffect.Select(e => e._type + "/" + e._text)));
    }

    [Fact]
    public void Explore()
    {
        Game.Options o = Play.ToMenu();
        Data.StateTutorial = SaveGame.StateTutorial.Complete;
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        S("menu");
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(30);
        S("running");
        for (int i = 0; i < 40 && MainCharacter._this._currentCoin < 50; i++)
        {
            foreach (CoinObstacle c in CoinPool._this.CoinListActive.ToList()) c.OnCoinMagnus();
            Game.Frames(10);
        }
        S("coins");
        {
            MainCharacter mc = MainCharacter._this;
            var fq = typeof(MainCharacter).GetField("_varQuestCheck", BindingFlags.Instance | BindingFlags.NonPublic);
            object qc = fq.GetValue(mc);
            var fc = qc.GetType().GetField("_varQuestCollectCoin", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            object cc = fc.GetValue(qc);
            cc.GetType().GetField("totalInOneRun").SetValue(cc, 50.0);
            fc.SetValue(qc, cc); fq.SetValue(mc, qc);
            P("same qhm " + (HudQuestInGame.Instance._questHudManger == HudController.Instance.prefabHUDChallenge.QuestHudManagerChallenge));
        }
        Game.Frames(5);
        S("hack");
        Game.Tap("HudController", "OnButtonPauseClick");
        Game.Frames(30);
        S("paused");
        HudChallenges h = HudController.Instance._hudChallenge;
        P("texts " + string.Join(" | ", h.QuestHudManagerChallenge.listQuestHud.Select(q => q.text.text + "/" + q.iconComplete.gameObject.activeSelf)) + " multi " + h.ChallengeHudScoreMulti.text + " level " + h.ChallengeHudGroupQuestLevel.text + " tap " + h.ChallengeHudButtonTapToContinue.gameObject.activeSelf + " resume " + h._txtTapToResume.gameObject.activeSelf);
        Game.Tap("HudChallenges", "OnButtonChallengeTapToContinue");
        Game.Frames(30);
        S("resumed"); P("timescale " + Time.timeScale + " paused " + HudController.Instance._isPauseGame + " touchPause " + HudController.Instance._touchPause);
        Game.Frames(120);
        S("resumed2"); P("timescale " + Time.timeScale + " paused " + HudController.Instance._isPauseGame + " touchPause " + HudController.Instance._touchPause);
        Game.Tap("MainCharacter", "OnDie", "MissThePlatform");
        for (int i = 0; i < 12; i++) { Game.Frames(30); S("die+" + i); if (HudController.Instance._hudChallenge && HudController.Instance._hudChallenge.gameObject.activeSelf) { HudChallenges h = HudController.Instance._hudChallenge;
        P("texts " + string.Join(" | ", h.QuestHudManagerChallenge.listQuestHud.Select(q => q.text.text + "/" + q.iconComplete.gameObject.activeSelf)) + " multi " + h.ChallengeHudScoreMulti.text + " level " + h.ChallengeHudGroupQuestLevel.text + " tap " + h.ChallengeHudButtonTapToContinue.gameObject.activeSelf + " resume " + h._txtTapToResume.gameObject.activeSelf + " alpha " + h._canvasGroupChallengeHud.alpha + " " + h.GetComponent<CanvasGroup>().alpha);} }
        P("result " + (HudController.Instance._hudResult ? "shown" : "none"));
    }
}
