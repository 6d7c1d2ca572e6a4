/*
 * Lets the player buy a chosen quantity of one single-use boost with stars. InitHud must run
 * first: it resets the quantity to 1, shows the icon button for the given boost type, and hides
 * the buy and arrow buttons when the shop sheet's unit price is zero. Arrow clicks and
 * press-and-hold move the quantity between 1 and 100, and ChangeProgress then refreshes the price
 * and count labels. Holding an arrow runs a coroutine that steps at shrinking intervals, then
 * hands over to Update for one step per frame until release. Buying either deducts stars and adds
 * to the saved boost count, or opens a shortage popup.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class HudBuyBoost : MonoBehaviour {
	public Button buttonArrowRight;
	public Button buttonArrowLeft;
	public Button buttonBuy;
	public Button buttonHeadStart;
	public Button buttonDoubleScore;
	public Image boostImg;
	public Image _iconHeadStart;
	public Image _iconDoubleScore;
	public Text headStartNumber;
	public Text doubleScoreNumber;
	public Text _strPrice;

	/// <summary>
	/// Selected quantity, kept within 1..100 by the arrow handlers; every price shown or charged is
	/// coin_price times this value.
	/// </summary>
	int _boostBuy = 1;

	SingleUseInterface.TypeSingleUse _currentType;
	bool _pointerUpRightArrow;
	bool _pointerUpLeftArrow;
	/// <summary>
	/// Set only when a hold lasts through the whole coroutine ramp; Update then steps once per
	/// frame until the pointer-up handler clears it.
	/// </summary>
	bool _pointerDownRightArrow;
	bool _pointerDownLeftArrow;

	void Update(){
		if(_pointerDownRightArrow){
			OnButtonArrowRightClick();
		}
		if(_pointerDownLeftArrow){
			OnButtonArrowLeftClick();
		}
	}

	public void InitHud(SingleUseInterface.TypeSingleUse boostType){
		_boostBuy = 1;
		_currentType = boostType;
		if(_currentType == SingleUseInterface.TypeSingleUse.HeadStart){
			buttonHeadStart.gameObject.SetActive(true);
			buttonDoubleScore.gameObject.SetActive(false);
		}else if(_currentType == SingleUseInterface.TypeSingleUse.DoubleScore){
			buttonHeadStart.gameObject.SetActive(false);
			buttonDoubleScore.gameObject.SetActive(true);
		}
		headStartNumber.text = _boostBuy.ToString("n0");
		doubleScoreNumber.text = _boostBuy.ToString("n0");

		Color iconColor = Color.white;
		_iconHeadStart.color = iconColor;
		_iconDoubleScore.color = iconColor;

		buttonBuy.gameObject.SetActive(true);

		Debug.Log("InitDialog. Current type: " + _currentType.ToString());
		var boostProperty = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_currentType];
		var starPrice = boostProperty.coin_price * _boostBuy;
		Debug.Log("Star price: "+ starPrice.ToString());
		// With a zero unit price, buying and quantity changes are both hidden.
		if(starPrice == 0){
			buttonBuy.gameObject.SetActive(false);
			buttonArrowRight.gameObject.SetActive(false);
			buttonArrowLeft.gameObject.SetActive(false);
		}else if(starPrice > 0){
			_strPrice.text = starPrice.ToString("n0");
			buttonBuy.gameObject.SetActive(true);
			buttonArrowLeft.gameObject.SetActive(true);
			buttonArrowRight.gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// The argument is only logged; price and count come from _boostBuy. The count label updated is
	/// the one whose boost button InitHud left active.
	/// </summary>
	public void ChangeProgress(int boostNumber){
		Debug.Log("Current boost number: " + boostNumber.ToString());
		var boostProperty = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_currentType];
		var starPrice = boostProperty.coin_price * _boostBuy;
		_strPrice.text = starPrice.ToString("n0");
		if(buttonHeadStart.IsActive()){
			headStartNumber.text = _boostBuy.ToString("n0");
		}else if(buttonDoubleScore.IsActive()){
			doubleScoreNumber.text = _boostBuy.ToString("n0");
		}
	}

	public void OnButtonArrowRightClick(){
		Debug.Log("HUDBUYBOOST ARROW RIGHT CLICKED");
		// At the cap a click leaves the value at 100 but still refreshes the labels.
		if(_boostBuy < 100){
			_boostBuy ++;
		}
		ChangeProgress(_boostBuy);
	}

	public void OnButtonArrowLeftClick(){
		Debug.Log("HUDBUYBOOST ARROW LEFT CLICKED");
		if(_boostBuy > 1){
			_boostBuy --;
		}
		ChangeProgress(_boostBuy);
	}

	public void OnPointerDownArrowRightBoost(){
		Debug.Log("OnPointerDownArrowRightBoost");
		_pointerUpRightArrow = false;
		// If per-frame repeating is already on, no second ramp coroutine is started.
		if(!_pointerDownRightArrow){
			StartCoroutine("WaitArrowRightBoost");
		}
	}

	public void OnPointerUpArrowRightBoost(){
		Debug.Log("OnPointerUpArrowRightBoost");
		_pointerDownRightArrow = false;
		_pointerUpRightArrow = true;
		// Stopping by string name matches the string-named start, which cancels any ramp still in
		// progress.
		StopCoroutine("WaitArrowRightBoost");
	}

	public void OnPointerDownArrowLeftBoost(){
		Debug.Log("OnPointerDownArrowLeftBoost");
		_pointerUpLeftArrow = false;
		if(!_pointerDownLeftArrow){
			StartCoroutine("WaitArrowLeftBoost");
		}
	}

	public void OnPointerUpArrowLeftBoost(){
		Debug.Log("OnPointerUpArrowLeftBoost");
		_pointerDownLeftArrow = false;
		_pointerUpLeftArrow = true;
		StopCoroutine("WaitArrowLeftBoost");
	}

	/// <summary>
	/// A hold gives one step after 0.2 s, 0.175 s and 0.15 s (three steps by 0.525 s), and after a
	/// further 0.125 s it switches to per-frame repeating in Update.
	/// </summary>
	IEnumerator WaitArrowRightBoost(){
		Debug.Log("WaitArrowRightBoost");
		yield return new WaitForSeconds(0.2F);
		if(!_pointerUpRightArrow){
			OnButtonArrowRightClick();
		}
		yield return new WaitForSeconds(0.175F);
		if(!_pointerUpRightArrow){
			OnButtonArrowRightClick();
		}
		yield return new WaitForSeconds(0.15F);
		if(!_pointerUpRightArrow){
			OnButtonArrowRightClick();
		}
		yield return new WaitForSeconds(0.125F);
		if(!_pointerUpRightArrow){
			_pointerDownRightArrow = true;
		}
	}

	IEnumerator WaitArrowLeftBoost(){
		Debug.Log("WaitArrowLeftBoost");
		yield return new WaitForSeconds(0.2F);
		if(!_pointerUpLeftArrow){
			OnButtonArrowLeftClick();
		}
		yield return new WaitForSeconds(0.175F);
		if(!_pointerUpLeftArrow){
			OnButtonArrowLeftClick();
		}
		yield return new WaitForSeconds(0.15F);
		if(!_pointerUpLeftArrow){
			OnButtonArrowLeftClick();
		}
		yield return new WaitForSeconds(0.125F);
		if(!_pointerUpLeftArrow){
			_pointerDownLeftArrow = true;
		}
	}

	public void OnClickButtonBuy(){
		Debug.Log("OnClickButtonBuy");
		var boostProperty = GameDesign.Instance._FileSkyDance_Shop._SheetSingle_Use._propertyDetail[(int)_currentType];
		var starPrice = boostProperty.coin_price * _boostBuy;

		// Example: coin_price 50 and quantity 3 needs at least 150 stars.
		if(SaveGame._this.dataSaveDetail._star >= starPrice)
		{
			if(_currentType == SingleUseInterface.TypeSingleUse.HeadStart){
				SaveGame._this.dataSaveDetail._numHeadStart += _boostBuy;
			}else if(_currentType == SingleUseInterface.TypeSingleUse.DoubleScore){
				SaveGame._this.dataSaveDetail._numDoubleScore += _boostBuy;
			}
			// Reset before ChangeProgress so the labels show the one-unit price and count after
			// the purchase.
			_boostBuy = 1;
			SaveGame._this.dataSaveDetail._star -= starPrice;
			ChangeProgress(_boostBuy);
			MainTopHud.Instance.UpdateCoin();
			HudController.Instance.InitDialog(Dialog.TypeDialog.Sellect_Run,"Select Boosts", string.Empty,null, null,true,true,"No","Yes");
		}else{
			// Nothing saved changes here; the popup receives the full price for the chosen
			// quantity.
			HudController.Instance.PopupDialogStar(starPrice);
		}
	}
}
