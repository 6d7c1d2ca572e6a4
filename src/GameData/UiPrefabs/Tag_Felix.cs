/*
 * Creates the pet shop HUD once as a child of this object, then shows and initializes it on each
 * Load.
 */
using UnityEngine;

public class Tag_Felix : MonoBehaviour
{
	[HideInInspector]
	public HudPetShop _hudPetShop;
	public HudPetShop prefabHUDPetShop;

	public void Load()
	{
		if(_hudPetShop == null)
		{
			_hudPetShop = Instantiate(prefabHUDPetShop,gameObject.transform);
		}
		_hudPetShop.gameObject.SetActive(true);
		_hudPetShop.InitIn();
	}
}
