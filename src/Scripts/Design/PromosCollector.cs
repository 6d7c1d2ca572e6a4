/*
 * Promotion card that adds nothing to the base; both of its members just call ItemPromos.
 */
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

public class PromosCollector : ItemPromos {
	public virtual void Init(PromotionConfig.Promotion type, SpriteAtlas sprite, Sprite remove)
	{
		base.Init (type, sprite, remove);
	}

	public override void OnButtonBuy()
	{
		base.OnButtonBuy ();
	}
}
