/*
 * Shop panel for one upgradable power-up, chosen by _type and laid out as a row of level buttons.
 * LoadPower reads the saved level and styles every button: owned levels show "LV. n" (the last
 * shows "Complete"), the next level is interactable and shows its price, and higher levels are
 * dimmed. It also builds the description from the sheet's template and the value at the current
 * level. OnClickButtonLevel stores the clicked level, checks currentCoin against that level's
 * price, and opens either an Upgrade_Power_Up confirmation or a coin popup.
 */
using UnityEngine;
using UnityEngine.UI;
using Pine.Util;

public class UpgradeInterface : MonoBehaviour {

	public Text _strName;
	public Text _strDescrip;

	public SaveGame.PowerUp.enumPowerUp _type;

	/// <summary>
	/// Each entry's array index is both its _level (set in Awake) and the row read from the design
	/// sheets. LoadPower treats the final entry as the top level.
	/// </summary>
	public SkillLvlInterface[] _listSkill = new SkillLvlInterface[10];

	/// <summary>
	/// Set on every accepted tap before the dialog opens, so whatever handles the dialog can read
	/// which level was chosen.
	/// </summary>
	[HideInInspector]
	public int _lvlUpgrade;

	void Awake()
	{
		// The prefab's level buttons, one per level of the design sheet (0..9): each of its level.
		for (int i = 0; i < _listSkill.Length; i++) _listSkill[i]._level = i;
	}

	public void OnClickButtonLevel(SkillLvlInterface lvl)
	{

		if (HudController.Instance._canTouchShop) {
			HudController.Instance._canTouchShop = false;
			CharacterSoundPlay._this.PlaySoundButton ();

			bool touchUpgrade = false;

			_lvlUpgrade = lvl._level;

			string strName = string.Empty;
			string question = string.Empty;

			// coin is filled even when the player can't afford it, so the coin popup shows the
			// price. If _type matches none of the four branches, coin stays 0 and the popup gets
			// 0.
			int coin = 0;

			if (_type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet) {
				GameDesign.FileSkyDance_Shop.SheetCoin_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail [lvl._level];

				coin = detail.coin_price;

				// Upgrades are paid from currentCoin, unlike the single-use items, which check
				// _star.
				if (SaveGame._this.dataSaveDetail.currentCoin >= detail.coin_price) {
					touchUpgrade = true;
					strName = "Upgrade Coin Magnet";
					// Example: with a price of 5000, this reads "Are you sure you want to upgrade
					// coin magnet? This cost 5,000 coins."
					question = "Are you sure you want to " + strName.ToLower () + "? " +
					"This cost " + detail.coin_price.ToString ("n0") + " coins.";
				} 

			} else if (_type == SaveGame.PowerUp.enumPowerUp.Star_Magnet) {
				GameDesign.FileSkyDance_Shop.SheetStar_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail [lvl._level];

				coin = detail.coin_price;

				if (SaveGame._this.dataSaveDetail.currentCoin >= detail.coin_price) {
					touchUpgrade = true;
					strName = "Upgrade Trophy Magnet";
					question = "Are you sure you want to " + strName.ToLower () + "? " +
					"This cost " + detail.coin_price.ToString ("n0") + " coins.";
				} 

			} else if (_type == SaveGame.PowerUp.enumPowerUp.Timeshift) {
				GameDesign.FileSkyDance_Shop.SheetTimeshift.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail [lvl._level];

				coin = detail.coin_price;

				if (SaveGame._this.dataSaveDetail.currentCoin >= detail.coin_price) {
					touchUpgrade = true;
					strName = "Upgrade Slo-Mo";
					question = "Are you sure you want to " + strName.ToLower () + "? " +
					"This cost " + detail.coin_price.ToString ("n0") + " coins.";
				} 

			} else if (_type == SaveGame.PowerUp.enumPowerUp.Head_Start) {
				GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail [lvl._level];

				coin = detail.coin_price;

				if (SaveGame._this.dataSaveDetail.currentCoin >= detail.coin_price) {
					touchUpgrade = true;
					strName = "Upgrade Head Start";
					question = "Are you sure you want to " + strName.ToLower () + "? " +
					"This cost " + detail.coin_price.ToString ("n0") + " coins.";
				} 
			}



			DialogInterface.BoxConfig boxConfig = new DialogInterface.BoxConfig (650, 380, 28, 25, new Color (0f,0f,0f, StaticFunction.GetValueColor (50)));

			if (touchUpgrade) {
				HudController.Instance.InitDialog (Dialog.TypeDialog.Upgrade_Power_Up, strName, question, boxConfig, this, true, true, "No", "Yes");
			} else {

				HudController.Instance.PopupDialogCoin(coin);
			}
		}
	}

