/*
 * Inspector slots for a collector pack panel: names and descriptions for two main rewards, and
 * icon, amount, name and description for one bonus.
 */
using UnityEngine;
using UnityEngine.UI;

public class CollectorPack : MonoBehaviour {

	[Header("Main")]
	public Text _rewardName_1;
	public Text _rewardDes_1;
	public Text _rewardName_2;
	public Text _rewardDes_2;

	[Header("Bonus")]
	public RectTransform _rectDes;
	public Image _rectReward;
	public Image _bonusIcon;
	public Text _bonusValue;
	public Text _bonusName;
	public Text _bonusDes;
}
