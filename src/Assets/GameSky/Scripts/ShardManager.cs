/*
 * Keeps two saved lists of shard rewards for characters the player has not unlocked: a road list
 * of at most MAX_SHARD_COUNT entries, each with a different rarity, and a chest list of at most
 * MAX_SHARD_CHEST legendary entries. Each refresh method first drops entries whose character is
 * full of shards or no longer locked. It then refills the list with random picks from the design
 * shard sheet and saves. randomShardLoot and randomShardChest turn those saved lists into
 * per-character shard counts. Start must run before the road methods, since they read
 * _listShardSpawn without a null check.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;

public class ShardManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the most recently awakened ShardManager.
    /// </summary>
    public static ShardManager instance;
    public SpriteAtlas _avtAtlas;

    /// <summary>
    /// Cap applied by SpawnNewRoadInGameShard; being static and writable, a change affects every
    /// instance.
    /// </summary>
    public static int MAX_SHARD_COUNT = 3;
    /// <summary>
    /// Cap for the chest list, used by RandShardChest.
    /// </summary>
    public static int MAX_SHARD_CHEST = 1;

    private void Awake()
    {
        instance = this;
    }
    
    private void Start()
    {
        // Saved data may lack these lists; creating them empty here lets the refresh and loot code
        // call Count and Add without null checks.
        if(SaveGame._this.dataSaveDetail._listShardSpawn == null)
        {
            SaveGame._this.dataSaveDetail._listShardSpawn = new List<SaveGame.ShardSpawn>();
        }

        if (SaveGame._this.dataSaveDetail._listShardChest == null)
        {
            SaveGame._this.dataSaveDetail._listShardChest = new List<SaveGame.ShardSpawn>();
        }
    }

    public void RefreshShardSpawnData()
    {
        // Entries are collected first and removed afterwards because removing from a List during a
        // foreach over it throws InvalidOperationException.
        List<SaveGame.ShardSpawn> listShardRemove = new List<SaveGame.ShardSpawn>();
        if (SaveGame._this.dataSaveDetail._listShardSpawn != null)
        {
            foreach (SaveGame.ShardSpawn shardSpawn in SaveGame._this.dataSaveDetail._listShardSpawn)
            {
                // An entry is removed once its character has reached the sheet's shard target or
                // is in any shop state other than Lock.
                if (IsFullShard(shardSpawn._charIndex))
                {
                    listShardRemove.Add(shardSpawn);
                }
                else if (IsOwnedChar(shardSpawn._charIndex))
                {
                    listShardRemove.Add(shardSpawn);
                }
            }
        }
        foreach(SaveGame.ShardSpawn shardremove in listShardRemove)
        {
            SaveGame._this.dataSaveDetail._listShardSpawn.Remove(shardremove);
        }
        listShardRemove.Clear();
            
        // The refill runs after pruning, so freed slots and freed rarities can be taken by new
        // candidates.
        SpawnNewRoadInGameShard();
        SaveGame._this.DataSave();
    }

    void SpawnNewRoadInGameShard()
    {
        // Candidates are road-type characters that are still locked, not yet full of shards and
        // not epic; each one gets the weight of its rarity.
        List<SaveGame.ShardSpawn> listShard = new List<SaveGame.ShardSpawn>();
        foreach (GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail row in GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail)
        {
            if (IsValidRoadChar(row.id)
                && !IsFullShard(row.id)
                && !IsOwnedChar(row.id)
                && toRarity(row.rarity) != SaveGame.ShardSpawn.enumRarity.epic)
            {
                SaveGame.ShardSpawn shardSpawn = new SaveGame.ShardSpawn();
                shardSpawn._charIndex = row.id;
                shardSpawn._percent = getPercent(toRarity(row.rarity));
                shardSpawn._rarity = toRarity(row.rarity);
                listShard.Add(shardSpawn);
            }
        }
        if (listShard != null && listShard.Count > 0)
        {
            // Picks are random with replacement, so twice-the-candidates attempts may still leave
            // the list below the cap; for example, 2 candidates give 4 tries. A pick is rejected
            // if it is already present or its rarity is already taken, which also keeps one
            // character from appearing twice.
            for (int i = 0; i < listShard.Count * 2; i++)
            {
                int rand = Random.Range(0, listShard.Count);

                SaveGame.ShardSpawn shardSpawn = listShard[rand];
                if(SaveGame._this.dataSaveDetail._listShardSpawn.Count < MAX_SHARD_COUNT
                    && !SaveGame._this.dataSaveDetail._listShardSpawn.Contains(shardSpawn)
                    && !IsHaveThisRarity(shardSpawn._rarity, SaveGame._this.dataSaveDetail._listShardSpawn))
                {
                    SaveGame._this.dataSaveDetail._listShardSpawn.Add(shardSpawn);
                }
                else if (SaveGame._this.dataSaveDetail._listShardSpawn.Count >= MAX_SHARD_COUNT)
                {
                    break;
                }
            }
        }
    }

    bool IsFullShard(int _index)
    {
        SaveGame.DataSaveDetailNew _dataSaveDetailLocal = SaveGame._this.dataSaveDetail;
        // The character index is used directly as a position in both the shard sheet and
        // listCharacterShop, so both must be ordered by that index.
        var _charShardSheet = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_index];
        if (_dataSaveDetailLocal.listCharacterShop[_index].currentShard >= _charShardSheet.shard)
        {
            return true;
        }
        return false;
    }

    bool IsOwnedChar(int _index)
    {
        // Any state other than Lock counts as owned.
        if (SaveGame._this.dataSaveDetail.listCharacterShop[_index].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
        {
            return false;
        }
        return true;
    }

    

    bool IsValidRoadChar(int _index)
    {
        var character = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_index];
        // Only character sheet types 5 and 6 can appear on the road list.
        if (character.type == 5 || character.type == 6)
        {
            return true;
        }
        return false;
    }

    bool IsHaveThisRarity(SaveGame.ShardSpawn.enumRarity _rarity, List<SaveGame.ShardSpawn> listShard)
    {
        foreach (SaveGame.ShardSpawn shardSpawn in listShard)
        {
            if (shardSpawn._rarity == _rarity)
            {
                return true;
            }
        }
        return false;
    }

    SaveGame.ShardSpawn.enumRarity toRarity(string name)
    {
        SaveGame.ShardSpawn.enumRarity rarity = SaveGame.ShardSpawn.enumRarity.none;
        // The substring checks run in this order and the first match wins, so a name containing
        // several rarity words maps to the earliest one; no match gives none.
        if (name.Contains("common"))
        {
            rarity = SaveGame.ShardSpawn.enumRarity.common;
        }
        else if (name.Contains("rare"))
        {
            rarity = SaveGame.ShardSpawn.enumRarity.rare;
        }
        else if (name.Contains("legendary"))
        {
            rarity = SaveGame.ShardSpawn.enumRarity.legendary;
        }
        else if (name.Contains("epic"))
        {
            rarity = SaveGame.ShardSpawn.enumRarity.epic;
        }
        return rarity;
    }

    float getPercent(SaveGame.ShardSpawn.enumRarity rarity)
    {
        float num = 0;
        switch (rarity)
        {
            // The weights sum to 100 for one common, one rare and one legendary entry (50+30+20);
            // epic gets 0, and none shares legendary's 20.
            case SaveGame.ShardSpawn.enumRarity.none:
            case SaveGame.ShardSpawn.enumRarity.legendary:
                num = 20; // 20
                break;

            case SaveGame.ShardSpawn.enumRarity.epic:
                break;

            case SaveGame.ShardSpawn.enumRarity.common:
                num = 50; // 50
                break;

            case SaveGame.ShardSpawn.enumRarity.rare:
                num = 30; // 30
                break;
            default:
                break;
        }
        return num;
    }

    public class ShardLoot
    {
        public int charIndex;
        public int num;
    }

    public List<ShardLoot> randomShardLoot(double numShard)
    {
        // Returns null, not an empty list, for zero or negative counts, so callers must handle
        // null.
        if(numShard <= 0)
        {
            return null;
        }
        List<ShardLoot> output = new List<ShardLoot>();
        // A fractional count rounds up in rolls; for example, 2.5 gives 3 rolls.
        for(int i = 0; i <numShard; i++)
        {
            double percent = 0; 
            // The int overload yields 0–99. Each roll walks the road list, adding weights until
            // the roll falls below the running total. For example, with rare 30 then common 50,
            // rolls 0–29 go to rare, 30–79 go to common, and 80–99 give nothing.
            float rand = Random.Range(0, 100);
            for(int j = 0; j < SaveGame._this.dataSaveDetail._listShardSpawn.Count; j++)
            {
                percent += SaveGame._this.dataSaveDetail._listShardSpawn[j]._percent;
                if(rand < percent)
                {
                    // Repeated hits on one character raise its count instead of adding a second
                    // ShardLoot.
                    ShardLoot _temp = output.Find(x => x.charIndex == SaveGame._this.dataSaveDetail._listShardSpawn[j]._charIndex);
                    if(_temp != null)
                    {
                        _temp.num = _temp.num + 1;
                    }
                    else
                    {
                        ShardLoot shardLoot = new ShardLoot();
                        shardLoot.charIndex = SaveGame._this.dataSaveDetail._listShardSpawn[j]._charIndex;
                        shardLoot.num = 1;
                        output.Add(shardLoot);
                    }
                    break;
                }
            }
        }
        return output;
    }

    public Sprite SetSpriteAvatar(int indexChar, int indexSkin)
    {
        // Converts zero-based indices to the one-based sprite names; for example, (0, 2) looks up
        // "M1_S3".
        indexChar += 1;
        indexSkin += 1;
        return _avtAtlas.GetSprite("M" + indexChar + "_S" + indexSkin);
    }


    #region Shard Chest

    /// <summary>
    /// Runs the same prune-then-refill pass as RefreshShardSpawnData, applied to the chest list.
    /// </summary>
    public void RefreshShardChestData()
    {
        List<SaveGame.ShardSpawn> listShardRemove = new List<SaveGame.ShardSpawn>();
        if (SaveGame._this.dataSaveDetail._listShardChest != null)
        {
            foreach (SaveGame.ShardSpawn shardSpawn in SaveGame._this.dataSaveDetail._listShardChest)
            {
                if (IsFullShard(shardSpawn._charIndex))
                {
                    listShardRemove.Add(shardSpawn);
                }
                else if (IsOwnedChar(shardSpawn._charIndex))
                {
                    listShardRemove.Add(shardSpawn);
                }
            }
        }
        foreach (SaveGame.ShardSpawn shardremove in listShardRemove)
        {
            SaveGame._this.dataSaveDetail._listShardChest.Remove(shardremove);
        }
        listShardRemove.Clear();

        RandShardChest();
        SaveGame._this.DataSave();
    }

    public void RandShardChest()
    {
        List<SaveGame.ShardSpawn> listShard = new List<SaveGame.ShardSpawn>();
        foreach (GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail row in GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail)
        {
            // Only locked, not-full legendary characters of type 6 qualify. None qualify while the
            // chest list already holds a legendary entry, so an existing chest entry stays until
            // it is pruned.
            if (IsValidChestShard(row.id)
                && !IsFullShard(row.id)
                && !IsOwnedChar(row.id)
                && (SaveGame._this.dataSaveDetail._listShardChest == null
                    || !IsHaveThisRarity(toRarity(row.rarity), SaveGame._this.dataSaveDetail._listShardChest))
                && toRarity(row.rarity) == SaveGame.ShardSpawn.enumRarity.legendary)
            {
                SaveGame.ShardSpawn shardSpawn = new SaveGame.ShardSpawn();
                shardSpawn._charIndex = row.id;
                shardSpawn._percent = getPercent(toRarity(row.rarity));
                shardSpawn._rarity = toRarity(row.rarity);
                listShard.Add(shardSpawn);
            }
        }
        if (listShard != null && listShard.Count > 0)
        {
            if (SaveGame._this.dataSaveDetail._listShardChest == null)
            {
                SaveGame._this.dataSaveDetail._listShardChest = new List<SaveGame.ShardSpawn>();
            }
            // With MAX_SHARD_CHEST at 1, the first accepted pick fills the list and the next try
            // breaks out.
            for (int i = 0; i < listShard.Count * 2; i++)
            {
                int rand = Random.Range(0, listShard.Count);

                SaveGame.ShardSpawn shardSpawn = listShard[rand];
                if (SaveGame._this.dataSaveDetail._listShardChest.Count < MAX_SHARD_CHEST
                    && !SaveGame._this.dataSaveDetail._listShardChest.Contains(shardSpawn))
                {
                    SaveGame._this.dataSaveDetail._listShardChest.Add(shardSpawn);
                }
                else if (SaveGame._this.dataSaveDetail._listShardChest.Count >= MAX_SHARD_CHEST)
                {
                    break;
                }
            }
        }
    }

    bool IsValidChestShard(int _index)
    {
        var character = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_index];
        if (character.type == 6)
        {
            return true;
        }
        return false;
    }


    public List<ShardLoot> randomShardChest(double numShard)
    {
        if (numShard <= 0)
        {
            return null;
        }
        List<ShardLoot> output = new List<ShardLoot>();
        for (int i = 0; i < numShard; i++)
        {
            double percent = 0;
            float rand = Random.Range(0, 100);
            for (int j = 0; j < SaveGame._this.dataSaveDetail._listShardChest.Count; j++)
            {
                // Random.Range with int arguments returns 0–99, so this test passes on every roll
                // and each roll goes to the first chest entry; an empty chest list yields an empty
                // result.
                if (rand < 100)
                {
                    ShardLoot _temp = output.Find(x => x.charIndex == SaveGame._this.dataSaveDetail._listShardChest[j]._charIndex);
                    if (_temp != null)
                    {
                        _temp.num = _temp.num + 1;
                    }
                    else
                    {
                        ShardLoot shardLoot = new ShardLoot();
                        shardLoot.charIndex = SaveGame._this.dataSaveDetail._listShardChest[j]._charIndex;
                        shardLoot.num = 1;
                        output.Add(shardLoot);
                    }
                    break;
                }
            }
        }
        return output;
    }
    #endregion
}
