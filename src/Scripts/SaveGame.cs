// The player's saved progress: loaded from and written to Application.persistentDataPath (savegame.json, Newtonsoft;
// savegame.dat, BinaryFormatter, when JSON can't be written), a new player's starting state sized from the design data,
// and the rules on dancers, pets, relics, worlds, challenges and cloud sync.
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Newtonsoft.Json;
using UnityEngine;

public partial class SaveGame
{
    /// <summary>
    /// Single shared instance; SaveOnQuit saves through it, and DataLoad replaces its
    /// dataSaveDetail rather than the instance itself.
    /// </summary>
    public static SaveGame _this = new SaveGame();

    /// <summary>
    /// The live progress that every getter and setter below reads and writes; DataLoad replaces it
    /// and DataSave serializes it.
    /// </summary>
    public DataSaveDetailNew dataSaveDetail = new DataSaveDetailNew();
    public DataSaveDetailNew _serverData = new DataSaveDetailNew();

    /// <summary>
    /// Challenges are active three at a time, and design rows are grouped in threes, so group g
    /// covers rows 3g to 3g+2 (group 2 is rows 6, 7 and 8).
    /// </summary>
    private const int QuestPerGroup = 3;
    /// <summary>
    /// Length of the ring of per-minute score slots used by the 15-minute challenge.
    /// </summary>
    private const int Quest15MinCount = 15;
    /// <summary>
    /// Cached by ConfigCurrentMultiScore and returned by GetCurrentMultiScore; it stays 1 until
    /// DataLoad has run.
    /// </summary>
    private float _currentMultiScore = 1f;

    private string SavePathJSON { get { return Application.persistentDataPath + "/savegame.json"; } }
    private string SavePathBinary { get { return Application.persistentDataPath + "/savegame.dat"; } }

    #region Load / Save / Sync
    /// <summary>
    /// Tries JSON first, then the binary file if JSON is missing or fails to parse, then a new
    /// player. Both parse failures are logged and swallowed, so a corrupt file ends in a fresh
    /// start rather than an exception.
    /// </summary>
    public void DataLoad()
    {
        DataSaveDetailNew data = null;
        if (File.Exists(SavePathJSON))
        {
            try
            {
                data = JsonConvert.DeserializeObject<DataSaveDetailNew>(File.ReadAllText(SavePathJSON));
            }
            catch (Exception e)
            {
                Debug.LogError("SaveGame: parse JSON failed: " + e.Message);
            }
        }
        if (data == null && File.Exists(SavePathBinary))
        {
            try
            {
                using (FileStream file = File.OpenRead(SavePathBinary))
                {
                    object saved = new BinaryFormatter().Deserialize(file);
                    // A cast with as yields null for any other type. Old DataSaveDetail objects go
                    // through ConvertFromOldToNew, which gives the new-player state.
                    data = saved as DataSaveDetailNew;
                    if (saved is DataSaveDetail) data = ConvertFromOldToNew((DataSaveDetail)saved);
                }
            }
            catch (Exception e)
            {
                Debug.LogError("SaveGame: parse binary failed: " + e.Message);
            }
        }

        // With nothing readable, the new player is written at once so the next launch finds a
        // file.
        if (data == null)
        {
            dataSaveDetail = NewPlayer();
            DataSave();
        }
        else
        {
            // Fitted before it becomes live, so callers never index past lists that are shorter
            // than the current design.
            FitDesign(data);
            dataSaveDetail = data;
        }
        // Must follow the assignment, because the multiplier depends on the loaded
        // currentQuestGroup.
        ConfigCurrentMultiScore();
        // Removing before adding keeps exactly one quit subscription however many times DataLoad
        // runs.
        Application.quitting -= SaveOnQuit;
        Application.quitting += SaveOnQuit;
    }

    // The progress is written when the player leaves the game.
    static void SaveOnQuit()
    {
        _this.DataSave();
    }

    public string DataSave()
    {
        return DataSave(SavePathJSON, SavePathBinary);
    }

