using Newtonsoft.Json.Linq;
using UnityEngine.Purchasing;
using Xunit;

// The store and promotions (HudShopNew, HudStore, HudPromos, DialogOffer) and purchases through IAPPurchasing.
public class StoreTests
{
    // The saved progress, but for the time counter toward the next ad, which runs with the frames.
    static string Progress()
    {
        // Serialising the whole save lets one string comparison catch any field that a refused
        // purchase might have changed.
        JObject j = JObject.FromObject(SaveGame._this.dataSaveDetail);
        j.Remove("_timeShowAds");
        return j.ToString();
    }

    // Only the test's own call makes the store answer paid.
    static void TapPaid(Action tap)
    {
        PurchasingStandIn.Paid = true;
        // The flag is reset in finally, so a failing tap cannot leave later taps paid. The 60
        // frames let the purchase result apply before the flag drops.
        try { tap(); Game.Frames(60); }
        finally { PurchasingStandIn.Paid = false; }
    }

    [Fact]
    public void The_store_lists_its_packs_refuses_an_unpaid_purchase_and_a_paid_pack_grants_its_coins()
    {
        Play.ToMenu();
        Game.Tap("HudController", "LoadShop");
        // Switching to Promos and back to Store exercises the tab toggle, checked by which tag
        // object is active.
        Game.Tap("HudShopNew", "OnClickButtonPromos");
        Game.Frames(30);
        Game.Tap("HudShopNew", "OnClickButtonStore");
        Game.Frames(60);
        Assert.True(HudShopNew.Instance._tagStore.gameObject.activeSelf && !HudShopNew.Instance._tagPromos.gameObject.activeSelf);
        ItemShopInterface[] items = HudStore.Instance._listItem;
        Assert.False(items[0].gameObject.activeSelf); // restore
        Assert.Equal(new[] { "Coin Pouch", "5,000", "$0.99" }, new[] { items[1]._strName.text, items[1]._strValue.text, items[1]._strPrice.text });
        Assert.Equal(new[] { "Star Vault", "800" }, new[] { items[8]._strName.text, items[8]._strValue.text });
        Assert.Equal("Purchase", items[12]._strPurchase.text); // remove ads

        string before = Progress();
        Game.Tap("ItemShopInterface", "OnClickButton"); // the first pack shown: Coin Pouch
        Game.Frames(60);
        // An unpaid answer must leave progress identical and take down the loading overlay.
        Assert.Equal(before, Progress());
        Assert.False(LoadingMini.Instance._isLoading);

        TapPaid(() => Game.Tap("ItemShopInterface", "OnClickButton"));
        // 5,000 matches the Coin Pouch value read from the list above.
        Assert.Equal(5000, SaveGame._this.dataSaveDetail.currentCoin);
    }

    [Fact]
    public void A_paid_collector_pack_grants_the_doublers_and_shows_purchased()
    {
        Play.ToMenu();
        Game.Tap("HudController", "LoadShop");
        Game.Frames(30);
        // Index 11 is taken as the collector pack, next to remove-ads at 12.
        ItemShopInterface collector = HudStore.Instance._listItem[11];
        TapPaid(collector.OnClickButton);
        var d = SaveGame._this.dataSaveDetail;
        Assert.True(d._isCollector && d.isDoubleCoin && d._isDoubleStar);
        Assert.Equal("Purchased", collector._strPurchase.text);
        Assert.False(collector._strPrice.gameObject.activeSelf);
        Assert.False(d.isPremium);
    }

