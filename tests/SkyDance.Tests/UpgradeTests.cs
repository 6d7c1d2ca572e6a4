/*
 * Drives upgrades and single-use boosts through taps, each followed by 30 frames, and asserts
 * saved counts, coin and star balances, and which dialog is shown. Affordable purchases change the
 * save. Short balances open a buy-more dialog and leave it unchanged. Head starts chosen in the
 * run-select dialog are followed through the auto flag and their use once a run starts.
 */
using Xunit;

// Upgrades (power-up levels paid with coins) and single-use boosts (paid with stars, selected before a run).
public class UpgradeTests
{
    /// <summary>
    /// These shortcuts re-read the singletons on each access, so they follow a restart.
    /// </summary>
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    static Dialog Shown => HudController.Instance._dialog;

    // A player who has finished the tutorial and played a few runs comes back: the game starts on that save.
    static void ReturningPlayer(Action<SaveGame.DataSaveDetailNew> progress)
    {
        // Adds three prior runs to the caller's changes, then closes the daily reward view so the
        // menu can be tapped.
        Play.ReturningPlayer(d => { d._countPlay = 3; progress(d); });
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(30);
    }

    static void Tap(string component, string method, params string[] args)
    {
        Game.Tap(component, method, args);
        // The 30 frames let each tapped dialog or panel appear before the next assertion.
        Game.Frames(30);
    }