    // Writes the save as JSON to pathJson, or as binary to pathBinary if that fails; returns the file written.
    public string DataSave(string pathJson, string pathBinary)
    {
        try
        {
            // When the JSON write succeeds, an older savegame.dat is left in place; DataLoad reads
            // it only if the JSON cannot be parsed.
            File.WriteAllText(pathJson, JsonConvert.SerializeObject(dataSaveDetail));
            return pathJson;
        }
        catch (Exception e)
        {
            Debug.Log("SaveGame: save JSON failed, so save as binary: " + e.Message);
        }
        // The binary write is not wrapped in a try, so its exceptions reach the caller.
        using (FileStream file = File.Create(pathBinary))
        {
            new BinaryFormatter().Serialize(file, dataSaveDetail);
        }
        return pathBinary;
    }

    // The save with more player actions (runs, purchases: ActionPlay) is the newer one.
    public SynResult CheckSyn(DataSaveDetailNew server, DataSaveDetailNew local)
    {
        // A missing local save is an error even if the server has data. A server save that is
        // missing, or equal to the local one by ==, counts as absent.
        if (local == null) return SynResult.Error;
        if (server == null || server == local) return SynResult.NotDataInServer;
        // The server save is fitted to the design before the comparison so it can be used directly
        // if chosen.
        FitDesign(server);
        // Ties go to the local save: 12 actions on each side gives LocalIsNew.
        return server.ActionPlay > local.ActionPlay ? SynResult.ServerIsNew : SynResult.LocalIsNew;
    }

    // The old format keeps nothing that carries over: its player starts from the new-player state.
    public DataSaveDetailNew ConvertFromOldToNew(DataSaveDetail old)
    {
        return NewPlayer();
    }

    public void UpdateUserDate(UserInfo info)
    {
        dataSaveDetail._Auth_ID = info._Auth_ID;
        dataSaveDetail._FB_ID = info._FB_ID;
        dataSaveDetail._User_Name = info._Name;
        // The high score only rises: a server score of 500 against a saved 800 keeps 800.
        if (info._Score > dataSaveDetail.highScore) dataSaveDetail.highScore = info._Score;
    }

    // Trophies were the old format's currency; no save this format reads holds any, so none convert to coins.
    public int GetCoinConvertTroply()
    {
        return 0;
    }

    private DataSaveDetailNew NewPlayer()
    {
        DataSaveDetailNew data = new DataSaveDetailNew();
        // Fitting first creates the index-0 dancer, relic and world used below. The Count guards
        // cover a design with no rows, and every fitted dancer has at least one skin, so
        // ListSkin[0] exists.
        FitDesign(data);
        if (data.listCharacterShop.Count > 0)
        {
            data.listCharacterShop[0].state = CharacterShop.enumCharacterShopState.chossing;
            data.listCharacterShop[0].ListSkin[0].state = SkinCharacter.enumSkinState.chossing;
        }
        if (data._listRelic.Count > 0) data._listRelic[0]._state = Relic.StateRelic.Relic_IsON;
        if (data._listWorld.Count > 0) data._listWorld[0]._unlock = true;
        data.StateTutorial = StateTutorial.Jump1;
        data._specialEvent._state = SpecialEvent.Status.START;
        data._dailyReward._state = DailyReward.State._ACTIVE;
        data._dailyReward._stateVip14 = DailyReward.State._ACTIVE;
        data._dailyReward._dayVip = 1;
        data.dailyBonus.stateBonus = DailyBonus.enumStateBonus.Bonus_Active;
        data._freeGift.SetNextCollect(true);
        data.isNewUserApr2017 = true;
        return data;
    }

