/*
 * Promotion card with one reward slot showing an amount and its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class PromosBoostsPack : ItemPromos {

	public Image _icon_1;

	public Text _value_1;

	/// <summary>
	/// Hides ItemPromos.Init rather than overriding it, so it runs only when called through this
	/// type.
	/// </summary>
	public virtual void Init(PromotionConfig.Promotion type, SpriteAtlas sprite, Sprite remove)
	{
		base.Init (type, sprite, remove);

		RewardDesign.RewardPromo typereward = RewardDesign.RewardPromo.Coin;

		_value_1.text = RewardDesign.GetMainValueRewardPromo (_typePromo, 1, out typereward).ToString("n0");
		_icon_1.sprite = ItemPromos.GetSpriteItem (typereward, sprite);
		_icon_1.SetNativeSize ();
	}

	public override void OnButtonBuy()
	{
		base.OnButtonBuy ();
	}
}
