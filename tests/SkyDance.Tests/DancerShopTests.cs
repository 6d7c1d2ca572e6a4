/*
 * Drives the dancer shop and its pet tab by tapping component methods by name, then checks the
 * save data, the shop's texts and the dancer, skin and pet a run uses. Each test starts from
 * Play.ToMenu or Play.ReturningPlayer. Game.Tap calls a named method on a live component, and
 * Game.Frames advances the engine so screens, dialogs and purchases can settle before the next
 * check. The Data and Dialog shortcuts go through singletons on every use, so they follow whatever
 * save and HUD the latest load made. The run tests reuse RunTests' start and touch helpers.
 */
using UnityEngine;
using Xunit;

// The dancer shop (Dancers tab of the character shop) and the pet shop (its Felix tab), from the main menu; the dancer, skin and pet in a run.
public class DancerShopTests
{
    static SaveGame.DataSaveDetailNew Data => SaveGame._this.dataSaveDetail;
    /// <summary>
    /// Read fresh on each use and may be null before any dialog has opened, which the locked-skin
    /// check guards against.
    /// </summary>
    static Dialog Dialog => HudController.Instance._dialog;

    // The main menu, then the Dancers button, then a dancer's avatar in the list.
    static void OpenDancer(int index)
    {
        Play.ToMenu();
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        // Sixty frames let the Dancers screen open before HudDancer is looked for; the ten after
        // the avatar tap let the selection show.
        Game.Frames(60);
        Game.Tap("HudDancer", "OnClickAvatar", index.ToString());
        Game.Frames(10);
    }

