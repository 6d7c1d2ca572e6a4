/*
 * Creates the boost HUD under this object on the first Load, then reactivates and initializes it
 * on every call.
 */
using UnityEngine;

public class Tag_Boost : MonoBehaviour
{	
	[HideInInspector]
	public HudSingleUse _hudBoost;
	public HudSingleUse prefabHUDBoost;

	public void Load()
	{
		if(_hudBoost == null)
		{
			_hudBoost = Instantiate(prefabHUDBoost,gameObject.transform);
		}
		_hudBoost.gameObject.SetActive(true);
		_hudBoost.InitIn();
		// Raised 30 units on iPhone X.
		if(DeviceSpecific.IphoneX()){
			_hudBoost.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 30f);
		}
	}
}
