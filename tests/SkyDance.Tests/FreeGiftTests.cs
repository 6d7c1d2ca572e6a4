using UnityEngine;
using Xunit;
using Xunit.Abstractions;

public class FreeGiftTests
{
    readonly ITestOutputHelper log;
    public FreeGiftTests(ITestOutputHelper log) { this.log = log; }

    [Fact]
    public void Explore3()
    {
        Game.Options o = Play.ToMenu();
        var d = SaveGame._this.dataSaveDetail;
        d.StateTutorial = SaveGame.StateTutorial.Complete;
        d._stateLikeFB = 1;
        d._dailyReward.SetNextTimeReset();
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        Game.Frames(60);
        var h = HudController.Instance;
        d = SaveGame._this.dataSaveDetail;
        log.WriteLine($"likefb {h._hudLikeFB} char14 {d.listCharacterShop[14].state}");
        Game.Tap("HudLikeFB", "OnButtonOpen");
        Game.Frames(30);
        log.WriteLine($"dialog {h._dialog} screen {h.GetLastScreenStatus()}");
        Game.Tap("Dialog", "OnButtonYes");
        Game.Frames(120);
        log.WriteLine($"open {h._hudOpenReward} screen {h.GetLastScreenStatus()} type {h._typeOpenChest}");
        Game.Tap("HudOpenReward", "OnButtonLater");
        Game.Frames(120);
        log.WriteLine($"open {h._hudOpenReward} likefb {h._hudLikeFB} state {d._stateLikeFB} char14 {d.listCharacterShop[14].state} screen {h.GetLastScreenStatus()}");
    }

    [Fact]
    public void Explore2()
    {
        Game.Options o = Play.ToMenu();
        var d = SaveGame._this.dataSaveDetail;
        d.StateTutorial = SaveGame.StateTutorial.Complete;
        d._listWorld[0]._unlockArea[0] = true;
        d._retentionFlow.SetRetensionFlow();
        d._dailyFlow.SetDailyFlow();
        d._dailyReward.SetNextTimeReset();
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        Game.Frames(60);
        var h = HudController.Instance;
        d = SaveGame._this.dataSaveDetail;
        log.WriteLine($"event {d._specialEvent._state} free {d._specialEvent._stateFree} week {d._specialEvent._week} end {d._specialEvent._timeEnd} hud {h._hudWeeklyEvent}");
        if (h._hudWeeklyEvent) log.WriteLine($"  name {h._hudWeeklyEvent._charName.text} time {h._hudWeeklyEvent._strTimeEnd.text} open {h._hudWeeklyEvent._open.gameObject.activeSelf} btn {h._hudWeeklyEvent._button.interactable}");
        log.WriteLine($"retention {d._retentionFlow._state} {d._retentionFlow._typePromo} {d._retentionFlow._timeEnd} hud {h._hudRetentionFlow}");
        if (h._hudRetentionFlow) log.WriteLine($"  {h._hudRetentionFlow._title.text} {h._hudRetentionFlow._txtOff.text} {h._hudRetentionFlow._timeEnd.text}");
        log.WriteLine($"daily {d._dailyFlow._state} {d._dailyFlow._typePromo} {d._dailyFlow._timeEnd} hud {h._hudDailyFlow}");
        if (h._hudDailyFlow) log.WriteLine($"  {h._hudDailyFlow._title.text} {h._hudDailyFlow._txtOff.text} {h._hudDailyFlow._timeEnd.text}");
        Game.Frames(60);
        if (h._hudDailyFlow) log.WriteLine($"  {h._hudDailyFlow._title.text} {h._hudDailyFlow._txtOff.text} {h._hudDailyFlow._timeEnd.text}");
        log.WriteLine($"saveoff {d._weeklyEvent.IsEnable()} hud {h._hudWeeklySaveOff}");
        Game.Tap("HudWeeklyEven", "OnButtonClick");
        Game.Frames(60);
        log.WriteLine($"screen {h.GetLastScreenStatus()} playing {h._hudEventPlaying}");
        if (h._hudEventPlaying) log.WriteLine($"  {h._hudEventPlaying._name.text} / {h._hudEventPlaying._descrip.text} / {h._hudEventPlaying._txtBottom.text} free {h._hudEventPlaying._rectFree.gameObject.activeSelf}");
        Game.Tap("HudEventPlaying", "OnButtonPlay", "0");
        Game.Frames(200);
        log.WriteLine($"screen {h.GetLastScreenStatus()} playing {h._hudEventPlaying} play {h._isPlayGame} num {d._specialEvent._numPlay} free {d._specialEvent._stateFree} reset {d._specialEvent._timeResetDay} event {SegmentManager._this._isSpecialEvent}");
    }

    [Fact]
    public void Explore()
    {
        Game.Options o = Play.ToMenu();
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
        SaveGame._this.dataSaveDetail._freeGift._timeNext = System.DateTime.Now.AddSeconds(-1);
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        Game.Frames(60);
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(60);
        var h = HudController.Instance;
        var d = SaveGame._this.dataSaveDetail;
        log.WriteLine("gift " + (h._hudFreeGift == null ? "null" : h._hudFreeGift.gameObject.activeInHierarchy + " parent " + h._hudFreeGift.transform.parent?.name + " " + h._mainLeftHud.gameObject.activeInHierarchy));
        log.WriteLine($"state {d._freeGift._state} coin {d.currentCoin} star {d._star} count {d._freeGift._count} value {d._freeGift._value} appear {h.CheckDoneEffecctMainMenu(true)}");
        Game.Tap("HudFreeGift", "OnButtonOpen");
        Game.Frames(300);
        log.WriteLine($"state {d._freeGift._state} coin {d.currentCoin} star {d._star} count {d._freeGift._count} next {d._freeGift._timeNext} open {h._hudOpenReward}");
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(300);
        log.WriteLine($"state {d._freeGift._state} coin {d.currentCoin} star {d._star} count {d._freeGift._count} next {d._freeGift._timeNext} open {h._hudOpenReward}");
    }
}