    [Fact]
    public void The_retention_offer_shows_in_promos_and_is_granted_only_when_paid()
    {
        Game.Options o = Play.ToMenu();
        // Completing the tutorial and starting the retention flow, then saving and restarting with
        // the same options, lets the shop open with the offer already running.
        SaveGame._this.dataSaveDetail.StateTutorial = SaveGame.StateTutorial.Complete;
        SaveGame._this.dataSaveDetail._retentionFlow.SetRetensionFlow();
        SaveGame._this.DataSave();
        Play.ToMenu(o);
        var d = SaveGame._this.dataSaveDetail;

        Game.Tap("HudController", "LoadShop"); // an offer running opens the Promos tab
        Game.Frames(30);
        // Exactly one promo is listed, and it must be the best-seller kind.
        ItemPromos offer = Assert.Single(HudPromos.Instance._listPromo);
        Assert.IsType<PromosBestSeller>(offer);
        Assert.Equal(new[] { "Best Seller Pack", "$0.99", "($3.00)" }, new[] { offer._namePack.text, offer._txtPrice.text, offer._txtWorth.text });
        Assert.NotEqual("00:00:00", $"{offer._h.text}:{offer._m.text}:{offer._s.text}"); // the offer's countdown runs

        offer.OnButtonBuy(); // the listed offer (Game.Tap would find the shop's item template first)
        Game.Frames(30);
        var dialog = (DialogOffer)HudController.Instance._dialog.GetDialog();
        Assert.Equal(PromotionConfig.Promotion.Best_Seller, dialog._typePromo);
        string before = Progress();
        Game.Tap("Dialog", "OnButtonYes");
        Game.Frames(60);
        // The unpaid confirm changes nothing, yet still closes the dialog.
        Assert.Equal(before, Progress());
        Assert.False(HudController.Instance._dialog.gameObject.activeSelf);

        offer.OnButtonBuy();
        Game.Frames(30);
        TapPaid(() => Game.Tap("Dialog", "OnButtonYes"));
        // Coins and stars are held as floats, so the expected values are float literals.
        Assert.Equal(new[] { 100000f, 300f }, new[] { d.currentCoin, d._star });
        Assert.Equal(10, d._numTimeShift);
        Assert.True(d.isPayingUser);
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.bough, d.listCharacterShop[12].state); // the bonus dancer
    }

    // The card's buy button, then the shard dialog's, for all missing shards.
    static void BuySaleDancer()
    {
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        Game.Tap("DialogShardCharacter", "OnClickButtonBuy");
        // 200 frames give the shard purchase time to finish before the caller asserts.
        Game.Frames(200);
    }

    [Fact]
    public void The_weekly_sale_banner_opens_Dancers_on_its_dancer_sold_at_the_sale_price_and_goes_once_bought()
    {
        // 3,499 coins is one short of the 3,500 sale price, so the first attempt must fail.
        Play.ReturningPlayer(d => d.currentCoin = 3499);
        var data = SaveGame._this.dataSaveDetail;
        Game.Tap("DailyRewardView", "OnButtonExit");
        Game.Frames(60);
        HudWeeklySaveOff banner = HudController.Instance._hudWeeklySaveOff;
        // The banner's dancer index drives the name check, the shop position and the later
        // owned-state check.
        int dancer = banner._charSaveOff;
        Assert.Equal(GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[dancer].name, banner._charName.text);

        Game.Tap("HudWeeklySaveOff", "OnButtonClick");
        Game.Frames(60);
        CharacterShopInterface card = HudDancer.Instance._item;
        Assert.Equal(dancer, HudDancer.Instance.GetIndexCharByShop());
        Assert.Equal(("5,000", "3,500"), (card._strPrice.text, card._strPriceSave.text)); // 10 shards of 500, 30% off
        BuySaleDancer();
        // The short purchase opens the buy-more-coins dialog and charges nothing.
        Assert.Equal((Dialog.TypeDialog.Buy_More_Coin, 3499f), (HudController.Instance._dialog._type, data.currentCoin));
        Game.Tap("Dialog", "OnButtonNo");
        Game.Frames(30);

        // This is exactly the sale price, so a successful buy leaves zero coins.
        data.currentCoin = 3500;
        BuySaleDancer();
        Assert.Equal((0f, SaveGame.CharacterShop.enumCharacterShopState.chossing), (data.currentCoin, data.listCharacterShop[dancer].state));
        Assert.True(data._weeklyEvent._bough);
        // Once the dancer is bought, the sale is marked done and the banner reference is cleared.
        Assert.Null(HudController.Instance._hudWeeklySaveOff);
    }

    [Fact]
    public void An_offer_started_after_a_run_counts_down_at_once()
    {
        Play.ReturningPlayer(d => d._countPlay = 3);
        Game.Tap("DayReward", "OnButtonClame", "0"); // today's reward claimed, so none is offered after the run
        Game.Frames(60);
        Game.Tap("HudOpenReward", "OnButtonContinue");
        Game.Frames(150);
        RunTests.StartRun();
        RunTests.JumpToDeath();
        // FramesUntil waits for the promotion dialog raised after the death, rather than a fixed
        // frame count.
        Assert.True(RunTests.FramesUntil(() => HudController.Instance._dialog != null && HudController.Instance._dialog._type == Dialog.TypeDialog.Promotion));
        Game.Frames(60);
        var offer = (DialogOffer)HudController.Instance._dialog.GetDialog();
        // A clock other than 00:00:00 shows the offer's timer is already running in the dialog's
        // first frames.
        Assert.NotEqual("00:00:00", $"{offer._strH.text}:{offer._strM.text}:{offer._strS.text}");
    }
}
