// Rewards read from the design data: the row a chest, daily reward or event box gives (drawn by the rows' percent
// column), the rewards of a promotion pack (PromotionConfig's details: the Promotion sheet, overridable remotely),
// a store pack by its store id, and the Mars area whose reach unlocks a world.
using System;

public static class RewardDesign
{
    // The design's item ids (Promotion/Item_list rows; chest reward_id 0..5 follow the same order).
    public enum RewardPromo { Coin, Star, Slo_mo, Coin_magnet, Head_start, Score_doubler, Coin_tripler, Star_doubler }

    public enum PowerItems { Head_Start, Double_Score, Slo_Mo, Coin_Magnet, Star_Magnet }

    // A row drawn at random, each row weighted by its percent; -1 if no row has any.
    static int RandomRow(int count, Func<int, float> percent)
    {
        float total = 0f;
        for (int i = 0; i < count; i++) total += percent(i);
        if (total <= 0f) return -1;
        float draw = UnityEngine.Random.Range(0f, total);
        for (int i = 0; i < count; i++)
        {
            if (draw < percent(i)) return i;
            draw -= percent(i);
        }
        return count - 1;
    }

    public static int GetIndexChest_1()
    {
        var sheet = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_0;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexChest_2()
    {
        var sheet = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_1;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexChest_3()
    {
        var sheet = GameDesign.Instance._FileSkyDance_ChestInGame._Sheetchest_2;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexRewardDaily()
    {
        var sheet = GameDesign.Instance._FileSkyDance_DailyReward._SheetReward;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexLargeReward()
    {
        var sheet = GameDesign.Instance._FileSkyDance_DailyReward._SheetLarge_Reward;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexRewardSpecial_1()
    {
        var sheet = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward1;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexRewardSpecial_2()
    {
        var sheet = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward2;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    public static int GetIndexRewardSpecial_3()
    {
        var sheet = GameDesign.Instance._FileSkyDance_WeeklyTreasureHunt._SheetReward3;
        return RandomRow(sheet.totalData, i => sheet._propertyDetail[i].percent);
    }

    // The welcome bonus dancer: a BonusBox/Bonus_Character row whose dancer skin the player doesn't own yet; -1 if none is left.
    public static int GetIndexCharaterBonusBox()
    {
        var sheet = GameDesign.Instance._FileSkyDance_BonusBox._SheetBonus_Character;
        var characters = SaveGame._this.dataSaveDetail.listCharacterShop;
        return RandomRow(sheet.totalData, i =>
        {
            var row = sheet._propertyDetail[i];
            return characters[row.character_index].ListSkin[row.skin_index].state == SaveGame.SkinCharacter.enumSkinState.Lock ? row.percent : 0f;
        });
    }

    // Main item 1..3 of a promotion pack: its value, and its item in typeReward.
    public static int GetMainValueRewardPromo(PromotionConfig.Promotion type, int index, out RewardPromo typeReward)
    {
        PromotionConfig.PromotionDetail detail = PromotionConfig.Instance._promotionDetail[(int)type];
        int[] items = { detail._main_item_1, detail._main_item_2, detail._main_item_3 };
        int[] values = { detail._main_value_1, detail._main_value_2, detail._main_value_3 };
        typeReward = (RewardPromo)items[index - 1];
        return values[index - 1];
    }

    // Bonus 1..5 of a promotion pack (the daily flow's bonus index): its value, and its item in typeReward
    // (not a valid item when the pack has no such bonus; the Best Seller's bonus 1 value is a dancer index).
    public static int GetBonusValueRewardPromo(PromotionConfig.Promotion type, int index, out RewardPromo typeReward)
    {
        PromotionConfig.PromotionDetail detail = PromotionConfig.Instance._promotionDetail[(int)type];
        int[] items = { detail._bonus_1, detail._bonus_2, detail._bonus_3, detail._bonus_4, detail._bonus_5 };
        int[] values = { detail._bonus_value_1, detail._bonus_value_2, detail._bonus_value_3, detail._bonus_value_4, detail._bonus_value_5 };
        typeReward = (RewardPromo)items[index - 1];
        return values[index - 1];
    }

    public static bool IsValidRewardPromo(int item)
    {
        return item >= (int)RewardPromo.Coin && item <= (int)RewardPromo.Star_doubler;
    }

    // The Shop/IAP row of a store pack; null if no row has that store id.
    public static GameDesign.FileSkyDance_Shop.SheetIAP.PropertyDetail GetIAPDesgin(string storeId)
    {
        var sheet = GameDesign.Instance._FileSkyDance_Shop._SheetIAP;
        for (int i = 0; i < sheet.totalData; i++)
        {
            if (sheet._propertyDetail[i].Store_ID == storeId) return sheet._propertyDetail[i];
        }
        return null;
    }

    // The segment index to reach in Mars Sky land to unlock a world: the Mars area (by area or name) the World sheet
    // names in Area_to_unlock; int.MaxValue if it names none (the world is then only bought with stars).
    public static int GetAreaUnlockWorld(TextureManager.WorldMap world)
    {
        string area = GameDesign.Instance._FileSkyDance_World._SheetWorld._propertyDetail[(int)world].Area_to_unlock;
        var sheet = GameDesign.Instance._FileSkyDance_Overall._SheetMars_Area;
        for (int i = 0; i < sheet.totalData; i++)
        {
            var row = sheet._propertyDetail[i];
            if (row.Area == area || row.Name == area) return row.Segment_ID;
        }
        return int.MaxValue;
    }
}
