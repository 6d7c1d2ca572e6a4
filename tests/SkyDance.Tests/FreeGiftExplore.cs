using System.Reflection;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FreeGiftExplore
{
    readonly ITestOutputHelper log;
    public FreeGiftExplore(ITestOutputHelper log) { this.log = log; }
    void P(string s) { log.WriteLine(s); }

    static void LandOnNextRoad()
    {
        int last = MainCharacter._this.CurrentRoad ? MainCharacter._this.CurrentRoad._indexSpawn_1 : -1;
        RoadModel road = Engine.LiveObjects.SelectMany(g => g.GetComponents<RoadModel>())
            .Where(r => r._indexSpawn_1 > last && r.GetComponent<PathModel>() != null).OrderBy(r => r._indexSpawn_1).First();
        typeof(MainCharacter).GetMethod("OnCollisionEnter", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(MainCharacter._this, new object[] { new Collision(road.GetComponent<Collider>()) });
    }

    [Fact]
    public void Chest()
    {
        Game.Options o = Play.ToMenu();
        var d = SaveGame._this.dataSaveDetail;
        d.StateTutorial = SaveGame.StateTutorial.Complete;
        d._dailyReward.SetNextTimeReset();
        d._numRunCollectChest = 2;
        d.dailyQuest.QuestState = SaveGame.enumQuestState.Complete;
        d.dailyQuest.SetNextTimeReset();
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        d = SaveGame._this.dataSaveDetail;
        var h = HudController.Instance;
        Game.Tap("HudController", "OnButtonStartClick");
        Game.Frames(30);
        Game.Tap("CharacterTriggerAnim", "BeginRun");
        Game.Frames(70);
        P($"spawn {h._isSpawnChest} active {h._isActiveChest} runs {d._numRunCollectChest}");
        Trophy chest = null;
        for (int i = 0; i < 24 && chest == null; i++)
        {
            LandOnNextRoad();
            Game.Frames(85);
            chest = Engine.LiveObjects.SelectMany(g => g.GetComponents<Trophy>()).FirstOrDefault(t => t.gameObject.activeInHierarchy && t._items != null && t._items._typeItem == ItemConfig.TypeItem._Chest);
            P($"{i} seg {MainCharacter._this.CurrentRoad?.name} lvl {MainCharacter._this.CurrentRoad?._levelSegment} trophies {TrophyManager._this.ListTrophy.Count} active {h._isActiveChest} chest {chest} die {MainCharacter._this.IsDie()}");
        }
        if (chest == null) return;
        chest.OnTakeTrophy();
        Game.Frames(30);
        P($"chestReward {MainCharacter._this._isChestReward}");
        Game.Touch(new Vector2(200, 800), new Vector2(880, 800));
        Game.Frames(125);
        P($"die {MainCharacter._this.IsDie()}");
        for (int i = 0; i < 900 && h._hudOpenReward == null; i++) Game.Frames(1);
        P($"open {h._hudOpenReward} screen {h.GetLastScreenStatus()} go2 {HudManager._this.GameOver2Hud.gameObject.activeSelf}");
        if (System.Environment.GetEnvironmentVariable("SKIP") == "1") {
            for (int i = 0; i < 400; i++) { Game.Frames(1); if (i % 30 == 0) P($"i{i} open {h._hudOpenReward} cd {h._hudOpenReward?._buttonCoolDown.IsComplete()} live {h._hudOpenReward?._buttonCoolDown.gameObject.activeInHierarchy} chestday {d._chestCollectInDay} screen {h.GetLastScreenStatus()}"); }
            return;
        }
        Game.Frames(60);
        { var rr = h._hudOpenReward; var bf0 = BindingFlags.Instance | BindingFlags.NonPublic;
          P($"before tap ts {Time.timeScale} playing {typeof(HudOpenReward).GetField("_playingEffect", bf0).GetValue(rr)} anim {rr._animChest?.lastPlayed} loading {LoadingMini.Instance._isLoading}"); }
        Game.Tap("HudOpenReward", "OnButtonOpenViewAds");
        for (int k = 0; k < 14; k++) { Game.Frames(1); var rr = h._hudOpenReward; var bf0 = BindingFlags.Instance | BindingFlags.NonPublic;
          P($"k{k} type {typeof(HudOpenReward).GetField("_typeOpenChest", bf0).GetValue(rr)} same {rr == HudController.Instance._hudOpenReward} ts {Time.timeScale} canvas {LoadingMini.Instance._canvas.gameObject.activeSelf} playing {typeof(HudOpenReward).GetField("_playingEffect", bf0).GetValue(rr)} anim {rr._animChest?.lastPlayed} loading {LoadingMini.Instance._isLoading} numChest {typeof(HudOpenReward).GetField("_numChest", bf0).GetValue(rr)} adEnd {typeof(HudOpenReward).GetField("_adEnd", bf0).GetValue(rr)}"); }
        int n = 0;
        for (; n < 600 && h._hudOpenReward._animChest.lastPlayed != "open"; n++) Game.Frames(1);
        P("open anim after " + n);
        P($"eventopen {Game.Find("EventOpenChest")} coin {d.currentCoin} star {d._star} ts {d._numTimeShift} mag {d._numActiveCoin} hs {d._numHeadStart} ds {d._numDoubleScore} chestday {d._chestCollectInDay}");
        Game.Tap("EventOpenChest", "EnablePartical");
        Game.Frames(10);
        Game.Tap("EventOpenChest", "EndOpen");
        Game.Frames(120);
        P($"open {h._hudOpenReward}");
        var r = h._hudOpenReward; var bf = BindingFlags.Instance | BindingFlags.NonPublic;
        P($"type {typeof(HudOpenReward).GetField("_typeReward", bf).GetValue(r)} value {typeof(HudOpenReward).GetField("_valueReward", bf).GetValue(r)} playing {typeof(HudOpenReward).GetField("_playingEffect", bf).GetValue(r)} numChest {typeof(HudOpenReward).GetField("_numChest", bf).GetValue(r)} coin {d.currentCoin}");
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(300);
        P($"open {h._hudOpenReward} flying {r._effectFlying.IsComplete()} playing {typeof(HudOpenReward).GetField("_playingEffect", bf).GetValue(r)} coin {d.currentCoin} star {d._star} ts {d._numTimeShift} mag {d._numActiveCoin} hs {d._numHeadStart} ds {d._numDoubleScore} chestday {d._chestCollectInDay} screen {h.GetLastScreenStatus()}");
        for (int i = 0; i < 900 && (h.GetLastScreenStatus() != HudController.ScreenStatus._MAINMENU || h._isPlayGame); i++) Game.Frames(1);
        P($"screen {h.GetLastScreenStatus()} play {h._isPlayGame} result {h._hudResult}");
        var j = Newtonsoft.Json.Linq.JObject.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(o.DataFolder, "savegame.json"))); P($"saved coin {j["currentCoin"]} star {j["_star"]} mag {j["_numActiveCoin"]} ts {j["_numTimeShift"]} hs {j["_numHeadStart"]} ds {j["_numDoubleScore"]} chestday {j["_chestCollectInDay"]} runs {j["_numRunCollectChest"]}");
    }
}
