/*
 * Promotion card with three reward slots, each showing an amount and its icon.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class PromosBestSeller : ItemPromos {

	public Image _icon_1;
	public Image _icon_2;
	public Image _icon_3;

	public Text _value_1;
	public Text _value_2;
	public Text _value_3;

	/// <summary>
	/// Declared virtual, not override, so it hides ItemPromos.Init and runs only when called
	/// through this type. It fills the base card first.
	/// </summary>
	public virtual void Init(PromotionConfig.Promotion type, SpriteAtlas sprite, Sprite remove)
	{
		base.Init (type, sprite, remove);

		RewardDesign.RewardPromo typereward = RewardDesign.RewardPromo.Coin;

		// Slot n shows reward n, and the out value picks its icon.
		_value_1.text = RewardDesign.GetMainValueRewardPromo (_typePromo, 1, out typereward).ToString("n0");
		_icon_1.sprite = ItemPromos.GetSpriteItem (typereward, sprite);
		_icon_1.SetNativeSize ();

		_value_2.text = RewardDesign.GetMainValueRewardPromo (_typePromo, 2, out typereward).ToString("n0");
		_icon_2.sprite = ItemPromos.GetSpriteItem (typereward, sprite);
		_icon_2.SetNativeSize ();

		_value_3.text = RewardDesign.GetMainValueRewardPromo (_typePromo, 3, out typereward).ToString("n0");
		_icon_3.sprite = ItemPromos.GetSpriteItem (typereward, sprite);
		_icon_3.SetNativeSize ();
	}

	public override void OnButtonBuy()
	{
		base.OnButtonBuy ();
	}
}
