/*
 * Creates the shop HUD once under this object and opens it on each Load, choosing the starting tab
 * from the saved flows.
 */
using UnityEngine;

public class Tag_Shop : MonoBehaviour
{
	[HideInInspector]
	public HudShopNew _hudShop;
	public HudShopNew prefabHUDShop;

	public void Load()
	{
		if(_hudShop == null)
		{
			_hudShop = Instantiate(prefabHUDShop,gameObject.transform);
		}
		_hudShop.gameObject.SetActive(true);
		// Promos replaces Store when either flow is enabled.
		var tag = HudShopNew.Tag.Store;
		if(SaveGame._this.dataSaveDetail._dailyFlow.IsEnable() || SaveGame._this.dataSaveDetail._retentionFlow.IsEnable()){
			tag = HudShopNew.Tag.Promos;
		}
		_hudShop.InitShop(tag );
	}
}
