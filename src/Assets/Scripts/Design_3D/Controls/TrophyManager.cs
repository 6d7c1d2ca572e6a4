/*
 * Decides which pickups to spawn on road segments, tracks them in ListTrophy, hides them by
 * segment and applies the reward when one is collected. Chests follow one of two rules. LOGIC_OLD
 * ties them to the character's recorded road or to a percent roll plus HUD state. LOGIC_NEW uses a
 * timer: UpdateChestTimer, driven each frame by another owner, raises shouldSpawnChest, and
 * AddTrophy consumes it. Wait times and the daily chest cap are rolled from RemoteSettings ranges,
 * with separate keys for paying users.
 */
using System;
using System.Collections.Generic;
using Pine;
using Pine.Util;
using UnityEngine;

public class TrophyManager : MonoBehaviour
{
    /// <summary>
    /// RemoteSettings keys for the min and max of each chest timer; the _PU variants apply to
    /// paying users.
    /// </summary>
    private static string INIT_TIME_CHEST = "min_init_time_chest";

    private static string RESPAWN_TIME_CHEST = "min_respawn_time_chest";

    private static string INIT_TIME_CHEST_MAX = "max_init_time_chest";

    private static string RESPAWN_TIME_CHEST_MAX = "max_respawn_time_chest";


    private static string INIT_TIME_CHEST_PU = "min_init_time_chest_PU";

    private static string RESPAWN_TIME_CHEST_PU = "min_respawn_time_chest_PU";

    private static string INIT_TIME_CHEST_PU_MAX = "max_init_time_chest_PU";

    private static string RESPAWN_TIME_CHEST_PU_MAX = "max_respawn_time_chest_PU";


    /// <summary>
    /// RemoteSettings keys for the range of the daily chest cap.
    /// </summary>
    private static string MAX_ROAD_CHEST = "max_road_chest_per_day";

    private static string MIN_ROAD_CHEST = "min_road_chest_per_day";


    private static string MAX_ROAD_CHEST_PU = "max_road_chest_per_day_pu";

    private static string MIN_ROAD_CHEST_PU = "min_road_chest_per_day_pu";


    public static TrophyManager _this;

    /// <summary>
    /// Spawn chances are tested against a roll from 1 to 99 in AddTrophy: a value of 50 passes for
    /// 50 of the 99 outcomes, 100 always passes and 0 never does.
    /// </summary>
    [Range(0f, 100f)]
    public int _percentStar = 50;

    [Range(0f, 100f)]
    public int _percentCoin = 50;

    [Range(0f, 100f)]
    public int _percentChest = 50;

    [Range(0f, 100f)]
    public int _percentShard = 50;

    [Header("Star Item")]
    public Trophy _starItem;

    [Header("Coin Magnet Item")]
    public Trophy _coinMagnetItem;

    [Header("Chest Item")]
    public Trophy _chestItem;

    [Header("Chest Item")]
    public Trophy _shardItem;

    /// <summary>
    /// Every spawned pickup, active or hidden; entries leave the list only through Init or
    /// ReSpawn(false).
    /// </summary>
    public List<Trophy> ListTrophy;

    private float rand_offset = 20f;

    /// <summary>
    /// Selects which chest spawning rule AddTrophy applies.
    /// </summary>
    public ShowChestLogic showChestType;

    /// <summary>
    /// Seconds of play before the first chest of the day may spawn; respawnTimeChest is the wait
    /// for later chests. InitChestController re-rolls both.
    /// </summary>
    [Header("Time show ads (secs)")] 
    public float initTimeChest;
    public float respawnTimeChest;

    /// <summary>
    /// Counts only while the HUD's last screen is gameplay, and resets when a chest spawns under
    /// LOGIC_NEW.
    /// </summary>
    public float chestTimer;

    /// <summary>
    /// Raised by UpdateChestTimer and consumed by AddTrophy.
    /// </summary>
    public bool shouldSpawnChest;

    /// <summary>
    /// Set when a chest is collected; it blocks further chest flags until RestChestTimer clears it.
    /// </summary>
    private bool isEatChest;
    private void Awake()
    {
        TrophyManager._this = this;
    }

