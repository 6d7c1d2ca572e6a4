/*
 * Inspector slots for a single-reward pack panel: icon, amount, name and description for the main
 * reward and for one bonus, plus layout rects.
 */
using UnityEngine;
using UnityEngine.UI;

public class BootsPack : MonoBehaviour {

	[Header("Main")]
	public Image _rewardIcon_1;
	public Text _rewardValue_1;
	public Text _rewardName_1;
	public Text _rewardDes_1;
	public RectTransform _posDes;
	public Image _rectReward;

	[Header("Bonus")]
	public RectTransform _rectDes;
	public Image _bonusIcon;
	public Text _bonusValue;
	public Text _bonusName;
	public Text _bonusDes;
}