	public void LoadPower()
	{

		Color c1 = Color.white;
		c1.a = StaticFunction.GetValueColor (50);

		Color c2 = Color.white;
		c2.a = StaticFunction.GetValueColor (50);

		Color c3 = Color.black;
		c3.a = StaticFunction.GetValueColor (70);

		// Example: a saved level of 2 makes buttons 0–2 owned, button 3 purchasable and buttons 4
		// onward locked.
		int lvl = SaveGame._this.dataSaveDetail._listPowerUp [(int)_type]._level;

		for (int i = 0; i < _listSkill.Length; i++) {
			if (i <= lvl) {
				if (_listSkill [i]._line != null) {
					// The owned button's _line object is destroyed and the reference nulled, so
					// later LoadPower passes skip it through the null check.
					Destroy (_listSkill [i]._line);
					_listSkill [i]._line = null;
				}

				_listSkill [i]._board.GetComponent<Image> ().color = c1;

				_listSkill [i]._btLVL.interactable = false;

			
				_listSkill [i]._rectCoin.gameObject.SetActive (false);

				_listSkill [i]._strUpgrade.gameObject.SetActive (false);

				_listSkill [i]._strText.gameObject.SetActive (true);

				_listSkill [i]._strText.color = Color.white;

				_listSkill [i]._strText.fontSize = 25;

				if (i == (_listSkill.Length - 1)) {
					_listSkill [i]._strText.text = "Complete";
					_listSkill [i]._strText.fontSize = 20;
				} else {
					// Levels display one-based, so index 0 reads "LV. 1".
					_listSkill [i]._strText.text = "LV. " + (i + 1).ToString ();
				}
			} else if (i == (lvl + 1)) {

				// Only this branch sets interactable to true, so the player can buy just the next
				// level in sequence.
				_listSkill [i]._line.SetActive (true);

				_listSkill [i]._board.GetComponent<Image> ().color = c2;

				_listSkill [i]._btLVL.interactable = true;


				_listSkill [i]._rectCoin.gameObject.SetActive (true);
				_listSkill [i]._strText.gameObject.SetActive (true);
				_listSkill [i]._strUpgrade.gameObject.SetActive (true);

				_listSkill [i]._strText.color = Color.white;

				int coin = 0;
				if (_type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet) {
					// Prices are read from row i, the same row OnClickButtonLevel reads when this
					// button is clicked.
					GameDesign.FileSkyDance_Shop.SheetCoin_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail [i];

					coin = detail.coin_price;
				} else if (_type == SaveGame.PowerUp.enumPowerUp.Star_Magnet) {
					GameDesign.FileSkyDance_Shop.SheetStar_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail [i];

					coin = detail.coin_price;
				} else if (_type == SaveGame.PowerUp.enumPowerUp.Timeshift) {
					GameDesign.FileSkyDance_Shop.SheetTimeshift.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail [i];

					coin = detail.coin_price;
				} else if (_type == SaveGame.PowerUp.enumPowerUp.Head_Start) {
					GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail [i];

					coin = detail.coin_price;
				}

				_listSkill [i]._strText.text = coin.ToString ("n0");

				_listSkill [i]._strText.fontSize = 20;

				// Seven-digit prices such as "1,000,000" drop to font size 17 to fit.
				if (coin > 999999) {

					_listSkill [i]._strText.fontSize = 17;
				}

			} else {

				_listSkill [i]._line.SetActive (false);

				_listSkill [i]._board.GetComponent<Image> ().color = c3;

				_listSkill [i]._btLVL.interactable = false;

			

				_listSkill [i]._rectCoin.gameObject.SetActive (false);
				_listSkill [i]._strUpgrade.gameObject.SetActive (false);

				// A locked last button keeps a greyed "MAX" label; other locked buttons hide their
				// text.
				if (i == (_listSkill.Length - 1)) {
					_listSkill [i]._strText.gameObject.SetActive (true);
					_listSkill [i]._strText.color = new Color (0.9f, 0.9f, 0.9f, 0.7f);

					_listSkill [i]._strText.text = "MAX";

					_listSkill [i]._strText.fontSize = 20;
				} else {
					_listSkill [i]._strText.gameObject.SetActive (false);
				}

			}

		}

		//Description
		_strName.text = GameDesign.Instance._FileSkyDance_Shop._SheetPower_Up_Description._propertyDetail[(int)_type].name;

		System.Text.StringBuilder strBuilder = new System.Text.StringBuilder ();

		// The value comes from the row at the current level lvl and is substituted into the desc
		// template with AppendFormat.
		if (_type == SaveGame.PowerUp.enumPowerUp.Coin_Magnet) {
			GameDesign.FileSkyDance_Shop.SheetCoin_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetCoin_Magnet._propertyDetail [lvl];

			strBuilder.AppendFormat (GameDesign.Instance._FileSkyDance_Shop._SheetPower_Up_Description._propertyDetail [(int)_type].desc,detail.value.ToString());
		} else if (_type == SaveGame.PowerUp.enumPowerUp.Star_Magnet) {
			GameDesign.FileSkyDance_Shop.SheetStar_Magnet.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetStar_Magnet._propertyDetail [lvl];

			// Star_Magnet's value is scaled by 100 before formatting, e.g. 0.25 is shown as "25".
			strBuilder.AppendFormat (GameDesign.Instance._FileSkyDance_Shop._SheetPower_Up_Description._propertyDetail [(int)_type].desc,(detail.value*100f).ToString());
		} else if (_type == SaveGame.PowerUp.enumPowerUp.Timeshift) {
			GameDesign.FileSkyDance_Shop.SheetTimeshift.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetTimeshift._propertyDetail [lvl];

			strBuilder.AppendFormat (GameDesign.Instance._FileSkyDance_Shop._SheetPower_Up_Description._propertyDetail [(int)_type].desc,detail.value.ToString());
		} else if (_type == SaveGame.PowerUp.enumPowerUp.Head_Start) {
			GameDesign.FileSkyDance_Shop.SheetHead_Start.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetHead_Start._propertyDetail [lvl];

			strBuilder.AppendFormat (GameDesign.Instance._FileSkyDance_Shop._SheetPower_Up_Description._propertyDetail [(int)_type].desc,detail.value.ToString());
		}

		_strDescrip.text = strBuilder.ToString ();

	}

}