    // Sizes the lists the callers index by design rows; entries the design added since the save start locked.
    private static void FitDesign(DataSaveDetailNew data)
    {
        GameDesign design = GameDesign.Instance;
        GameDesign.FileSkyDance_Character.SheetCharacter characters = design._FileSkyDance_Character._SheetCharacter;
        while (data.listCharacterShop.Count < characters.totalData)
        {
            // The row is taken at the current count, so dancer i is built from design row i.
            GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail row = characters._propertyDetail[data.listCharacterShop.Count];
            CharacterShop character = new CharacterShop();
            // The skin count comes from the highest filled skin column. skin_3 set gives 4
            // whatever the others hold; only skin_1 set gives 2; none set gives 1 (the base skin).
            int skins = row.skin_3 > 0 ? 4 : row.skin_2 > 0 ? 3 : row.skin_1 > 0 ? 2 : 1;
            for (int i = 0; i < skins; i++) character.ListSkin.Add(new SkinCharacter());
            data.listCharacterShop.Add(character);
        }

        GameDesign.FileSkyDance_Relic.SheetRelics relics = design._FileSkyDance_Relic._SheetRelics;
        while (data._listRelic.Count < relics.totalData)
        {
            int index = data._listRelic.Count;
            // Relic i belongs to dancer i. On a loaded save, a relic added for a dancer already
            // owned starts on rather than locked.
            bool owned = index < data.listCharacterShop.Count && data.listCharacterShop[index].state != CharacterShop.enumCharacterShopState.Lock;
            data._listRelic.Add(new Relic
            {
                _characterUse = index,
                _typeQuest = QuestOfRelic(relics._propertyDetail[index].quest),
                _state = owned ? Relic.StateRelic.Relic_IsON : Relic.StateRelic.Relic_Lock
            });
        }

        while (data._listPet.Count < design._FileSkyDance_Pets._SheetPets.totalData) data._listPet.Add(new Pets());
        while (data._listPowerUp.Count < Enum.GetValues(typeof(PowerUp.enumPowerUp)).Length) data._listPowerUp.Add(new PowerUp());

        while (data._listWorld.Count < design._FileSkyDance_World._SheetWorld.totalData) data._listWorld.Add(new World());
        // World 0 takes the Mars areas and world 1 the Ice areas.
        FitAreas(data, 0, design._FileSkyDance_Overall._SheetMars_Area.totalData);
        FitAreas(data, 1, design._FileSkyDance_Overall._SheetIce_Area.totalData);

        while (data.questState.Count < QuestPerGroup) data.questState.Add(enumQuestState.NotComplete);
        while (data.listQuestScoreIn15MinDetail.Count < Quest15MinCount) data.listQuestScoreIn15MinDetail.Add(new QuestScoreIn15MinDetail());
        while (data.listAchivementDetail.Count < design._FileSkyDance_Challenges._Sheetachievements.totalData) data.listAchivementDetail.Add(new AchivementDetail());
    }

    /// <summary>
    /// Does nothing when the world is not in the list, for example the Ice world under a design
    /// with one world.
    /// </summary>
    private static void FitAreas(DataSaveDetailNew data, int world, int count)
    {
        if (world >= data._listWorld.Count) return;
        List<bool> areas = data._listWorld[world]._unlockArea;
        while (areas.Count < count) areas.Add(false);
    }

    // The relic quest's kind, read from the design's quest text (e.g. "Perfect landing {0} times with {1}").
    private static Relic.TypeQuest QuestOfRelic(string quest)
    {
        // Null text becomes empty and falls through to Success_Landing. The first match wins, so
        // order matters. "chasm" is tested before "perfect", so "perfect landing pass chasm" gives
        // Pefect_Landing_PassChasm, and "perfect jump" precedes "perfect". The commented example
        // reaches Pefect_Landing only at the final "perfect" test.
        string q = (quest ?? string.Empty).ToLowerInvariant();
        if (q.Contains("score")) return Relic.TypeQuest.Runing_Score;
        if (q.Contains("trick")) return Relic.TypeQuest.Trickshot;
        if (q.Contains("grind")) return Relic.TypeQuest.Pefect_Grind;
        if (q.Contains("sand")) return Relic.TypeQuest.Hit_Sandfall;
        if (q.Contains("coin")) return q.Contains("jump") ? Relic.TypeQuest.Collect_Coin_Jump : Relic.TypeQuest.Collect_Coin;
        if (q.Contains("chasm")) return q.Contains("perfect") ? Relic.TypeQuest.Pefect_Landing_PassChasm : Relic.TypeQuest.Pass_Chasm;
        if (q.Contains("double jump")) return Relic.TypeQuest.Double_Jump;
        if (q.Contains("immediately")) return Relic.TypeQuest.Immediately;
        if (q.Contains("row")) return Relic.TypeQuest.Pefect_Landing_A_Row;
        if (q.Contains("touch")) return Relic.TypeQuest.Pefect_Landing_1_Touch;
        if (q.Contains("moon")) return Relic.TypeQuest.Success_Landing_on_Moon;
        if (q.Contains("sun")) return Relic.TypeQuest.Success_Landing_on_Sun;
        if (q.Contains("perfect jump")) return Relic.TypeQuest.Pefect_Jump;
        if (q.Contains("perfect")) return Relic.TypeQuest.Pefect_Landing;
        return Relic.TypeQuest.Success_Landing;
    }
    #endregion

