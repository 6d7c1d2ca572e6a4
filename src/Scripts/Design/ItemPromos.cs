/*
 * Base card for a timed promotion offer. Init fills the name, price, struck-through worth price
 * and countdown from PromotionConfig and store metadata. OnButtonBuy hands the promotion to
 * HudController's dialog, and subclasses add reward icons through GetSpriteItem.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;
using UnityEngine.Purchasing;
using Pine.Unity;

public class ItemPromos : MonoBehaviour{

	public PromotionConfig.Promotion _typePromo;
	public Text _h;
	public Text _m;
	public Text _s;

	public string _storeID;

	public Text _txtPrice;
	public Text _txtWorth;
	public Text _namePack;

	public RectTransform _rectWorth;
	public RectTransform _line;

	public virtual void Init(PromotionConfig.Promotion type, SpriteAtlas sprite, Sprite remove)
	{
		_typePromo = type;

		// The enum value is used as the list index, so the enum order must match PromotionConfig's
		// list.
		PromotionConfig.PromotionDetail detail = PromotionConfig.Instance._promotionDetail [(int)type];

		_namePack.text = detail._name;

		_storeID = detail._storeID;
		_txtPrice.text = "$" + detail._price;
		// Fallback when store metadata is missing: "$" plus the config price, with the worth price
		// computed from the config price and its percent off.
		string price = "$" + PromotionConfig.ConvertPrice (detail._price, detail._percentOFF);
		ProductMetadata product = IAPPurchasing._this.GetProductMetaData (_storeID);
		// Store metadata, when present, replaces both prices with localized strings.
		if (product != null) 
		{
			_txtPrice.text = product.localizedPriceString;
			price = IAPPurchasing._this.ConvertPrice (product, detail._percentOFF);
		}
		_txtWorth.text = "(" + price + ")";
		// These two promotions show no worth price.
		if (type == PromotionConfig.Promotion.Coin_Tripler || type == PromotionConfig.Promotion.Star_Doubler) 
		{
			_rectWorth.gameObject.SetActive (false);
		}

		UpdateTimeCoolDown (GameManagerConrol.Instance.GetTimeSpan (_typePromo));
	}

	void Update()
	{
		// Each frame the strike line is fitted to the worth text's width minus 15; a width of 115
		// gives a 100 × 3 line.
		float fontsize = _txtWorth.GetComponent<RectTransform> ().sizeDelta.x;
		_line.gameObject.SetActive (true);
		_line.sizeDelta = new Vector2 (fontsize - 15, 3);
	}

	public virtual void OnButtonBuy()
	{
		HudController.Instance._typePromo = this._typePromo;
		// Stores the promotion on HudController first, then opens the Promotion dialog with No and
		// Yes buttons.
		HudController.Instance.InitDialog (Dialog.TypeDialog.Promotion, string.Empty, string.Empty, null, null, false, false, "No", "Yes");
	}

	public static Sprite GetSpriteItem(RewardDesign.RewardPromo type, SpriteAtlas _spriteAtlas)
	{
		// A reward type with no case below returns this new sprite, not null.
		Sprite sprite = new Sprite ();
		switch (type) 
		{
		case RewardDesign.RewardPromo.Coin:
			sprite = _spriteAtlas.GetSprite ("Coin");
			break;
		case RewardDesign.RewardPromo.Star:
			sprite = _spriteAtlas.GetSprite ("Star");
			break;
		case RewardDesign.RewardPromo.Slo_mo:
			sprite = _spriteAtlas.GetSprite ("slomo");
			break;
		case RewardDesign.RewardPromo.Coin_magnet:
			sprite = _spriteAtlas.GetSprite ("coinmagnet");
			break;
		case RewardDesign.RewardPromo.Head_start:
			sprite = _spriteAtlas.GetSprite ("headstart");
			break;
		case RewardDesign.RewardPromo.Score_doubler:
			sprite = _spriteAtlas.GetSprite ("scoredoubler");
			break;
		case RewardDesign.RewardPromo.Coin_tripler:
			sprite = _spriteAtlas.GetSprite ("cointripler");
			break;
		case RewardDesign.RewardPromo.Star_doubler:
			sprite = _spriteAtlas.GetSprite ("stardoubler");
			break;
		}

		return sprite;
	}

	public void UpdateTimeCoolDown(System.TimeSpan time)
	{
		// D2 pads each value to two digits. TimeSpan.Hours drops whole days, so 1 day 2 h 5 m 9 s
		// shows as 02:05:09.
		this._h.text = string.Format ("{0:D2}", time.Hours);
		this._m.text = string.Format ("{0:D2}", time.Minutes);
		this._s.text = string.Format ("{0:D2}", time.Seconds);
	}
}
