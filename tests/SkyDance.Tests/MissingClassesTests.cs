/*
 * Tests three areas: promotion rewards read from the design and persisted, reuse of pooled road
 * objects, and in-app purchases whose outcome follows the billing answer. StartPromotionConfig
 * rebuilds the PromotionConfig singleton and reloads its data, so calling it twice imitates two
 * game starts. Buy sets up IAPPurchasing with a single consumable product and returns whatever its
 * success and failure callbacks reported.
 */
using Pine.Unity;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class MissingClassesTests
{
    static PromotionConfig StartPromotionConfig()
    {
        PromotionConfig.Instance = null;
        new GameObject().AddComponent<PromotionConfig>();
        PromotionConfig.Instance.DataLoad();
        return PromotionConfig.Instance;
    }

    [Fact]
    public void Promotion_rewards_come_from_the_design_and_survive_a_restart()
    {
        string folder = DesignDataTests.LoadDesign();
        StartPromotionConfig();   // first start: the design's Promotion sheet, saved as promotion.json
        // Engine.Init comes between the two starts, so the second DataLoad runs against the engine
        // folder the design was loaded into.
        Engine.Init(folder);
        StartPromotionConfig();   // second start: read back from promotion.json

        // Best_Price with index 2 gives a main reward of 50 Star, and index 1 gives a bonus of 2
        // Head_start; both must match before and after the restart.
        Assert.Equal(50, RewardDesign.GetMainValueRewardPromo(PromotionConfig.Promotion.Best_Price, 2, out RewardDesign.RewardPromo main));
        Assert.Equal(RewardDesign.RewardPromo.Star, main);
        Assert.Equal(2, RewardDesign.GetBonusValueRewardPromo(PromotionConfig.Promotion.Best_Price, 1, out RewardDesign.RewardPromo bonus));
        Assert.Equal(RewardDesign.RewardPromo.Head_start, bonus);
    }

    [Fact]
    public void Returned_road_object_is_handed_out_again_active()
    {
        Engine.Init(Play.NewFolder());
        RoadPoolManager pool = new GameObject("pool").AddComponent<RoadPoolManager>();
        GameObject prefab = new GameObject("prefab");
        // Objects are pooled per key ("road_1"), and the prefab is only copied when that key's
        // pool has nothing to hand out.
        GameObject road = pool.getPoolObject("road_1", prefab);
        // Returning an object deactivates it rather than destroying it, so the next request for
        // the same key can reuse it.
        pool.returnObjectToPool(road);
        Assert.False(road.activeSelf);

        GameObject again = pool.getPoolObject("road_1", prefab);
        Assert.Same(road, again);
        Assert.True(again.activeSelf);
        Assert.NotSame(road, pool.getPoolObject("road_1", prefab)); // pool empty: a new copy
    }

    static (bool ok, string failed) Buy(string storeId)
    {
        IAPPurchasing iap = IAPPurchasing._this;
        iap.Init();
        // The IDs map ties the store id to the Google Play store name before the product is
        // registered.
        iap.AddProduct(storeId, ProductType.Consumable, new IDs { { storeId, GooglePlay.Name } });
        iap.InitializeProductPurchasing();
        bool ok = false;
        string failed = null;
        // The lambdas only write to the captured locals; Buy returns straight after, so the tuple
        // holds only callbacks made before BuyProductID returns.
        iap.BuyProductID(storeId, id => ok = true, (id, reason) => failed = reason);
        return (ok, failed);
    }

    [Fact]
    public void Purchase_is_refused_when_billing_answers_unpaid()
    {
        Engine.Init(Play.NewFolder());
        // Paid is left false, so billing answers unpaid: the failure callback gives a reason and
        // the user is not counted as paying.
        var (ok, failed) = Buy("sdn_p_2");
        Assert.False(ok);
        Assert.NotNull(failed);
        Assert.False(IAPPurchasing._this.IsPayingUser());
    }

    [Fact]
    public void Purchase_succeeds_when_billing_answers_paid()
    {
        Engine.Init(Play.NewFolder());
        // Paid is static; the finally below sets it back to false so later tests, which run one at
        // a time, see unpaid billing.
        PurchasingStandIn.Paid = true;
        try
        {
            var (ok, failed) = Buy("sdn_p_2");
            Assert.True(ok);
            Assert.Null(failed);
            Assert.True(IAPPurchasing._this.IsPayingUser());
        }
        finally { PurchasingStandIn.Paid = false; }
    }
}
