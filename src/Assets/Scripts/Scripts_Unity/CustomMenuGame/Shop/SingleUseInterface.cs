/*
 * Shop row for one single-use item, chosen by _type. LoadInfo fills the name, description and
 * price from the design-sheet row at the enum's index, then shows either "OPEN NOW" or the owned
 * count from save data. OnClickButton compares the player's _star balance with the price. If the
 * balance is too low, it opens the star popup. Otherwise it opens a Yes/No Single_Use dialog and
 * passes this row as its context.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Pine.Util;

public class SingleUseInterface : MonoBehaviour {

	/// <summary>
	/// The underlying values 0..5 index _propertyDetail, so reordering or inserting members changes
	/// which sheet row each item reads.
	/// </summary>
	public enum TypeSingleUse
	{
		Life_Stone,
		Chest,
		Timeshifft,
		CoinMagnet,
		DoubleScore,
		HeadStart,
	}

	public Text _strName;
	public Text _strDescrip;
	public Text _strValue;
	public Button _button;

	public Image _iconBT;
	public Text _strPrice;

	public TypeSingleUse _type;

	// Use this for initialization
	void Start () {

		LoadInfo();
	}

	////load info
	public void LoadInfo()
	{
		GameDesign.FileSkyDance_Shop.SheetSingle_Use.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_type];

		_strName.text = detail.name;
		_strDescrip.text = detail.desc;
		// "n0" groups thousands with no decimals, e.g. 12500 becomes "12,500" under an English
		// culture.
		_strPrice.text = detail.coin_price.ToString ("n0");

		// Life_Stone leaves _strValue as it is.
		if (_type == TypeSingleUse.Life_Stone) {
		} else if (_type == TypeSingleUse.Chest) {

			_strValue.text = "OPEN NOW";

		} else if (_type == TypeSingleUse.Timeshifft) {

			_strValue.text = "YOU HAVE: "+SaveGame._this.dataSaveDetail._numTimeShift.ToString();

		} else if (_type == TypeSingleUse.CoinMagnet) {

			_strValue.text = "YOU HAVE: "+SaveGame._this.dataSaveDetail._numActiveCoin.ToString();

		} else if (_type == TypeSingleUse.DoubleScore) {

			_strValue.text = "YOU HAVE: "+ SaveGame._this.dataSaveDetail._numDoubleScore.ToString();

		} else if (_type == TypeSingleUse.HeadStart) {

			_strValue.text = "YOU HAVE: "+SaveGame._this.dataSaveDetail._numHeadStart.ToString();
		}
	}


	public void OnClickButton()
	{

		// The flag is cleared on the first accepted tap, so repeat taps are ignored until
		// something sets it back.
		if (HudController.Instance._canTouchShop) {
			HudController.Instance._canTouchShop = false;
			CharacterSoundPlay._this.PlaySoundButton ();

			GameDesign.FileSkyDance_Shop.SheetSingle_Use.PropertyDetail detail = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_type];


			bool buy = false;
			string Title = "Warning!";
			string question = "Are you not enough coin.";

			DialogInterface.BoxConfig boxConfig = new DialogInterface.BoxConfig (650, 380, 28, 25, new Color (0f,0f,0f, StaticFunction.GetValueColor (50)));

			// Affordability is checked against _star. When _star is below coin_price, the popup
			// receives the price and no confirmation opens.
			if (SaveGame._this.dataSaveDetail._star < detail.coin_price) {
				HudController.Instance.PopupDialogStar (detail.coin_price);
			} else {
				// Life_Stone leaves buy false, so for that type no dialog is shown after the
				// balance check passes.
				if (_type == TypeSingleUse.Life_Stone) {

				} else if (_type == TypeSingleUse.Chest) {
					Title = "Open Chest";
					question = " Are you sure you want to open chest?";
					buy = true;

				} else if (_type == TypeSingleUse.Timeshifft) {
					Title = "Buy Slo-Mo";
					question = " Are you sure you want to buy Slo-Mo?";
					buy = true;

				} else if (_type == TypeSingleUse.CoinMagnet) {
					Title = "Buy Coin Magnet";
					question = " Are you sure you want to buy Coin Magnet?";
					buy = true;

				} else if (_type == TypeSingleUse.DoubleScore) {
					Title = "Buy Double Score";
					question = " Are you sure you want to buy Double Score?";
					buy = true;

				} else if (_type == TypeSingleUse.HeadStart) {
					Title = "Buy Head Start";
					question = " Are you sure you want to buy Head Start?";
					buy = true;
				} 
			}

			if (buy) {
				// This only asks for confirmation; nothing is deducted or granted in this method.
				HudController.Instance.InitDialog (Dialog.TypeDialog.Single_Use, Title, question, boxConfig, this, true, true, "No", "Yes");
			}
		}

	}
}
