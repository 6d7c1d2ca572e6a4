/*
 * One row of the store. LoadInfo fills its labels from the IAP design sheet and the saved purchase
 * state. The button starts a purchase or a restore through IAPPurchasing behind the LoadingMini
 * overlay. A successful buy only records the product ID and sets _addBuyIAP on HudController.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

using static GameDesign;
using Pine.Unity;
using UnityEngine.Purchasing;

public class ItemShopInterface : MonoBehaviour {

	public Text _strName;
	public Text _strValue;
	public Text _strPrice;
	public Text _strPurchase;

	public string _storeID;

	public void LoadInfo()
	{
		FileSkyDance_Shop.SheetIAP.PropertyDetail detail = RewardDesign.GetIAPDesgin (this._storeID);

		this._strName.text = detail.name;
		// The button is re-enabled first, so a reload also clears an earlier Purchased state.
		Button btn = this.gameObject.GetComponentInChildren<Button> ();
		if (btn != null)
			btn.interactable = true;
		// Collector and remove items show Purchased, with the button disabled and the price
		// hidden, once their save flag is set.
		if (detail.type.Equals("collector"))
		{
			if(SaveGame._this.dataSaveDetail._isCollector == true)
			{
				if (btn != null)
					btn.interactable = false;
				_strPurchase.text = "Purchased";
				_strPurchase.fontSize = 25;
				_strPrice.gameObject.SetActive (false);
			}
			else
			{
				_strPurchase.text = "Purchase";
				_strPurchase.fontSize = 20;
				_strPrice.gameObject.SetActive (true);
			}

		}
		else if (detail.type.Equals("remove"))
		{
			if(SaveGame._this.dataSaveDetail.isPremium == true)
			{
				if (btn != null)
					btn.interactable = false;
				_strPurchase.text = "Purchased";
				_strPurchase.fontSize = 25;
				_strPrice.gameObject.SetActive (false);
			}
			else
			{
				_strPurchase.text = "Purchase";
				_strPurchase.fontSize = 20;
				_strPrice.gameObject.SetActive (true);
			}
		}
		else if (detail.type.Equals("restore"))
		{
			// The restore row is hidden entirely.
			this.gameObject.SetActive (false);
		}
		else
		{
			// n0 groups thousands under the current culture; 12500 shows as "12,500" in English.
			this._strValue.text = detail.value.ToString ("n0");
		}

		if(this._strPrice != null)
		{
			// The store's localized price replaces the label only when metadata is found.
			ProductMetadata product = IAPPurchasing._this.GetProductMetaData(this._storeID);
			if(product != null)
				this._strPrice.text = product.localizedPriceString;
		}
	}

	public void OnClickButton()
	{
		// This one store ID runs a restore instead of a purchase.
		if (this._storeID.Equals ("sdn_p_1")) 
		{
			StartCoroutine (StartIAPRestore ());
		} 
		else 
		{
			StartCoroutine(StartIAPPurchase(this._storeID));
		}
	}

	IEnumerator StartIAPPurchase(string productId)
	{
		LoadingMini.Instance.SetInLoading (1f, null);
		// Polls each frame until LoadingMini clears _isLoading, then starts the purchase.
		while (LoadingMini.Instance._isLoading) 
		{
			yield return null;
		}

		IAPPurchasing._this.BuyProductID (productId,
			suscess => 
			{
				Debug.Log ("<-- StartIAPPurchase -->" + productId);
				HudController.Instance._ProductID = productId;
				HudController.Instance._addBuyIAP = true;
			},
			(suscess, reason) => 
			{
				// Only the failure callback hides the overlay here.
				LoadingMini.Instance.SetOutLoading (); 
			}
		);
	}

	IEnumerator StartIAPRestore()
	{
		LoadingMini.Instance.SetInLoading (1f, null);
		while (LoadingMini.Instance._isLoading) 
		{
			yield return null;
		}

		// Each restored product is recorded like a purchase, and per-product failures are ignored.
		// Both completion and error hide the overlay.
		IAPPurchasing._this.RestorePurchases (
			productId => 
			{
				Debug.Log ("<-- RestorePurchases -->" + productId);
				HudController.Instance._ProductID = productId;
				HudController.Instance._addBuyIAP = true;
			}, (productId,  reason) => 
			{
			}, 
			result => 
			{
				LoadingMini.Instance.SetOutLoading (); 
			}, 
			(errorMessage) => 
			{
				LoadingMini.Instance.SetOutLoading (); 
			}
		);
	}
}