    [Fact]
    public void A_dancer_bought_with_coins_is_unlocked_chosen_and_runs_next()
    {
        OpenDancer(1);
        Game.Tap("CharacterShopInterface", "OnButtonClickViewFullDescp");
        Assert.Equal("A street dancer with fast feet and a big smile.", HudDancer.Instance._item._strDecrip.text);
        Data.currentCoin = 6000;
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        var shards = (DialogShardCharacter)Game.Find("DialogShardCharacter");
        // The dialog sells all 10 shards the dancer needs for 5,000 coins, with none collected
        // yet.
        Assert.Equal(("10", "5,000", "0/10"), (shards._strNumber.text, shards._strPrice.text, shards._strProcess.text));

        Game.Tap("DialogShardCharacter", "OnClickButtonBuy");
        Game.Frames(200);
        // 6000 - 5000 = 1000: the whole shard price is paid at once, and the 200 frames give the
        // purchase time to finish.
        Assert.Equal(1000f, Data.currentCoin);
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.chossing, Data.listCharacterShop[1].state);
        // The chosen state moves from dancer 0 to dancer 1, and dancer 0 stays owned as bough.
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.bough, Data.listCharacterShop[0].state);
        Assert.Equal(1, SaveGame._this.GetCharacterPlaying());
        Assert.Equal("Leo", MainCharacter._this._characterName);

        Game.Tap("HudController", "StartGameClick", "true");
        Game.Frames(120);
        Assert.Equal(MainCharacter.enumCharacterState.CHARACTER_STATE_RUN, MainCharacter._this._characterState);
        // The run loads dancer 1's first skin, as the model's clone name shows.
        Assert.Equal("Man_2_Skin_1(Clone)", MainCharacter._this._currentCharacterModel.name);
    }

    [Fact]
    public void Too_few_coins_or_stars_show_the_not_enough_dialog_and_change_nothing()
    {
        OpenDancer(1);
        // 4999 is one coin below the 5,000 price, the edge where the buy must be refused.
        Data.currentCoin = 4999;
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        Game.Tap("DialogShardCharacter", "OnClickButtonBuy");
        Game.Frames(30);
        Assert.Equal((Dialog.TypeDialog.Buy_More_Coin, "Not enough coins!"), (Dialog._type, Dialog._strTitle.text));
        Game.Tap("Dialog", "OnButtonNo");
        Game.Frames(30);
        // After the refusal neither the coins nor dancer 1's shards change.
        Assert.Equal((4999f, 0), (Data.currentCoin, Data.listCharacterShop[1].currentShard));
        Assert.Equal(SaveGame.CharacterShop.enumCharacterShopState.Lock, Data.listCharacterShop[1].state);

        // Ava's first skin costs 50 stars.
        Game.Tap("HudDancer", "OnClickAvatar", "0");
        Game.Tap("HudDancer", "OnClickSkin", "1");
        // 49 stars is one short of the skin's price.
        Data._star = 49;
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        Assert.Equal((Dialog.TypeDialog.Buy_More_Star, "Not enough stars!"), (Dialog._type, Dialog._strTitle.text));
        Assert.Equal(SaveGame.SkinCharacter.enumSkinState.Lock, Data.listCharacterShop[0].ListSkin[1].state);
        // A refused skin buy changes neither the playing dancer nor the playing skin, which both
        // stay 0.
        Assert.Equal((0, 0), (SaveGame._this.GetCharacterPlaying(), SaveGame._this.GetSkinCharacterPlaying()));
    }

    [Fact]
    public void A_skin_is_bought_with_stars_and_collected_shards_summon_a_dancer_free()
    {
        OpenDancer(2);
        Game.Tap("HudDancer", "OnClickSkin", "1");
        Data._star = 50;
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        // Dancer 2 is still locked, so its skin's buy tap opens no dialog even with 50 stars.
        Assert.False(Dialog != null && Dialog.gameObject.activeSelf, "a skin of a locked dancer is not for sale");

        Game.Tap("HudDancer", "OnClickAvatar", "0");
        Game.Tap("HudDancer", "OnClickSkin", "1");
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(30);
        // On dancer 0, which is owned, the same skin is offered through a Buy_Character confirm
        // dialog.
        Assert.Equal(Dialog.TypeDialog.Buy_Character, Dialog._type);
        Game.Tap("Dialog", "OnButtonYes");
        Game.Frames(200);
        // 50 - 50 = 0 stars left, and dancer 0 now plays skin 1.
        Assert.Equal((0, 1, 0f), (SaveGame._this.GetCharacterPlaying(), SaveGame._this.GetSkinCharacterPlaying(), Data._star));

        // Ten shards match the 0/10 count the shop asked for, so the buy tap below summons dancer
        // 2 with no dialog and no coins spent.
        Data.listCharacterShop[2].currentShard = 10;
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        Game.Frames(60);
        Game.Tap("HudDancer", "OnClickAvatar", "2");
        Game.Tap("HudDancer", "OnClickButtonBuy");
        Game.Frames(200);
        Assert.Equal((2, 0, 0f), (SaveGame._this.GetCharacterPlaying(), SaveGame._this.GetSkinCharacterPlaying(), Data.currentCoin));
        Assert.Equal("Mia", MainCharacter._this._characterName);
    }

    [Fact]
    public void A_pet_bought_with_stars_is_chosen_saved_and_follows_the_run()
    {
        Play.ToMenu();
        Data.StateTutorial = SaveGame.StateTutorial.Complete;
        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        Game.Frames(60);
        Game.Tap("HudCharacterShop", "OnClickButtonFelix");
        Game.Frames(60);
        Game.Tap("HudPetShop", "OnClickButtonPetSkill");
        Game.Frames(60);
        Game.Tap("HudPetShop", "OnClickButtonPet");
        Game.Frames(60);
        // A swipe to the left shows the next pet, the Fox (100 stars).
        Input.SimulateMouse(true, new Vector3(500, 400));
        // One frame between press and release makes them two separate mouse states; the 200-pixel
        // drag to the left is the swipe.
        Game.Frames(1);
        Input.SimulateMouse(false, new Vector3(300, 400));
        Game.Frames(60);
        Assert.Equal("100", HudPetShop.Instance._strPrice.text);

        // 99 stars, one short of the Fox's 100.
        Data._star = 99;
        Game.Tap("HudPetShop", "OnClickButtonBuy");
        Game.Frames(30);
        Assert.Equal((Dialog.TypeDialog.Buy_More_Star, 99f), (Dialog._type, Data._star));
        Game.Tap("Dialog", "OnButtonNo");
        Game.Frames(30);

        Data._star = 100;
        Game.Tap("HudPetShop", "OnClickButtonBuy");
        Game.Frames(30);
        Game.Tap("Dialog", "OnButtonYes");
        Game.Frames(60);
        // Exactly 100 stars: after the confirm, stars drop to 0 and pet 1 becomes the chosen pet.
        Assert.Equal((1, SaveGame.Pets.enumPetState.chossing, 0f), (Data.indexPetChossing, Data._listPet[1]._state, Data._star));
        // Once chosen, the price label turns into the Unsummon action.
        Assert.Equal("Unsummon", HudPetShop.Instance._strPrice.text);

        Game.Tap("HudMainMenu", "OnButtonClick", "BT_Dancers");
        Game.Frames(60);
        Game.Tap("HudController", "StartGameClick", "true");
        Game.Frames(120);
        // Pet index 1 is loaded in the run as the Pet_2 model under the dancer's bird model.
        Assert.Equal("Pet_2(Clone)", MainCharacter._this._birdModel._bird.name);
        Assert.True(MainCharacter._this._birdModel.gameObject.activeInHierarchy);
    }

    [Fact]
    public void A_dancer_other_than_the_first_jumps()
    {
        // The save is changed before the menu loads, so dancer 1 with skin 0 is chosen from the
        // start.
        Play.ReturningPlayer(d => SaveGame._this.SetCharacterChoosing(1, 0));
        RunTests.StartRun();
        // The collision with a PathModel lands the dancer, then the left-to-right touch makes it
        // jump.
        Game.Tap("MainCharacter", "OnCollisionEnter", "PathModel");
        Game.Touch(RunTests.Left, RunTests.Right);
        Assert.Equal(MainCharacter.enumCharacterState.CHARACTER_STATE_ON_AIR, MainCharacter._this._characterState);
        // The jump plays on the Man_2 model, which belongs to dancer 1, not the first dancer.
        Assert.Equal(("Man_2_Skin_1(Clone)", "JumpShortBegin"), (MainCharacter._this._currentCharacterModel.name, MainCharacter._this._currentCharacterModel._animator.lastPlayed));
    }

    [Fact]
    public void The_fourth_skin_of_the_first_dancer_shows()
    {
        OpenDancer(0);
        Game.Tap("HudDancer", "OnClickSkin", "3");
        // Skin index 3 is the fourth skin; one frame lets the shop's 3D preview swap its model.
        Game.Frames(1);
        Assert.Equal("Man_1_Skin_4(Clone)", HudCharacter3dModel._this.ModelObject.GetComponentInChildren<CharacterModel>().name);
    }

    [Fact]
    public void The_pet_keeps_up_with_the_running_dancer()
    {
        Play.ReturningPlayer(d => SaveGame._this.SetPetChoosing(0));
        RunTests.StartRun();
        Game.Frames(60);
        Transform dancer = MainCharacter._this.transform, pet = MainCharacter._this._birdModel._bird.transform;
        // After 60 frames the dancer is past z 10, so a pet still within 5 units has moved with it
        // rather than staying at the start.
        Assert.True(dancer.position.z > 10f);
        Assert.True(Vector3.Distance(dancer.position, pet.position) < 5f);
    }
}
