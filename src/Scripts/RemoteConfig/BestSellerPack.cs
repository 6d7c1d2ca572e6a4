/*
 * Inspector slots for a best-seller pack panel: icon, amount, name and description texts for three
 * rewards, plus a character name text under the bonus header.
 */
using UnityEngine;
using UnityEngine.UI;

public class BestSellerPack : MonoBehaviour {

	[Header("Main")]
	public Image _bestRewardIcon_1;
	public Image _bestRewardIcon_2;
	public Image _bestRewardIcon_3;

	public Text _bestRewardValue_1;
	public Text _bestRewardValue_2;
	public Text _bestRewardValue_3;

	public Text _bestRewardName_1;
	public Text _bestRewardName_2;
	public Text _bestRewardName_3;

	public Text _bestRewardDes_1;
	public Text _bestRewardDes_2;
	public Text _bestRewardDes_3;

	[Header("Bonus")]
	public Text _characterName;
}