    #region Dancers
    /// <summary>
    /// Returns the first dancer marked chossing, or 0 when none is.
    /// </summary>
    public int GetCharacterPlaying()
    {
        List<CharacterShop> list = dataSaveDetail.listCharacterShop;
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].state == CharacterShop.enumCharacterShopState.chossing) return i;
        }
        return 0;
    }

    public int GetSkinCharacterPlaying()
    {
        return GetSkinCharacterPlaying(GetCharacterPlaying());
    }

    /// <summary>
    /// An index outside the dancer list throws from the list indexer. With no chosen skin, the
    /// result is 0, the base skin.
    /// </summary>
    public int GetSkinCharacterPlaying(int index)
    {
        List<SkinCharacter> skins = dataSaveDetail.listCharacterShop[index].ListSkin;
        for (int i = 0; i < skins.Count; i++)
        {
            if (skins[i].state == SkinCharacter.enumSkinState.chossing) return i;
        }
        return 0;
    }

    /// <summary>
    /// Every chosen dancer is demoted to bough, so at most one stays chosen. Only this dancer's
    /// skins are demoted, and a skin index past the list leaves it with no chosen skin.
    /// </summary>
    public void SetCharacterChoosing(int index, int skin)
    {
        foreach (CharacterShop other in dataSaveDetail.listCharacterShop)
        {
            if (other.state == CharacterShop.enumCharacterShopState.chossing) other.state = CharacterShop.enumCharacterShopState.bough;
        }
        CharacterShop character = dataSaveDetail.listCharacterShop[index];
        character.state = CharacterShop.enumCharacterShopState.chossing;
        foreach (SkinCharacter other in character.ListSkin)
        {
            if (other.state == SkinCharacter.enumSkinState.chossing) other.state = SkinCharacter.enumSkinState.bough;
        }
        if (skin < character.ListSkin.Count) character.ListSkin[skin].state = SkinCharacter.enumSkinState.chossing;
    }

    // Unlocks the dancer (its first skin and its relic quest with it) and the skin; isRemoveChoosing keeps the
    // dancer being played, otherwise the unlocked one is chosen.
    public void SetUnlockCharacter(int index, int skin, bool isRemoveChoosing)
    {
        // The first unlock only records _newCharIndex and turns on locked relics whose
        // _characterUse is this dancer. A second call finds the dancer bough and skips this block.
        CharacterShop character = dataSaveDetail.listCharacterShop[index];
        if (character.state == CharacterShop.enumCharacterShopState.Lock)
        {
            character.state = CharacterShop.enumCharacterShopState.bough;
            dataSaveDetail._newCharIndex = index;
            foreach (Relic relic in dataSaveDetail._listRelic)
            {
                if (relic._characterUse == index && relic._state == Relic.StateRelic.Relic_Lock) relic._state = Relic.StateRelic.Relic_IsON;
            }
        }
        // The base skin is always unlocked with the dancer, so unlocking skin 2 of a locked dancer
        // leaves skins 0 and 2 bough.
        if (character.ListSkin[0].state == SkinCharacter.enumSkinState.Lock) character.ListSkin[0].state = SkinCharacter.enumSkinState.bough;
        if (skin < character.ListSkin.Count && character.ListSkin[skin].state == SkinCharacter.enumSkinState.Lock)
        {
            character.ListSkin[skin].state = SkinCharacter.enumSkinState.bough;
        }
        if (!isRemoveChoosing) SetCharacterChoosing(index, skin);
    }

    public void AddShardCharacter(int index, int shard)
    {
        // Adds without a cap, and a negative shard value subtracts.
        dataSaveDetail.listCharacterShop[index].currentShard += shard;
    }

    public int CountCharacterUnlock()
    {
        int count = 0;
        foreach (CharacterShop character in dataSaveDetail.listCharacterShop)
        {
            if (character.state != CharacterShop.enumCharacterShopState.Lock) count++;
        }
        return count;
    }

    // The first unlocked dancer at or after index (-1: none).
    public int GetIndexCharacterForm(int index)
    {
        // A negative start is clamped, so -3 searches from 0.
        for (int i = Math.Max(0, index); i < dataSaveDetail.listCharacterShop.Count; i++)
        {
            if (dataSaveDetail.listCharacterShop[i].state != CharacterShop.enumCharacterShopState.Lock) return i;
        }
        return -1;
    }
    #endregion

    #region Pets, relics, worlds
    public int GetIndexPetChoosing()
    {
        // Returns the stored index; the pets' states are not scanned.
        return dataSaveDetail.indexPetChossing;
    }

    /// <summary>
    /// Demotes any chosen pet first, then keeps indexPetChossing in step with the one marked
    /// chossing.
    /// </summary>
    public void SetPetChoosing(int index)
    {
        foreach (Pets pet in dataSaveDetail._listPet)
        {
            if (pet._state == Pets.enumPetState.chossing) pet._state = Pets.enumPetState.bough;
        }
        dataSaveDetail._listPet[index]._state = Pets.enumPetState.chossing;
        dataSaveDetail.indexPetChossing = index;
    }

    public bool RelicIsActive(Relic.typeRelic type)
    {
        // The enum value is the relic's list index; a value past the list counts as inactive.
        int index = (int)type;
        return index < dataSaveDetail._listRelic.Count && dataSaveDetail._listRelic[index]._state == Relic.StateRelic.Relic_Active;
    }

    // Progress (0..1) of the relic's quest against the design's value.
    public float GetPercentRelicQuest(int index)
    {
        int value = GameDesign.Instance._FileSkyDance_Relic._SheetRelics._propertyDetail[index].value;
        // A design value of zero or less counts as complete. Otherwise the ratio is capped, so 30
        // against a value of 20 gives 1.
        if (value <= 0) return 1f;
        return (float)Math.Min(1.0, dataSaveDetail._listRelic[index]._currentValue / value);
    }

    public TextureManager.WorldMap GetWorldPlay(int index)
    {
        // A direct cast with no range check, so an index past the enum yields an unnamed WorldMap
        // value.
        return (TextureManager.WorldMap)index;
    }

    public TextureManager.WorldMap GetCurrentWorldPlay()
    {
        return GetWorldPlay(dataSaveDetail._typeMapPlay);
    }

    // The treasure hunt opens once the Mars "Intermediate" area (design row; else the first area) is reached.
    private bool ReachedEventArea()
    {
        // Only world 0 (Mars) is checked. The area's label is Area and Name joined by a space and
        // matched case-insensitively; with no match, the first area is used.
        if (dataSaveDetail._listWorld.Count == 0) return false;
        List<bool> areas = dataSaveDetail._listWorld[0]._unlockArea;
        GameDesign.FileSkyDance_Overall.SheetMars_Area sheet = GameDesign.Instance._FileSkyDance_Overall._SheetMars_Area;
        int index = 0;
        for (int i = 0; i < sheet.totalData; i++)
        {
            string name = sheet._propertyDetail[i].Area + " " + sheet._propertyDetail[i].Name;
            if (name.IndexOf("intermediate", StringComparison.OrdinalIgnoreCase) >= 0)
            {
                index = i;
                break;
            }
        }
        // Returns false when the save holds fewer area flags than the chosen index needs.
        return index < areas.Count && areas[index];
    }
    #endregion

    #region Challenges
    private int QuestGroupCount
    {
        // Integer division drops leftover rows: 10 design rows give 3 groups, and row 9 belongs to
        // none.
        get { return GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design.totalData / QuestPerGroup; }
    }

    public bool CompleteGroupQuest()
    {
        // PreCompete counts as done. An empty state list returns true.
        foreach (enumQuestState state in dataSaveDetail.questState)
        {
            if (state != enumQuestState.Complete && state != enumQuestState.PreCompete) return false;
        }
        return true;
    }

    public bool IsCompleteQuestDesign()
    {
        // True on the last group or beyond: 9 rows give 3 groups, so group 2 is the last.
        return dataSaveDetail.currentQuestGroup >= QuestGroupCount - 1;
    }

    // Moves on to the next group of challenges once every quest of this group is done (not past the design's last group).
    public void ComplateAllQuest()
    {
        if (!CompleteGroupQuest() || IsCompleteQuestDesign()) return;
        dataSaveDetail.currentQuestGroup++;
        // Every active challenge is reset, because the slots now refer to the next group's rows.
        for (int i = 0; i < dataSaveDetail.questState.Count; i++) dataSaveDetail.questState[i] = enumQuestState.NotComplete;
    }

    public bool HasQuest(QuestHudManager.enumTypeQuest type)
    {
        DataSaveDetailNew data = dataSaveDetail;
        GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
        for (int i = 0; i < data.questState.Count; i++)
        {
            // Slot i of group g maps to row g times the slot count plus i; group 2, slot 1 of 3 is
            // row 7. Rows past the sheet are skipped.
            int row = data.currentQuestGroup * data.questState.Count + i;
            if (row < sheet.totalData && data.questState[i] != enumQuestState.Complete
                && QuestHudManager.GetTypeQuest(sheet._propertyDetail[row].quest_id) == type)
            {
                return true;
            }
        }
        return false;
    }

    // trophy_06 counts the trophies taken within value_2 minutes.
    public void SetNextTimeResetCollectTrophy(int minutes)
    {
        // The deadline is stored in local time.
        dataSaveDetail.timeResetCollectTrophy = DateTime.Now.AddMinutes(minutes);
    }

    // Score multiplier: the design's score_multiplier of the last completed challenge group (1 before any).
    public void ConfigCurrentMultiScore()
    {
        int group = dataSaveDetail.currentQuestGroup;
        // Finishing the final group grants that group's own multiplier. Otherwise the previous
        // group's applies: group 0 gives 1, and group 2 while unfinished gives group 1's.
        if (IsCompleteQuestDesign() && CompleteGroupQuest()) _currentMultiScore = MultiScoreOfGroup(group);
        else _currentMultiScore = group > 0 ? MultiScoreOfGroup(group - 1) : 1f;
    }

    public float GetCurrentMultiScore()
    {
        return _currentMultiScore;
    }

    public float GetNextMultiScore()
    {
        return MultiScoreOfGroup(dataSaveDetail.currentQuestGroup);
    }

    private float MultiScoreOfGroup(int group)
    {
        GameDesign.FileSkyDance_Challenges.Sheetquest_design sheet = GameDesign.Instance._FileSkyDance_Challenges._Sheetquest_design;
        // The group is clamped to the last one and the result is the first row of that group. With
        // 3 groups, group 4 reads row 6; a row outside the sheet gives 1.
        int row = Math.Min(group, QuestGroupCount - 1) * QuestPerGroup;
        return row >= 0 && row < sheet.totalData ? sheet._propertyDetail[row].score_multiplier : 1f;
    }

    // Score in 15 minutes: one slot per minute of play in a ring of 15; the current slot keeps the unfinished minute.
    public int GetCurrentIndexOfStoreQuest15Min()
    {
        return dataSaveDetail._indexQuest15Min;
    }

    public double GetCurrentQuest15MinScoreTotalScore()
    {
        double total = 0;
        // The total covers all slots of the ring, including the unfinished current minute.
        foreach (QuestScoreIn15MinDetail minute in dataSaveDetail.listQuestScoreIn15MinDetail) total += minute.ScoreGet;
        return total;
    }

    public void Quest15MinScoreEventCharacterDie(double score, float second)
    {
        // Overwrites rather than adds: the slot holds the run's score so far and the second
        // reached in this minute.
        QuestScoreIn15MinDetail minute = dataSaveDetail.listQuestScoreIn15MinDetail[dataSaveDetail._indexQuest15Min];
        minute.ScoreGet = score;
        minute.SecondEnd = second;
    }

    /// <summary>
    /// Closes the current minute at 60 seconds and moves to the next slot, wrapping from 14 to 0.
    /// Clearing that slot drops the score from 15 minutes before, and the callback then receives
    /// the new total.
    /// </summary>
    public void OnCompelteIndexOfStorePool(double score, Action<double> onComplete)
    {
        List<QuestScoreIn15MinDetail> list = dataSaveDetail.listQuestScoreIn15MinDetail;
        list[dataSaveDetail._indexQuest15Min].ScoreGet = score;
        list[dataSaveDetail._indexQuest15Min].SecondEnd = 60f;
        dataSaveDetail._indexQuest15Min = (dataSaveDetail._indexQuest15Min + 1) % list.Count;
        list[dataSaveDetail._indexQuest15Min].ScoreGet = 0;
        list[dataSaveDetail._indexQuest15Min].SecondEnd = 0f;
        if (onComplete != null) onComplete(GetCurrentQuest15MinScoreTotalScore());
    }
    #endregion
}
