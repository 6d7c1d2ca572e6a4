using Xunit;

// Upgrades (power-up levels paid with coins) and single-use boosts (paid with stars, selected before a run).
public class UpgradeTests
{
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    static Dialog Shown => HudController.Instance._dialog;

    // A player who has finished the tutorial and played a few runs comes back: the game starts on that save.
    static void ReturningPlayer(Action<SaveGame.DataSaveDetailNew> progress)
    {
        Play.ReturningPlayer(d => { d._countPlay = 3; progress(d); });
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(30);
    }

    static void Tap(string component, string method, params string[] args)
    {
        Game.Tap(component, method, args);
        Game.Frames(30);
    }

    // The coin magnet row's level-1 button, numbered as the prefab numbers its buttons (the stand-in holds one button a row).
    static UpgradeInterface OpenUpgrades()
    {
        Tap("HudController", "LoadUpgrade");
        UpgradeInterface row = (UpgradeInterface)Game.Find("UpgradeInterface");
        row._listSkill[0]._level = 1;
        return row;
    }

    [Fact]
    public void An_upgrade_level_is_paid_with_coins()
    {
        Play.ToMenu();
        Data.currentCoin = 1500;
        UpgradeInterface coinMagnet = OpenUpgrades();
        Assert.Equal("Pulls coins to you for 10 seconds.", coinMagnet._strDescrip.text);

        Tap("UpgradeInterface", "OnClickButtonLevel", "SkillLvlInterface");
        Assert.Equal(Dialog.TypeDialog.Upgrade_Power_Up, Shown._type);
        Tap("Dialog", "OnButtonYes");

        Assert.Equal(500, Data.currentCoin);
        Assert.Equal(1, Data._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Coin_Magnet]._level);
        Assert.Equal("Pulls coins to you for 11 seconds.", coinMagnet._strDescrip.text);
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
        Tap("HudBuyBoost", "OnButtonArrowRightClick");
        Tap("HudBuyBoost", "OnClickButtonBuy");
        Assert.Equal(10, Data._star);
        Assert.Equal(2, Data._numHeadStart);
        Assert.Equal(Dialog.TypeDialog.Sellect_Run, Shown._type);

        Tap("HudActivePower", "OnButtonHeadStart");
        Assert.Equal(1, Data._autoHeadStart);
        Tap("Dialog", "OnButtonRun");
        Game.Frames(30);

        Assert.True(HudController.Instance._isPlayGame);
        Assert.Equal(1, Data._numHeadStart);
        Assert.Equal(1, MainCharacter._this.stateHeadStart);
        Assert.True(HudController.Instance._boostsActive._headStart.gameObject.activeSelf);
    }

    [Fact]
    public void Too_few_coins_or_stars_change_nothing_and_offer_to_buy_more()
    {
        ReturningPlayer(d => d._star = 3);
        OpenUpgrades();
        Tap("UpgradeInterface", "OnClickButtonLevel", "SkillLvlInterface");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Coin, Shown._type);
        Assert.Equal("You need 1,000 more coins. Buy 5,000 for $0.99 ?", Shown.GetDialog()._strDesc.text);
        Tap("Dialog", "OnButtonNo");
        Assert.Equal(0, Data._listPowerUp[(int)SaveGame.PowerUp.enumPowerUp.Coin_Magnet]._level);

        Tap("HudController", "OnButtonStartClick");
        Tap("HudActivePower", "OnButtonDoubleScore");
        Tap("Dialog", "OnButtonYes");
        Tap("HudBuyBoost", "OnClickButtonBuy");
        Assert.Equal(Dialog.TypeDialog.Buy_More_Star, Shown._type);
        Assert.Equal(3, Data._star);
        Assert.Equal(0, Data._numDoubleScore);
        Assert.False(HudController.Instance._isPlayGame);
    }

    [Fact]
    public void A_shop_boost_is_paid_with_stars_and_saying_no_to_the_run_turns_it_off()
    {
        ReturningPlayer(d => d._star = 5);
        Tap("HudController", "LoadCharacterShop", "Boost");
        SingleUseInterface headStart = (SingleUseInterface)Game.Find("SingleUseInterface");
        headStart._type = SingleUseInterface.TypeSingleUse.HeadStart; // the shop's Head Start row (the stand-in holds one row)
        Tap("SingleUseInterface", "OnClickButton");
        Assert.Equal(Dialog.TypeDialog.Single_Use, Shown._type);
        Tap("Dialog", "OnButtonYes");
        Assert.Equal(0, Data._star);
        Assert.Equal("YOU HAVE: 1", headStart._strValue.text);

        Tap("HudController", "OnButtonStartClick");
        Tap("HudActivePower", "OnButtonHeadStart");
        Assert.Equal(1, Data._autoHeadStart);
        Tap("Dialog", "OnButtonNo");
        Assert.Equal(2, Data._autoHeadStart);
        Assert.Equal(1, Data._numHeadStart);
        Assert.False(HudController.Instance._isPlayGame);
    }
}
