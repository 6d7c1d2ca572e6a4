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
        for (int i = 0; i < 12 && chest == null; i++)
        {
            LandOnNextRoad();
            Game.Frames(85);
            chest = Engine.LiveObjects.SelectMany(g => g.GetComponents<Trophy>()).FirstOrDefault(t => t.gameObject.activeInHierarchy && t._items != null && t._items._typeItem == ItemConfig.TypeItem._Chest);
            P($"{i} seg {MainCharacter._this.CurrentRoad?.name} active {h._isActiveChest} chest {chest} die {MainCharacter._this.IsDie()}");
        }
        if (chest == null) return;
        typeof(MainCharacter).GetMethod("OnTriggerEnter", BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(MainCharacter._this, new object[] { chest.GetComponentInChildren<Collider>() });
        Game.Frames(30);
        P($"chestReward {MainCharacter._this._isChestReward}");
        Game.Touch(new Vector2(200, 800), new Vector2(880, 800));
        Game.Frames(125);
        P($"die {MainCharacter._this.IsDie()}");
        for (int i = 0; i < 900 && h._hudOpenReward == null; i++) Game.Frames(1);
        P($"open {h._hudOpenReward} screen {h.GetLastScreenStatus()} go2 {HudManager._this.GameOver2Hud.gameObject.activeSelf}");
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonOpenViewAds");
        Game.Frames(120);
        P($"eventopen {Game.Find("EventOpenChest")}");
    }
}
