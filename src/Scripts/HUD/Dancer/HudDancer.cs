// The Dancers tab of the character shop (loaded by Tag_Dancer): the list of dancers (HudAvatarCharacter), the card of
// the dancer shown (CharacterShopInterface) with its skins, and the card's button: play an owned skin, unlock a skin
// with stars (Buy_Character dialog), summon a dancer whose shards are all collected, or buy its missing shards with
// coins (ShardCharacter dialog). The dialogs then read the dancer, skin and price shown here.
using UnityEngine;
using UnityEngine.U2D;

public class HudDancer : MonoBehaviour
{
    public static HudDancer Instance;

    public enum Tag { Dancer }

    public HudAvatarCharacter _avatarPanel;
    public CharacterShopInterface _item;
    public SpriteAtlas _spriteAvatar;
    public Sprite _iconCoin;
    public Sprite _iconStar;

    [HideInInspector] public int _price;        // stars of the skin shown, set by its card
    [HideInInspector] public int _skinChoose;
    [HideInInspector] public bool canSwipe = true;

    int _indexChar;
    bool _isInited;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this) Instance = null;
    }

    public void InitIn(Tag tag)
    {
        if (!_isInited)
        {
            _isInited = true;
            _avatarPanel.InitListAvatarNew();
        }
        else
        {
            _avatarPanel.ReloadListAvatar();
        }
        int playing = HudController.Instance.formSaveOff ? HudController.Instance._hudWeeklySaveOff._charSaveOff : SaveGame._this.GetCharacterPlaying();
        HudController.Instance.formSaveOff = false;
        ShowCharacter(playing, SaveGame._this.GetSkinCharacterPlaying(playing), true);
        canSwipe = true;
    }

    public Sprite SetSpriteAvatar(int indexChar, int indexSkin)
    {
        return HudAvatarCharacter.SetSpriteAvatar(indexChar, indexSkin, _spriteAvatar);
    }

    // The dancer shown on the card.
    public int GetIndexCharByShop()
    {
        return _indexChar;
    }

    public void ReLoadCharacter(int index, int skin)
    {
        _avatarPanel.ReloadListAvatar();
        ShowCharacter(index, skin, false);
    }

    void ShowCharacter(int indexChar, int skin, bool isFirst)
    {
        _indexChar = indexChar;
        _skinChoose = skin;
        _item.LoadInfo(indexChar, skin, true);
        _avatarPanel.ChangeAvatarCharacterChoosing(indexChar, skin, isFirst);
    }

    // A dancer's avatar in the list.
    public void OnClickAvatar(int indexChar)
    {
        if (!canSwipe || indexChar == _indexChar) return;
        CharacterSoundPlay._this.PlaySoundButton();
        ShowCharacter(indexChar, SaveGame._this.GetSkinCharacterPlaying(indexChar), false);
    }

    // A skin button of the card.
    public void OnClickSkin(int skin)
    {
        if (!canSwipe) return;
        ShowCharacter(_indexChar, skin, false);
    }

    public void OnClickButtonBuy()
    {
        if (!HudController.Instance._canTouchShop) return;
        SaveGame.CharacterShop character = SaveGame._this.dataSaveDetail.listCharacterShop[_indexChar];
        if (_skinChoose > 0 && character.state == SaveGame.CharacterShop.enumCharacterShopState.Lock) return;
        CharacterSoundPlay._this.PlaySoundButton();
        if (character.ListSkin[_skinChoose].state != SaveGame.SkinCharacter.enumSkinState.Lock)
        {
            SaveGame._this.SetCharacterChoosing(_indexChar, _skinChoose);
            PlayCharacter();
        }
        else if (_skinChoose == 0)
        {
            GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail shard = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[_indexChar];
            int missing = shard.shard - character.currentShard;
            if (missing <= 0)
            {
                SaveGame._this.SetUnlockCharacter(_indexChar, 0, false);
                PlayCharacter();
            }
            else if (shard.coin_per_shard > 0)
            {
                OpenDialog(Dialog.TypeDialog.ShardCharacter, "Purchase Shard", string.Empty, missing);
            }
        }
        else if (SaveGame._this.dataSaveDetail._star >= _price)
        {
            string name = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[_indexChar].name;
            OpenDialog(Dialog.TypeDialog.Buy_Character, "Unlock " + name, "Are you sure you want to unlock this skin of " + name + "? This cost " + _price.ToString("n0") + " star.", null);
        }
        else
        {
            HudController.Instance.PopupDialogStar(_price);
        }
    }

    void OpenDialog(Dialog.TypeDialog type, string title, string desc, object obj)
    {
        canSwipe = false;
        HudController.Instance._canTouchShop = false;
        HudController.Instance.InitDialog(type, title, desc, null, obj, true, true, "No", "Yes");
    }

    // Back to the main menu, where the dancer now played teleports in.
    void PlayCharacter()
    {
        HudController.Instance._charTelePort = _indexChar;
        ReLoadCharacter(_indexChar, _skinChoose);
        HudMainMenu.Instance.OnButtonClick(HudMainMenu.TypeButton.BT_Dancers);
    }
}
