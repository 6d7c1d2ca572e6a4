/*
 * A data-only shop entry holding inspector-linked texts for the IAP and skip-quest layouts, its
 * buy button, a canvas group and config values.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudShopItem : MonoBehaviour
{
	public enum enumTypeShop
	{
		IAP,
		SingleUse,
		Other
	}

	[Header("IAP shop")]
	public Text TitleText;

	public Text ValueText;

	public Text PriceText;

	[Header("Skip quest")]
	public Text QuestText;

	public Text QuestPercent;

	public Text QuestCoin;

	public Image QuestCoinImage;

	[Header("Config")]
	public enumTypeShop typeShop;

	public int DesignIndex;

	public Button ButtonBuy;

	[HideInInspector]
	public int CoinSkipQuest;

	public CanvasGroup BoxGL;
}