    // The main menu's Upgrade button: one row per power-up, the coin magnet's first; its level buttons numbered 1 (level 0) to 10.
    [Fact]
    public void Each_power_up_has_its_row_and_its_levels_are_paid_with_coins()
    {
        Play.ToMenu();
        Data.currentCoin = 4500;
        Tap("HudMainMenu", "OnButtonClick", "BT_Upgrade");
        Assert.Equal(new[] { "Coin Magnet", "Trophy Magnet", "Slo-Mo", "Head Start" },
            Enumerable.Range(1, 4).Select(i => ((UpgradeInterface)Game.Find("UpgradeInterface#" + i))._strName.text));
        UpgradeInterface coinMagnet = (UpgradeInterface)Game.Find("UpgradeInterface");

        // Button #2 is level 1. Confirming it costs 1,000 (4,500 to 3,500), and level 2 then costs
        // 2,000 more (down to 1,500).
        Tap("UpgradeInterface", "OnClickButtonLevel", "SkillLvlInterface#2");
        Assert.Equal(Dialog.TypeDialog.Upgrade_Power_Up, Shown._type);
        Tap("Dialog", "OnButtonYes");
        Assert.Equal((3500f, 1), (Data.currentCoin, Data._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Coin_Magnet]._level));
        Tap("UpgradeInterface", "OnClickButtonLevel", "SkillLvlInterface#3");
        Tap("Dialog", "OnButtonYes");
        Assert.Equal((1500f, 2), (Data.currentCoin, Data._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Coin_Magnet]._level));
        Assert.Equal("Pulls coins to you for 12 seconds.", coinMagnet._strDescrip.text);

        // Level 3 needs 4,000 coins. With 1,500 the dialog asks for the 2,500 difference, and
        // nothing changes after No.
        Tap("UpgradeInterface", "OnClickButtonLevel", "SkillLvlInterface#4");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Coin, Shown._type);
        Assert.Equal("You need 2,500 more coins. Buy 5,000 for $0.99 ?", Shown.GetDialog()._strDesc.text);
        Tap("Dialog", "OnButtonNo");
        Assert.Equal((1500f, 2), (Data.currentCoin, Data._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Coin_Magnet]._level));
    }

    [Fact]
    public void A_head_start_bought_before_a_run_is_used_at_its_start()
    {
        ReturningPlayer(d => d._star = 20);
        Tap("HudController", "OnButtonStartClick");
        Assert.Equal(Dialog.TypeDialog.Sellect_Run, Shown._type);

        Tap("HudActivePower", "OnButtonHeadStart");
        Assert.Equal(Dialog.TypeDialog.ConfirmBoostBuy, Shown._type);
        Tap("Dialog", "OnButtonYes");
        Assert.Equal(Dialog.TypeDialog.BoostBuyNew, Shown._type);
        // The right arrow picks the larger bundle: 10 stars buy 2 head starts, leaving 10 stars.
        Tap("HudBuyBoost", "OnButtonArrowRightClick");
        Tap("HudBuyBoost", "OnClickButtonBuy");
        Assert.Equal(10, Data._star);
        Assert.Equal(2, Data._numHeadStart);
        Assert.Equal(Dialog.TypeDialog.Sellect_Run, Shown._type);

        // With head starts in stock, this tap sets the auto flag to 1 for the coming run.
        Tap("HudActivePower", "OnButtonHeadStart");
        Assert.Equal(1, Data._autoHeadStart);
        Tap("Dialog", "OnButtonRun");
        Game.Frames(30);

        Assert.True(HudController.Instance._isPlayGame);
        // Starting the run spends one of the two head starts and shows its active icon.
        Assert.Equal(1, Data._numHeadStart);
        Assert.Equal(1, MainCharacter._this.stateHeadStart);
        Assert.True(HudController.Instance._boostsActive._headStart.gameObject.activeSelf);
    }

    [Fact]
    public void Too_few_stars_for_a_boost_before_a_run_change_nothing_and_offer_to_buy_more()
    {
        ReturningPlayer(d => d._star = 3);
        Tap("HudController", "OnButtonStartClick");
        Tap("HudActivePower", "OnButtonDoubleScore");
        Tap("Dialog", "OnButtonYes");
        // Three stars cannot pay for a double score, so buying opens buy-more-stars and leaves
        // stars, count and run state untouched.
        Tap("HudBuyBoost", "OnClickButtonBuy");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, Shown._type);
        Assert.Equal(3, Data._star);
        Assert.Equal(0, Data._numDoubleScore);
        Assert.False(HudController.Instance._isPlayGame);
    }

    // The Dancers button, then the shop's Boost tab: its rows Slo-Mo, Coin Magnet, Double Score, Head Start.
    [Fact]
    public void The_boost_tab_sells_a_coin_magnet_and_a_slo_mo_for_stars()
    {
        Play.ToMenu();
        Data._star = 12;
        Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        Tap("HudCharacterShop", "OnClickButtonBoots");
        // Row #2 is the coin magnet and the unnumbered row is Slo-Mo. Together they cost 10 of the
        // 12 stars.
        Tap("SingleUseInterface#2", "OnClickButton");
        Assert.Equal(Dialog.TypeDialog.Single_Use, Shown._type);
        Tap("Dialog", "OnButtonYes");
        Tap("SingleUseInterface", "OnClickButton");
        Tap("Dialog", "OnButtonYes");
        Assert.Equal((2f, 1, 1), (Data._star, Data._numActiveCoin, Data._numTimeShift));
        Assert.Equal("YOU HAVE: 1", ((SingleUseInterface)Game.Find("SingleUseInterface#2"))._strValue.text);

        // Row #3, double score, costs more than the 2 stars left.
        Tap("SingleUseInterface#3", "OnClickButton");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, Shown._type);
        Tap("Dialog", "OnButtonNo");
        Assert.Equal((2f, 0), (Data._star, Data._numDoubleScore));
    }

    [Fact]
    public void Saying_no_to_the_run_turns_a_head_start_off()
    {
        ReturningPlayer(d => d._numHeadStart = 1);
        Tap("HudController", "OnButtonStartClick");
        Tap("HudActivePower", "OnButtonHeadStart");
        Assert.Equal(1, Data._autoHeadStart);
        Tap("Dialog", "OnButtonNo");
        // Refusing the run moves the auto flag from 1 to 2 and keeps the stock, so no head start
        // is spent.
        Assert.Equal(2, Data._autoHeadStart);
        Assert.Equal(1, Data._numHeadStart);
        Assert.False(HudController.Instance._isPlayGame);
    }
}
