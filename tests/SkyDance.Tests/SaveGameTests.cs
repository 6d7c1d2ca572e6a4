/*
 * Tests check that a new SaveGame builds its lists from the loaded design data, writes
 * savegame.json into the design folder, keeps changes across a restart, and moves the daily reward
 * from active to countdown and back. Load puts a new instance into the static _this before
 * DataLoad runs, so every call gives a new object, and any code that reads _this sees that object.
 */
using UnityEngine;
using Xunit;

public class SaveGameTests
{
    /// <summary>
    /// Setting _this first means that code reached through _this during DataLoad works on the same
    /// instance the test then inspects.
    /// </summary>
    static SaveGame Load()
    {
        SaveGame._this = new SaveGame();
        SaveGame._this.DataLoad();
        return SaveGame._this;
    }

    [Fact]
    public void New_player_starts_with_first_dancer_and_design_sized_lists()
    {
        // LoadDesign returns the folder in which the save file is expected to be written.
        string folder = DesignDataTests.LoadDesign();
        var data = Load().dataSaveDetail;
        GameDesign d = GameDesign.Instance;
        Assert.Equal(d._FileSkyDance_Character._SheetCharacter.totalData, data.listCharacterShop.Count);
        Assert.Equal(d._FileSkyDance_Relic._SheetRelics.totalData, data._listRelic.Count);
        Assert.Equal(d._FileSkyDance_Pets._SheetPets.totalData, data._listPet.Count);
        Assert.Equal(1, SaveGame._this.CountCharacterUnlock());
        // With only one unlocked dancer, the entry at index 0 is the one in the chossing state.
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.chossing, data.listCharacterShop[0].state);
        Assert.NotEqual(SaveGame.StateTutorial.Complete, data.StateTutorial);
        Assert.True(data.isSoundOn && data.isMusicOn);
        Assert.True(File.Exists(Path.Combine(folder, "savegame.json")));
    }

    [Fact]
    public void Saved_change_is_read_back_by_a_fresh_start()
    {
        string folder = DesignDataTests.LoadDesign();
        SaveGame save = Load();
        save.dataSaveDetail.currentCoin = 1234;
        // Index 2 is unlocked and made the dancer being played, so after the restart
        // GetCharacterPlaying gives 2 and the unlocked count is 2: the first dancer plus this one.
        save.SetUnlockCharacter(2, 0, false);
        save.DataSave();

        // Re-initialising with the same folder makes the next Load read the file that DataSave
        // wrote.
        Engine.Init(folder);
        SaveGame again = Load();
        Assert.NotSame(save, again);
        Assert.Equal(1234, again.dataSaveDetail.currentCoin);
        Assert.Equal(2, again.GetCharacterPlaying());
        Assert.Equal(2, again.CountCharacterUnlock());
    }

    [Fact]
    public void Daily_reward_counts_down_after_a_claim_then_opens_again()
    {
        DesignDataTests.LoadDesign();
        SaveGame.DailyReward reward = Load().dataSaveDetail._dailyReward;
        Assert.Equal(SaveGame.DailyReward.State._ACTIVE, reward._state);

        reward.SetNextTimeReset();
        // IsEnable is called here only to update _state; its return value is ignored.
        reward.IsEnable();
        Assert.Equal(SaveGame.DailyReward.State._COUNT_DOWN, reward._state);
        Assert.True(reward._nextTime > DateTime.Now);

        reward._nextTime = DateTime.Now.AddSeconds(-1); // the reset hour has passed
        Assert.True(reward.IsEnable());
        Assert.Equal(SaveGame.DailyReward.State._ACTIVE, reward._state);
        Assert.Equal(1, reward._day);
    }
}
