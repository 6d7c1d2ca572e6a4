/*
 * Promotion card with one icon, taken from the first reward or, for Remove_Ads, from the passed
 * sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.U2D;

public class PromosRemove : ItemPromos {

	public Image _icon;

	public virtual void Init(PromotionConfig.Promotion type, SpriteAtlas sprite, Sprite remove)
	{
		base.Init (type, sprite, remove);

		RewardDesign.RewardPromo typereward = RewardDesign.RewardPromo.Coin;

		// Called only for the reward type it writes to typereward; the returned amount is
		// discarded.
		RewardDesign.GetMainValueRewardPromo (_typePromo, 1, out typereward).ToString("n0");
		_icon.sprite = ItemPromos.GetSpriteItem (typereward, sprite);

		if (type == PromotionConfig.Promotion.Remove_Ads) 
		{
			_icon.sprite = remove;
			_icon.transform.localScale = new Vector3 (1, 1, 1);
		}

		_icon.SetNativeSize ();
	}

	public override void OnButtonBuy()
	{
		base.OnButtonBuy ();
	}
}
