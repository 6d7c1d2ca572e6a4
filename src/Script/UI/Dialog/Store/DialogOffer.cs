/*
 * Builds a store offer dialog for one promotion type. Init hides the four pack panels, stores the
 * promotion and the saved bonus index, lets GetReward fill the prices and the matching panel, and
 * writes the countdown. GetReward reads reward types and amounts from RewardDesign and uses the
 * helper lookups for each type's atlas sprite, label and sheet description; the best-seller branch
 * also writes the offered character into HudController. A one-frame coroutine sizes the line over
 * the worth price.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Pine.Unity;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class DialogOffer : DialogInterface {
    public SpriteAtlas _spriteAtlas;
    public Sprite _base;
    public Text _strPrice;
    public Text _strH;
    public Text _strM;
    public Text _strS;

    [Header("WORTH")]
    public RectTransform _lineBonus;
    public RectTransform _worthRect;
    public Text _worthPrice;
    public RectTransform _worthLine;

    public BestSellerPack _bestSeller;
    public BootsPack _promotion;
    public CollectorPack _collectorPack;
    public RectTransform _removeAds;

    /// <summary>
    /// Both are shown read-only in the Inspector and set by Init; _indexBonus selects the bonus
    /// reward that the collector panel and the default panel show.
    /// </summary>
    [EditorHelper.ReadOnlyValueAtribute] public int _indexBonus;
    [EditorHelper.ReadOnlyValueAtribute] public PromotionConfig.Promotion _typePromo;

    public void Init(PromotionConfig.Promotion type)
    {
        // All four panels start hidden so that only the one GetReward turns on is visible; with
        // None no panel appears and only the timer is written.
        _bestSeller.gameObject.SetActive(false);
        _promotion.gameObject.SetActive(false);
        _removeAds.gameObject.SetActive(false);
        _collectorPack.gameObject.SetActive(false);
        
        _typePromo = type;
        _indexBonus = SaveGame._this.dataSaveDetail._dailyFlow._indexBonus;
        if (type != PromotionConfig.Promotion.None)
            GetReward(type, _indexBonus);
        
        // Runs for every type, None included, using the time span GameManagerConrol returns for
        // this promotion.
        UpdateTimeCoolDown(GameManagerConrol.Instance.GetTimeSpan(_typePromo));
    }

    private IEnumerator DisplayLine()
    {
        yield return null;
        var _w = _worthPrice.GetComponent<RectTransform>().sizeDelta.x;
        _worthLine.gameObject.SetActive(true);
        _worthLine.sizeDelta = new Vector2(_w - 15, 3);
    }
    
    private void GetReward(PromotionConfig.Promotion type, int indexBonus)
    {
        if (type == PromotionConfig.Promotion.None)
        {
            return;
        }
        // Promotion details are indexed by the enum's integer value, so the configured list has to
        // follow the enum's order.
        PromotionConfig.PromotionDetail _detail = PromotionConfig.Instance._promotionDetail[(int) type];
        // The fallback prices are the listed price with a dollar sign and a discounted figure from
        // PromotionConfig.ConvertPrice using the percent off.
        _strPrice.text = "$" + _detail._price;
        var _priceDiscount = "$" + PromotionConfig.ConvertPrice(_detail._price, _detail._percentOFF);
        var _meta = IAPPurchasing._this.GetProductMetaData(_detail._storeID);
        // When the store returns metadata for this product, its localized price replaces the
        // fallback and IAPPurchasing derives the discounted figure from it.
        if (_meta != null)
        {   
            _strPrice.text = _meta.localizedPriceString;
            _priceDiscount = IAPPurchasing._this.ConvertPrice(_meta, _detail._percentOFF);
        }
        
        _lineBonus.gameObject.SetActive(true);
        _worthRect.gameObject.SetActive(true);
        _worthPrice.text = "(" + _priceDiscount + ")";
        StartCoroutine(DisplayLine());
        // This is only a starting value. Each GetMainValueRewardPromo or GetBonusValueRewardPromo
        // call overwrites it through its out parameter, so every check below reads the type from
        // the most recent call.
        var typeReward = RewardDesign.RewardPromo.Coin;
        if (type == PromotionConfig.Promotion.Best_Seller)
        {
            var _string_1 = new StringBuilder();
            var _string_2 = new StringBuilder();
            var _string_3 = new StringBuilder();
            
            // Fills three rows from main reward slots 1, 2 and 3. Each row gets an amount
            // formatted with "n0" (12500 becomes "12,500" under an English culture), an atlas
            // sprite, a label, and the sheet description with any {0} in it turned into a line
            // break.
            _bestSeller.gameObject.SetActive(true);
            //row 1
            //value
            _bestSeller._bestRewardValue_1.text = RewardDesign.GetMainValueRewardPromo(_typePromo, 1, out typeReward).ToString("n0");
            //icon
            _bestSeller._bestRewardIcon_1.sprite = GetSpriteItem(typeReward);
            //name
            _bestSeller._bestRewardName_1.text = GetNameReward(typeReward);
            //des
            _string_1.AppendFormat(GetDesReward(typeReward), "\n");
            _bestSeller._bestRewardDes_1.text = _string_1.ToString();
            // Coin and Star rows show only their amount and icon, so the label and description are
            // hidden.
            if (typeReward == RewardDesign.RewardPromo.Coin || typeReward == RewardDesign.RewardPromo.Star)
            {
                _bestSeller._bestRewardName_1.gameObject.SetActive(false);
                _bestSeller._bestRewardDes_1.gameObject.SetActive(false);
            }

            //row 2
            _bestSeller._bestRewardValue_2.text = RewardDesign.GetMainValueRewardPromo(_typePromo, 2, out typeReward).ToString("n0");
            //icon
            _bestSeller._bestRewardIcon_2.sprite = GetSpriteItem(typeReward);
            //name
            _bestSeller._bestRewardName_2.text = GetNameReward(typeReward);
            //des
            _string_2.AppendFormat(GetDesReward(typeReward), "\n");
            _bestSeller._bestRewardDes_2.text = _string_2.ToString();
            if (typeReward == RewardDesign.RewardPromo.Coin || typeReward == RewardDesign.RewardPromo.Star)
            {
                _bestSeller._bestRewardName_2.gameObject.SetActive(false);
                _bestSeller._bestRewardDes_2.gameObject.SetActive(false);
            }

            //row 3
            _bestSeller._bestRewardValue_3.text = RewardDesign.GetMainValueRewardPromo(_typePromo, 3, out typeReward).ToString("n0");
            //icon
            _bestSeller._bestRewardIcon_3.sprite = GetSpriteItem(typeReward);
            //name
            _bestSeller._bestRewardName_3.text = GetNameReward(typeReward);
            //des
            _string_3.AppendFormat(GetDesReward(typeReward), "\n");
            _bestSeller._bestRewardDes_3.text = _string_3.ToString();
            if (typeReward == RewardDesign.RewardPromo.Coin || typeReward == RewardDesign.RewardPromo.Star)
            {
                _bestSeller._bestRewardName_3.gameObject.SetActive(false);
                _bestSeller._bestRewardDes_3.gameObject.SetActive(false);
            }

            // The offered character comes from bonus slot 1 rather than _indexBonus and is stored
            // on HudController with the skin reset to 0. The same index picks the character's name
            // from the character sheet.
            HudController.Instance._charOffer =
                RewardDesign.GetBonusValueRewardPromo(_typePromo, 1, out typeReward);
            HudController.Instance._skinOffer = 0;
            
            _bestSeller._characterName.text = $"Character {GameDesign.Instance._FileSkyDance_Character._SheetCharacter._propertyDetail[HudController.Instance._charOffer].name}";
            
        }
        else if (type == PromotionConfig.Promotion.Remove_Ads)
        {
            // The remove-ads offer shows only its own panel and hides the bonus line.
            _removeAds.gameObject.SetActive(true);
            _lineBonus.gameObject.SetActive(false);
        }
        else if (type == PromotionConfig.Promotion.Collector_Pack)
        {
            var _string_1 = new StringBuilder();
            var _string_2 = new StringBuilder();
            var _string_3 = new StringBuilder();
            
            // Slots 1 and 2 fill the two label and description rows, and the bonus row then uses
            // the reward at _indexBonus.
            _collectorPack.gameObject.SetActive(true);
            
            var value = RewardDesign.GetMainValueRewardPromo(_typePromo, 1, out typeReward);
            
            //name
            _collectorPack._rewardName_1.text = GetNameReward(typeReward);
            //des
            _string_1.AppendFormat(GetDesReward(typeReward), "\n");
            _collectorPack._rewardDes_1.text = _string_1.ToString();

            var value_2 = RewardDesign.GetMainValueRewardPromo(_typePromo, 2, out typeReward);

            //name
            _collectorPack._rewardName_2.text = GetNameReward(typeReward);
            //des
            _string_2.AppendFormat(GetDesReward(typeReward), "\n");
            _collectorPack._rewardDes_2.text = _string_2.ToString();
            _collectorPack._bonusValue.text = RewardDesign.GetBonusValueRewardPromo( _typePromo, _indexBonus, out typeReward).ToString("n0");

            // The bonus row is shown only when IsValidRewardPromo accepts the bonus type.
            // Otherwise the row's texts are cleared and its pieces are hidden along with the bonus
            // line.
            if (RewardDesign.IsValidRewardPromo((int)typeReward))
            {    
                _collectorPack._rectReward.gameObject.SetActive(true);
                _lineBonus.gameObject.SetActive(true);
                _collectorPack._bonusIcon.gameObject.SetActive(true);
                _collectorPack._bonusIcon.sprite = GetSpriteItem(typeReward);
                _collectorPack._bonusName.text = GetNameReward(typeReward);
                _string_3.AppendFormat(GetDesReward(typeReward), " ");
                _collectorPack._bonusDes.text = _string_3.ToString();
                _collectorPack._rectDes.gameObject.SetActive(true);
                // The bonus background is black at alpha 50/255 (about 0.2). Coin and Star make it
                // fully transparent and hide the description box.
                Color _color = Color.black;
                _color.a = 50f / 255f;
                if (typeReward == RewardDesign.RewardPromo.Coin 
                    || typeReward == RewardDesign.RewardPromo.Star)
                {
                    _collectorPack._rectDes.gameObject.SetActive(false);
                    _color.a = 0;
                }
                _collectorPack._rectReward.color = _color;
            }
            else
            {
                _lineBonus.gameObject.SetActive(false);
                _collectorPack._rectDes.gameObject.SetActive(false);
                _collectorPack._bonusValue.text = string.Empty;
                _collectorPack._bonusIcon.gameObject.SetActive(false);
                _collectorPack._bonusName.text = string.Empty;
                _collectorPack._rectReward.gameObject.SetActive(false);
            }
        }
        else
        {
            var _string_1 = new StringBuilder();
            var _string_2 = new StringBuilder();
            
            
            // Every other promotion uses the boost panel, with one main reward from slot 1 and one
            // bonus from _indexBonus.
            _promotion.gameObject.SetActive(true);
            //value
            _promotion._rewardValue_1.text = RewardDesign.GetMainValueRewardPromo(_typePromo, 1, out typeReward).ToString("n0");
            //icon
            _promotion._rewardIcon_1.sprite = GetSpriteItem(typeReward);
            //name
            _promotion._rewardName_1.text = GetNameReward(typeReward);
            //des
            _string_1.AppendFormat(GetDesReward(typeReward), " ");
            _promotion._rewardDes_1.text = _string_1.ToString();
            
            // The description box is shown by default and hidden for Coin and Star. For other
            // types it keeps its y and moves to a set x: Slo-mo 14, magnet and head start 0, star
            // doubler and coin tripler 22, score doubler 140. Unlisted types keep their previous
            // x.
            _promotion._posDes.gameObject.SetActive(true);
            if (typeReward == RewardDesign.RewardPromo.Coin 
                || typeReward == RewardDesign.RewardPromo.Star)
            {
                _promotion._posDes.gameObject.SetActive(false);
            }
            else  if (typeReward == RewardDesign.RewardPromo.Slo_mo)
            {
                _promotion._posDes.localPosition =
                    new Vector3(14, _promotion._posDes.localPosition.y);
            }else  if (typeReward == RewardDesign.RewardPromo.Coin_magnet
                      ||typeReward == RewardDesign.RewardPromo.Head_start)
            {
                _promotion._posDes.localPosition =
                    new Vector3(0, _promotion._posDes.localPosition.y);
            }else  if (typeReward == RewardDesign.RewardPromo.Star_doubler
                      ||typeReward == RewardDesign.RewardPromo.Coin_tripler)
            {
                _promotion._posDes.localPosition =
                    new Vector3(22, _promotion._posDes.localPosition.y);
            }else  if (typeReward == RewardDesign.RewardPromo.Score_doubler)
            {
                _promotion._posDes.localPosition =
                    new Vector3(140, _promotion._posDes.localPosition.y);
            }

            // Handles the bonus the same way as the collector pack: valid types show icon, label
            // and description on a 50/255 black background, Coin and Star get a transparent
            // background with no description, and invalid types clear the row.
            _promotion._bonusValue.text = RewardDesign.GetBonusValueRewardPromo( _typePromo, _indexBonus, out typeReward).ToString("n0");
            if (RewardDesign.IsValidRewardPromo((int)typeReward))
            {
                _lineBonus.gameObject.SetActive(true);
                _promotion._bonusIcon.gameObject.SetActive(true);
                _promotion._rectReward.gameObject.SetActive(true);
                _promotion._bonusIcon.sprite = GetSpriteItem(typeReward);
                _promotion._bonusName.text = GetNameReward(typeReward);
                _string_2.AppendFormat(GetDesReward(typeReward), " ");
                _promotion._bonusDes.text = _string_2.ToString();
                _promotion._rectDes.gameObject.SetActive(true);
                Color _color = Color.black;
                _color.a = 50f / 255f;
                if (typeReward == RewardDesign.RewardPromo.Coin 
                    || typeReward == RewardDesign.RewardPromo.Star)
                {
                    _promotion._rectDes.gameObject.SetActive(false);
                    _color.a = 0;
                }
                _promotion._rectReward.color = _color;
            }
            else
            {
                _lineBonus.gameObject.SetActive(false);
                _promotion._bonusValue.text = string.Empty;
                _promotion._bonusIcon.gameObject.SetActive(false);
                _promotion._bonusName.text = string.Empty;
                _promotion._rectDes.gameObject.SetActive(false);
                _promotion._rectReward.gameObject.SetActive(false);
            }
            _promotion._rewardValue_1.gameObject.SetActive(true);
            // For Coin_Tripler and Star_Doubler promotions the main amount and the worth block are
            // hidden, and the description is forced visible even if the Coin/Star check above hid
            // it.
            if (_typePromo == PromotionConfig.Promotion.Coin_Tripler 
                || _typePromo == PromotionConfig.Promotion.Star_Doubler)
            {
                _promotion._posDes.gameObject.SetActive(true);
                _promotion._rewardValue_1.gameObject.SetActive(false);
                _worthRect.gameObject.SetActive(false);
            }
        }
    }

    public void UpdateTimeCoolDown(TimeSpan time)
    {
        // Each field shows its own component as two digits; TimeSpan.Hours leaves out whole days,
        // so 26 hours is shown as "02".
        _strH.text = string.Format("{0:D2}", time.Hours);
        _strM.text = string.Format("{0:D2}", time.Minutes);
        _strS.text = string.Format("{0:D2}", time.Seconds);
    }

    public string GetNamePromotion(PromotionConfig.Promotion type)
    {
        // None has no config entry, so it gets a fixed title, while other types read the name at
        // the enum's index.
        if (type == PromotionConfig.Promotion.None)
        {
            return "Special Pack";
        }

        return PromotionConfig.Instance._promotionDetail[(int)type]._name;
    }

    /// <summary>
    /// Maps each reward type to a sprite name in the atlas; a type without a case returns null.
    /// </summary>
    private Sprite GetSpriteItem(RewardDesign.RewardPromo type)
    {
        Sprite _value = null;
        switch (type)
        {
            case RewardDesign.RewardPromo.Coin:
                _value = _spriteAtlas.GetSprite("Coin");
                break;
            case RewardDesign.RewardPromo.Star:
                _value  = _spriteAtlas.GetSprite("Star");
                break;
            case RewardDesign.RewardPromo.Slo_mo:
                _value  = _spriteAtlas.GetSprite("slomo");
                break;
            case RewardDesign.RewardPromo.Coin_magnet:
                _value  = _spriteAtlas.GetSprite("coinmagnet");
                break;
            case RewardDesign.RewardPromo.Head_start:
                _value  = _spriteAtlas.GetSprite("headstart");
                break;
            case RewardDesign.RewardPromo.Score_doubler:
                _value  = _spriteAtlas.GetSprite("scoredoubler");
                break;
            case RewardDesign.RewardPromo.Coin_tripler:
                _value  = _spriteAtlas.GetSprite("cointripler");
                break;
            case RewardDesign.RewardPromo.Star_doubler:
                _value  = _spriteAtlas.GetSprite("stardoubler");
                break;
        }

        return _value;
    }

    /// <summary>
    /// Each label ends with a colon so the amount can follow it, and an unlisted type gives an
    /// empty string.
    /// </summary>
    public string GetNameReward(RewardDesign.RewardPromo type)
    {
        string _value = string.Empty;
        switch (type)
        {
            case RewardDesign.RewardPromo.Coin:
                _value  = "Coin:";
                break;
            case RewardDesign.RewardPromo.Star:
                _value  = "Star:";
                break;
            case RewardDesign.RewardPromo.Slo_mo:
                _value  = "Slo-Mo:";
                break;
            case RewardDesign.RewardPromo.Coin_magnet:
                _value  = "Coin Magnet:";
                break;
            case RewardDesign.RewardPromo.Head_start:
                _value  = "Head Start:";
                break;
            case RewardDesign.RewardPromo.Score_doubler:
                _value  = "Score Doubler:";
                break;
            case RewardDesign.RewardPromo.Coin_tripler:
                _value  = "Coin Tripler:";
                break;
            case RewardDesign.RewardPromo.Star_doubler:
                _value  = "Star Doubler:";
                break;
        }

        return _value;
    }
    
    public string GetDesReward(RewardDesign.RewardPromo type)
    {
        // Reads the Uses column of the promotion item sheet at the reward enum's integer value, so
        // the sheet's rows have to follow the enum's order; callers then use the text as a format
        // string.
        return GameDesign.Instance._FilePromotion._SheetItem_list._propertyDetail[(int)type].Uses;
    }
}