    /// <summary>
    /// Rolls the chest timers, then destroys every tracked pickup, walking the list backward.
    /// </summary>
    public void Init()
    {
        InitChestController();
        if (this.ListTrophy == null)
        {
            this.ListTrophy = new List<Trophy>();
        }
        else
        {
            for (int i = this.ListTrophy.Count - 1; i >= 0; i--)
            {
                UnityEngine.Object.Destroy(this.ListTrophy[i].gameObject);
            }
            this.ListTrophy.Clear();
        }
    }

    /// <summary>
    /// With starGame false, pickups are hidden first because Destroy takes effect only at the end
    /// of the frame, then destroyed and removed; with true, the list is kept as it is.
    /// </summary>
    public void ReSpawn(bool starGame)
    {
        if (!starGame)
        {
            for (int i = 0; i < this.ListTrophy.Count; i++)
            {
                this.ListTrophy[i].gameObject.SetActive(false);
            }
            for (int j = this.ListTrophy.Count - 1; j >= 0; j--)
            {
                UnityEngine.Object.Destroy(this.ListTrophy[j].gameObject);
                this.ListTrophy.RemoveAt(j);
            }
            this.ListTrophy.Clear();
        }
    }

    /// <summary>
    /// Returns true if an active chest belongs to the named road.
    /// </summary>
    public bool HasChestRoadDie(string roadName)
    {
        for (int i = 0; i < ListTrophy.Count; i++)
        {
            if (ListTrophy[i].gameObject.activeSelf && ListTrophy[i]._items._typeItem == ItemConfig.TypeItem._Chest
                && ListTrophy[i]._items._inRoad.Equals(roadName))
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Returns true, and tracks the pickup, only when one was created; the character index passed
    /// to it is always 1.
    /// </summary>
    public bool AddTrophy(ItemConfig item, Vector3 position, int segmentIndex)
    {
        int num = UnityEngine.Random.Range(1, 100);
        Trophy trophy = null;
        switch (item._typeItem)
        {
            case ItemConfig.TypeItem._Star_:
                // During the tutorial a star always spawns; after it, spawning a star switches off
                // the star rule and restarts its timer.
                if (num <= this._percentStar || SaveGame._this.dataSaveDetail.StateTutorial != SaveGame.StateTutorial.Complete)
                {
                    trophy = (UnityEngine.Object.Instantiate(_starItem, base.transform));
                    if (SaveGame._this.dataSaveDetail.StateTutorial == SaveGame.StateTutorial.Complete)
                    {
                        SaveGame._this.dataSaveDetail._starRule._active = false;
                        SaveGame._this.dataSaveDetail._starRule.SetTime();
                        GameManagerConrol.Instance.StartUpdateTimeStarRule();
                    }
                    int level = SaveGame._this.dataSaveDetail._listPowerUp[1]._level;
                    // Pickup radius scales with the level of power-up 1: with a magnet value of 2,
                    // stars get radius 2 and chests get 3.6.
                    item._radius = 1f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[level].value;
                }
                break;
            case ItemConfig.TypeItem._CoinMagnet:
                if (num <= this._percentCoin)
                {
                    trophy = (UnityEngine.Object.Instantiate(_coinMagnetItem, base.transform));
                }
                break;
            case ItemConfig.TypeItem._Chest:
                // No chest spawns while the character's chest reward flag is set.
                if (!MainCharacter._this._isChestReward)
                {
                    if (this.showChestType == ShowChestLogic.LOGIC_OLD)
                    {
                        // The road recorded on the character gets its chest without a roll; other
                        // roads need the roll and a HUD chest state of 1, and spawning moves that
                        // state to 2.
                        if (MainCharacter._this._roadChestDie.Equals(item._inRoad))
                        {
                            trophy = UnityEngine.Object.Instantiate(_chestItem, base.transform);
                            HudController.Instance._isActiveChest = 2;
                            HudController.Instance._isSpawnChest = false;
                            int level2 = SaveGame._this.dataSaveDetail._listPowerUp[1]._level;
                            item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[level2].value;
                        }
                        else if (num <= this._percentChest)
                        {
                            if (HudController.Instance._isActiveChest == 1)
                            {
                                trophy = (UnityEngine.Object.Instantiate(_chestItem, base.transform));
                                HudController.Instance._isActiveChest = 2;
                                HudController.Instance._isSpawnChest = false;
                                int level3 = SaveGame._this.dataSaveDetail._listPowerUp[1]._level;
                                item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[level3].value;
                            }
                        }
                    }
                    else
                    {
                        // Under LOGIC_NEW the timer flag alone decides. Spawning clears the flag,
                        // restarts the timer and marks the first chest of the day, so later spawns
                        // wait for respawnTimeChest.
                        if (showChestType == ShowChestLogic.LOGIC_NEW)
                        {
                            if (shouldSpawnChest)
                            {
                                trophy = UnityEngine.Object.Instantiate(_chestItem, base.transform);
                                HudController.Instance._isActiveChest = 2;
                                HudController.Instance._isSpawnChest = false;
                                int level3 = SaveGame._this.dataSaveDetail._listPowerUp[1]._level;
                                item._radius = 1.8f * GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail[level3].value;
                                shouldSpawnChest = false;
                                chestTimer = 0;
                                if (!SaveGame._this.dataSaveDetail.spawnedFistChestInDay)
                                {
                                    SaveGame._this.dataSaveDetail.spawnedFistChestInDay = true;
                                }
                                
                            }
                        }
                    }
                    
                }
                break;
            case ItemConfig.TypeItem._Shard:
                // Shards need the roll and at least one entry in the saved shard spawn list.
                if (num <= this._percentShard && SaveGame._this.dataSaveDetail._listShardSpawn != null && SaveGame._this.dataSaveDetail._listShardSpawn.Count > 0)
                {
                    trophy = (UnityEngine.Object.Instantiate(_shardItem, base.transform));
                }
                break;
        }
        if (trophy != null)
        {
            trophy.Init(item, 1, position, segmentIndex);
            this.ListTrophy.Add(trophy);
            return true;
        }
        return false;
    }

    /// <summary>
    /// Only hides that segment's pickups; they stay in ListTrophy and are not destroyed.
    /// </summary>
    public void Destroy(int segmentIndex)
    {
        for (int i = 0; i < this.ListTrophy.Count; i++)
        {
            if (this.ListTrophy[i].gameObject.activeSelf && this.ListTrophy[i].SegmentIndex == segmentIndex)
            {
                this.ListTrophy[i].gameObject.SetActive(false);
            }
        }
    }

    public void OnTakeTrophy(ItemConfig item, int characterIndex)
    {
        int multiPlier = 1;
        // With a chosen pet, the highest-numbered of its three skills whose flag is 1 supplies the
        // booster value, so later skills override earlier ones.
        int indexPet = SaveGame._this.GetIndexPetChoosing();
        int num = 0;
        if (indexPet != -1 && SaveGame._this.dataSaveDetail._listPet[indexPet]._state == SaveGame.Pets.enumPetState.chossing)
        {
            GameDesign.FileSkyDance_Pets.SheetPets.PropertyDetail propertyDetail = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[indexPet];
            if (propertyDetail.skill_1 == 1)
            {
                num = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[propertyDetail.skill_1_lvl].value;
            }
            if (propertyDetail.skill_2 == 1)
            {
                num = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[propertyDetail.skill_2_lvl].value;
            }
            if (propertyDetail.skill_3 == 1)
            {
                num = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[propertyDetail.skill_3_lvl].value;
            }
        }
        if (item._typeItem == ItemConfig.TypeItem._Star_)
        {
            // The roll runs from 0 to 100 inclusive: a booster value of 30 doubles the reward on
            // 31 of the 101 outcomes.
            int num2 = UnityEngine.Random.Range(0, 101);
            if (num2 <= num)
            {
                multiPlier = 2;
            }
        }
        else if (item._typeItem == ItemConfig.TypeItem._Chest)
        {
            // Collecting a chest counts toward the daily cap, blocks timer respawns and hides
            // every tracked chest.
            SaveGame._this.dataSaveDetail.currentRoadChestCollected++;
            isEatChest = true;
            foreach (var trophy in ListTrophy)
            {
                if (trophy._items._typeItem == ItemConfig.TypeItem._Chest)
                {
                    trophy.gameObject.SetActive(false);
                }
            }
        }
        else if (item._typeItem == ItemConfig.TypeItem._Shard)
        {
            Debug.Log("<==Shard trophy==> On take shard");
        }
        // Every collected type is passed to the character with its multiplier, which is 2 only for
        // a boosted star.
        MainCharacter._this.OnTakeTrophy(item._typeItem, multiPlier);
        CoinHitCharacter.Instace.AddHitCoin();
    }

    public void InitChestController()
    {
        // A cap of -1 in the save means it has not been rolled yet, so the cap and the daily
        // counters are rolled here.
        if (SaveGame._this.dataSaveDetail.maxRoadChestPerDay == -1)
        {
            this.RandMaxChestPerDay(ref SaveGame._this.dataSaveDetail.maxRoadChestPerDay);
        }
        if (Pine.Unity.IAPPurchasing._this.IsPayingUser())
        {
            // The float range includes both ends, and missing keys fall back to 10 s and 50 s.
            // With no remote values, the first chest comes after 10 s of play and later chests
            // after 50 s.
            this.initTimeChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetFloat(
                INIT_TIME_CHEST_PU, 10f),
                UnityEngine.RemoteSettings.GetFloat(INIT_TIME_CHEST_PU_MAX, 10f));

            this.respawnTimeChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetFloat(
                RESPAWN_TIME_CHEST_PU, 50f),
                UnityEngine.RemoteSettings.GetFloat(RESPAWN_TIME_CHEST_PU_MAX, 50f));
        }
        else
        {
            this.initTimeChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetFloat(
                INIT_TIME_CHEST, 10f),
                UnityEngine.RemoteSettings.GetFloat(INIT_TIME_CHEST_MAX, 10f));

            this.respawnTimeChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetFloat(
                RESPAWN_TIME_CHEST, 50f),
                UnityEngine.RemoteSettings.GetFloat(RESPAWN_TIME_CHEST_MAX, 50f));
        }
    }

    /// <summary>
    /// Resets the chest timer state and re-rolls both wait times.
    /// </summary>
    public void RestChestTimer()
    {
        chestTimer = 0;
        isEatChest = false;
        shouldSpawnChest = false;
        InitChestController();
    }

    /// <summary>
    /// Example with initTimeChest 10 and respawnTimeChest 50: the flag rises after 10 s of play. A
    /// LOGIC_NEW spawn resets the timer, and the next flag rises after another 50 s unless a chest
    /// was collected since the last RestChestTimer.
    /// </summary>
    public void UpdateChestTimer(float deltatime)
    {
        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._PLAYGAME)
        {
            chestTimer += deltatime;
        }

        // Once the day's cap is reached, no new flag is raised, though the timer keeps counting.
        if (SaveGame._this.dataSaveDetail.currentRoadChestCollected >= SaveGame._this.dataSaveDetail.maxRoadChestPerDay)
        {
            return;
        }

        if (!SaveGame._this.dataSaveDetail.spawnedFistChestInDay && chestTimer >= initTimeChest && !shouldSpawnChest)
        {
            shouldSpawnChest = true;
        }

        if (SaveGame._this.dataSaveDetail.spawnedFistChestInDay && chestTimer >= respawnTimeChest && !isEatChest && !shouldSpawnChest)
        {
            shouldSpawnChest = true;
        }
    }

    /// <summary>
    /// Clears the day's collected count and first-chest mark, then rolls the cap into maxChest.
    /// </summary>
    public void RandMaxChestPerDay(ref int maxChest)
    {
        SaveGame._this.dataSaveDetail.currentRoadChestCollected = 0;
        SaveGame._this.dataSaveDetail.spawnedFistChestInDay = false;

        if (Pine.Unity.IAPPurchasing._this.IsPayingUser())
        {
            // The integer range excludes the max: min 3 and max 6 give 3, 4 or 5, and equal
            // bounds, as with the defaults, give that single value.
            maxChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetInt(MIN_ROAD_CHEST_PU, 5), UnityEngine.RemoteSettings.GetInt(MAX_ROAD_CHEST_PU, 5));
        }
        else
        {
            maxChest = UnityEngine.Random.Range(UnityEngine.RemoteSettings.GetInt(MIN_ROAD_CHEST, 10), UnityEngine.RemoteSettings.GetInt(MAX_ROAD_CHEST, 10));
        }
    }


    /// <summary>
    /// LOGIC_OLD ties chests to roads, a roll and HUD state; LOGIC_NEW spawns them from the timer
    /// flag.
    /// </summary>
    public enum ShowChestLogic
    {
        LOGIC_OLD,
        LOGIC_NEW
    }
}
