/*
 * Fills the dancer detail panel in the character shop. LoadInfo is the entry point: it writes the
 * name and a description teaser, optionally builds the 3D model, and then calls SetRelicInfo and
 * LoadSkinInfo. LoadSkinInfo resets the price area, colours the skin slots and picks one price
 * state: locked dancer, shard collection, shard purchase with an optional weekly discount, a
 * star-priced skin, or Play/Playing. SetSaveOff overlays the discounted price and can start a
 * per-second countdown. When the weekly event ends, that countdown reloads the skin from the
 * charID and skinID that LoadSkinInfo stored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System.Text;
using System;

public class CharacterShopInterface : MonoBehaviour
{
    /// <summary>
    /// LoadSkinInfo indexes these slots by the dancer's skin count in save data, so that count must
    /// fit in the array.
    /// </summary>
    public Skin[] _listSkin = new Skin[4];
    public Button _btBuy, _btCollect;
    public Text _strUnlock, _strName, _strDecrip, _strPrice, _strPurchase;
    public VerticalLayoutGroup _verticalLayout;
    public Image _iconPrice;
    public RectTransform _rectTranform;
    public CanvasGroup _canvasGroup;

    [Header("Relic")]
    public Image _iconRelic;
    public Image _nameReli, _lockRelic, _perRelic;
    public Text _strRelicHeader;
    public Text _strQuest;
    public Text _shardDescp;
    public Button _seeMoreDescp;

    [Header("Save OFF")]
    public RectTransform _saveOff;
    public RectTransform _contentPrice;
    public RectTransform _contentSave;
    public Text _strPriceSave;
    public Text _timeSave;
    /// <summary>
    /// Written by LoadInfo and read by the See more handler to fetch the full description.
    /// </summary>
    int currentIndex;
    /// <summary>
    /// Handle of the running countdown, kept so that a later SetSaveOff can stop it before starting
    /// another.
    /// </summary>
    Coroutine _coroutine;
    /// <summary>
    /// Compacts the layout, shows the sale price beside the old one and dims the old price and coin
    /// icon through GetValueColor. It copies the end-time text from the weekly sale screen and
    /// starts a live countdown only when less than 24 hours remain; otherwise the copied text stays
    /// fixed. LoadSkinInfo undoes these changes on every call.
    /// </summary>
    private void SetSaveOff(double oldPrice, double newPrice)
    {
        _verticalLayout.spacing = -7;
        _strPurchase.gameObject.SetActive(true);
        _strPurchase.fontSize = 20;
        _contentPrice.localScale = new Vector2(0.8f, 0.8f);
        _saveOff.gameObject.SetActive(true);
        _contentSave.gameObject.SetActive(true);
        _strPrice.text = oldPrice.ToString("n0");

        _strPriceSave.text = newPrice.ToString("n0");

        Color they = Color.white;
        they.r = Pine.Util.StaticFunction.GetValueColor(255);
        they.g = Pine.Util.StaticFunction.GetValueColor(111);
        they.b = Pine.Util.StaticFunction.GetValueColor(111);
        they.a = Pine.Util.StaticFunction.GetValueColor(150);
        _strPrice.color = they;

        they = Color.white;
        they.a = Pine.Util.StaticFunction.GetValueColor(150);
        _iconPrice.color = they;

        // Stopping the old countdown first keeps two coroutines from writing the same label when
        // the panel is refreshed.
        if (_coroutine != null)
            StopCoroutine(_coroutine);
        _timeSave.text = HudController.Instance._hudWeeklySaveOff._timeEnd.text;
        if (HudController.Instance._hudWeeklySaveOff._timeSpan.TotalHours < 24)
            _coroutine = StartCoroutine(UpdateTimeCoolDown());
    }
    /// <summary>
    /// Recomputes the time left to the weekly event's end once per real-time second. Once the Hours
    /// component reaches 0, the label switches from hours and minutes to minutes and seconds: 1h 5m
    /// shows "01h 05m" and 59m 30s shows "59m 30s". The text is left alone while the special event
    /// is in START state. When the time runs out, the stored skin is reloaded, which rebuilds the
    /// price area, and the loop ends.
    /// </summary>
    IEnumerator UpdateTimeCoolDown()
    {
        while (true)
        {
            TimeSpan _timeSpanEnd = SaveGame._this.dataSaveDetail._weeklyEvent._timeEnd - System.DateTime.Now;
            if (SaveGame._this.dataSaveDetail._specialEvent._state != SaveGame.SpecialEvent.Status.START)
            {
                if (_timeSpanEnd.Hours > 0)
                {
                    _timeSave.text = string.Format("Ends in: {0:D2}h {1:D2}m", _timeSpanEnd.Hours, _timeSpanEnd.Minutes);
                }
                else
                {
                    _timeSave.text = string.Format("Ends in: {0:D2}m {1:D2}s", _timeSpanEnd.Minutes, _timeSpanEnd.Seconds);
                }
            }

            if (_timeSpanEnd.TotalSeconds <= 0)
            {
                LoadSkinInfo(charID, skinID);
                break;
            }
            yield return new WaitForSecondsRealtime(1f);
        }
    }
    /// <summary>
    /// The dancer and skin shown last, written by LoadSkinInfo so the countdown can reload them
    /// when it expires.
    /// </summary>
    int charID;
    int skinID;
    /// <summary>
    /// indexChar indexes the character sheets, the relic sheet and the save lists, so all of them
    /// must share the same dancer order. The teaser keeps at most 30 characters of the description;
    /// a 12-character text is shown whole, followed by the link.
    /// </summary>
    public void LoadInfo(int indexChar, int skin, bool loadModel)
    {
        // The link is shown again here because OnButtonClickViewFullDescp hides it after expanding
        // the text.
        _seeMoreDescp.gameObject.SetActive(true);
        GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail info = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[indexChar];
        _strName.text = info.name;
        string _descp = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[indexChar].description;
        _strDecrip.text = _descp.Substring(0, Mathf.Min(30, _descp.Length)) + "... <color=orange> See more </color>";
        currentIndex = indexChar;
        if (loadModel)
            HudCharacter3dModel._this.InitModel(indexChar, skin);
        SetRelicInfo(indexChar);
        LoadSkinInfo(indexChar, skin);
    }
    /// <summary>
    /// There are three outcomes. An active relic shows its description with multiply_score filled
    /// in as {0}. A relic whose dancer is locked shows a fixed unlock message. Otherwise the quest
    /// text receives the target value and the dancer name as {0} and {1}, and the bar fills to
    /// GetPercentRelicQuest. An index of -1 leaves the panel unchanged.
    /// </summary>
    public void SetRelicInfo(int indexChar)
    {
        int index = indexChar;
        if (index == -1) return;
        GameDesign.FileSkyDance_Relic.SheetRelics.PropertyDetail info = GameDesign.Instance._FileSkyDance_Relic._SheetRelics._propertyDetail[index];
        StringBuilder s = new StringBuilder();
        _nameReli.sprite = RelicHudObject._this._listRelic[index]._name;
        _nameReli.SetNativeSize();
        if (SaveGame._this.dataSaveDetail._listRelic[index]._state == SaveGame.Relic.StateRelic.Relic_Active)
        {
            RelicHudObject._this.InitRelicHudCharacterShop(index);
            _iconRelic.gameObject.SetActive(false);
            s.AppendFormat(info.desc, info.multiply_score.ToString());
            _lockRelic.gameObject.SetActive(false);
            _strRelicHeader.gameObject.SetActive(false);
            _strQuest.fontSize = 20;
        }

        else
        {
            _lockRelic.gameObject.SetActive(true);
            _iconRelic.gameObject.SetActive(true);
            _iconRelic.sprite = RelicHudObject._this._listRelic[index]._iconGray;
            _iconRelic.SetNativeSize();
            // The gray icon shrinks by 10 on each side after SetNativeSize, so 120x120 becomes
            // 110x110. Because SetNativeSize runs first, the shrink does not build up over
            // repeated calls.
            if (DeviceSpecific.IphoneX())
            {
                RectTransform _rec = _iconRelic.GetComponent<RectTransform>();
                float xx = _rec.sizeDelta.x;
                float yy = _rec.sizeDelta.y;
                _rec.sizeDelta = new Vector2(xx - 10, yy - 10);
            }
            _perRelic.fillAmount = 0;
            if (SaveGame._this.dataSaveDetail.listCharacterShop[indexChar].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
            {
                _strRelicHeader.gameObject.SetActive(false);
                s.AppendFormat("You need to unlock this dancer to use the Sacred Gear");
                _strQuest.fontSize = 20;
            }
            else
            {
                float per = SaveGame._this.GetPercentRelicQuest(index);
                _perRelic.fillAmount = per;
                _strRelicHeader.gameObject.SetActive(true);
                s.AppendFormat(info.quest, info.value.ToString("n0"), GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[index].name);
                _strQuest.fontSize = 18;
            }
        }
        _strQuest.gameObject.SetActive(true);
        _strQuest.text = s.ToString();
    }
    /// <summary>
    /// Begins by undoing every SetSaveOff change, so each call starts from the plain layout; font
    /// sizes and spacing are set in the branches below.
    /// </summary>
    public void LoadSkinInfo(int index, int skin)
    {
        _shardDescp.gameObject.SetActive(false);
        charID = index;
        skinID = skin;
        _saveOff.gameObject.SetActive(false);
        _contentSave.gameObject.SetActive(false);
        Color ogrinalColor = Color.white;
        _strPrice.color = ogrinalColor;
        _iconPrice.color = ogrinalColor;
        _contentPrice.localScale = new Vector2(1f, 1f);
        // mauXam, a translucent black, fills empty and unselected slots; mauDen, a light gray at
        // 0.4 alpha, marks the selected slot.
        Color mauXam = Color.black;
        mauXam.a = 0.3f;
        Color mauDen = Color.gray;
        mauDen.r = mauDen.b = mauDen.g = 0.7f;
        mauDen.a = 0.4f;
        // All slots are disabled first; the next loop re-enables only as many as the dancer's save
        // data lists.
        for (int a = 0; a < _listSkin.Length; a++)
        {
            _listSkin[a]._btSkin.interactable = false;
            _listSkin[a]._btSkin.GetComponent<Image>().color = mauXam;
            _listSkin[a]._avatar.gameObject.SetActive(false);
        }
        for (int a = 0; a < SaveGame._this.dataSaveDetail.listCharacterShop[index].ListSkin.Count; a++)
        {
            _listSkin[a]._btSkin.interactable = true;
            _listSkin[a]._avatar.gameObject.SetActive(true);
            _listSkin[a]._avatar.sprite = HudDancer.Instance.SetSpriteAvatar(index, a);

            // The selected skin is shown in full colour, and the others get the grayscale material
            // at half alpha.
            if (a == skin)
            {
                _listSkin[a]._btSkin.GetComponent<Image>().color = mauDen;
                _listSkin[a]._avatar.material = null;
                Color they = Color.white;
                _listSkin[a]._avatar.color = they;
            }

            else
            {
                _listSkin[a]._btSkin.GetComponent<Image>().color = mauXam;
                _listSkin[a]._avatar.material = HudAvatarCharacter.Instance._grayScale;
                Color they = Color.white;
                they.a = 0.5f;
                _listSkin[a]._avatar.color = they;
            }
        }

        // Skins above 0 are not offered while the dancer itself is locked, so both buttons are
        // hidden and the unlock hint is shown instead.
        if (skin > 0 && SaveGame._this.dataSaveDetail.listCharacterShop[index].state == SaveGame.CharacterShop.enumCharacterShopState.Lock)
        {
            _btBuy.gameObject.SetActive(false);
            _btCollect.gameObject.SetActive(false);
            _strUnlock.gameObject.SetActive(true);
            _strUnlock.text = "Unlock " + _strName.text + " first";
        }
        else
        {
            _btCollect.gameObject.SetActive(false);
            _btBuy.gameObject.SetActive(true);
            _strUnlock.gameObject.SetActive(false);
            // A Lock skin gets a price or shard state; any other skin falls through to the
            // Play/Playing branch.
            if (SaveGame._this.dataSaveDetail.listCharacterShop[index].ListSkin[skin].state == SaveGame.SkinCharacter.enumSkinState.Lock)
            {
                _verticalLayout.spacing = 0;
                _strPurchase.gameObject.SetActive(true);
                _strPurchase.fontSize = 23;
                _iconPrice.gameObject.SetActive(true);
                _iconPrice.sprite = HudDancer.Instance._iconCoin;
                GameDesign.FileSkyDance_Character.SheetCharacter.PropertyDetail info = GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[index];
                GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail shard = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index];
                _strPrice.fontSize = 23;
                int number = 0;
                _shardDescp.gameObject.SetActive(false);
                // Skin 0 is priced in shards; skins 1 to 3 take their star prices from the
                // character sheet.
                switch (skin)
                {
                    case 0:

                        // This is the shortfall: 50 required minus 35 held gives 15.
                        int remainShard = shard.shard - SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard;
                        if (remainShard > 0)
                        {
                            _shardDescp.gameObject.SetActive(true);
                            _shardDescp.text = "collect more <color=orange>" + remainShard + "</color> shards to summon this character";
                            _strPurchase.gameObject.SetActive(false);
                            _iconPrice.gameObject.SetActive(false);
                            // A coin_per_shard of 0 leaves no purchase route, so only the Collect
                            // button is shown.
                            if (shard.coin_per_shard == 0)
                            {
                                _btBuy.gameObject.SetActive(false);
                                _btCollect.gameObject.SetActive(true);
                            }
                            else
                            {
                                _strPrice.text = "Purchase Shard";
                                // Both prices scale with the shortfall. For example, 15 shards at
                                // 100 coins with a sale price of 80 give 1,500 against 1,200,
                                // which triggers SetSaveOff.
                                int price = remainShard * shard.coin_per_shard, salePrice = remainShard * HudWeeklySaveOff.GetPrice(index, shard.coin_per_shard);
                                if (salePrice < price)
                                    SetSaveOff(price, salePrice);
                                _btBuy.gameObject.SetActive(true);
                                _btCollect.gameObject.SetActive(false);
                            }

                        }
                        else
                        {
                            // Enough shards are held, so the button becomes an unlock action with
                            // no price icon.
                            _shardDescp.gameObject.SetActive(false);
                            _strPrice.text = "Unlock character";
                            _strPurchase.gameObject.SetActive(false);
                            _iconPrice.gameObject.SetActive(false);
                        }

                        break;
                    case 1:
                        number = info.skin_1;
                        _iconPrice.sprite = HudDancer.Instance._iconStar;
                        _strPrice.text = number.ToString("n0");
                        break;
                    case 2:
                        number = info.skin_2;
                        _iconPrice.sprite = HudDancer.Instance._iconStar;
                        _strPrice.text = number.ToString("n0");
                        break;
                    case 3:
                        number = info.skin_3;
                        _iconPrice.sprite = HudDancer.Instance._iconStar;
                        _strPrice.text = number.ToString("n0");
                        break;
                }
                // For skin 0, number stays 0, so shard states store a price of 0.
                HudDancer.Instance._price = number;
                _iconPrice.SetNativeSize();
            }
            else
            {
                _strPurchase.gameObject.SetActive(false);
                if (SaveGame._this.dataSaveDetail.listCharacterShop[index].ListSkin[skin].state == SaveGame.SkinCharacter.enumSkinState.chossing)
                {
                    _strPrice.text = "Playing";
                }
                else
                {
                    _strPrice.text = "Play";
                }
                _strPrice.fontSize = 30;
                _iconPrice.gameObject.SetActive(false);
            }
        }

    }

    /// <summary>
    /// Swaps the teaser for the full text of the dancer last set by LoadInfo and hides the link
    /// until the next LoadInfo.
    /// </summary>
    public void OnButtonClickViewFullDescp()
    {
        string _descp = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_Des._propertyDetail[currentIndex].description;
        _strDecrip.text = _descp;
        _seeMoreDescp.gameObject.SetActive(false);
    }
    /// <summary>
    /// Rewrites only the shard line from the sheet requirement and the held count; buttons and
    /// prices stay as LoadSkinInfo left them.
    /// </summary>
    public void ReloadCharShopInterface(int index)
    {
        GameDesign.FileSkyDance_Character.SheetCharacter_shard.PropertyDetail shardDetail = GameDesign.Instance._FileSkyDance_Character._SheetCharacter_shard._propertyDetail[index];
        _shardDescp.gameObject.SetActive(true);
        _shardDescp.text = "collect more <color=orange>" + (shardDetail.shard - SaveGame._this.dataSaveDetail.listCharacterShop[index].currentShard) + "</color> shards to summon this character";
    }

    /// <summary>
    /// One skin slot: the button that takes the tap and the avatar image that LoadSkinInfo tints.
    /// </summary>
    [System.Serializable]
    public class Skin
    {
        public Button _btSkin;
        public Image _avatar;
    }
}
