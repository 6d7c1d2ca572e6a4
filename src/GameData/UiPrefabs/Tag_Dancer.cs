/*
 * Creates the dancer HUD once under this object, shows it, and opens it on the Dancer tab a frame
 * later.
 */
using UnityEngine;
using System.Collections;

public class Tag_Dancer : MonoBehaviour
{
	[HideInInspector]
	public HudDancer _hudCharacterShop;
	public HudDancer prefabHUDCharacterShop;

	public void Load()
	{
		if(_hudCharacterShop == null)
		{
			_hudCharacterShop = Instantiate(prefabHUDCharacterShop,gameObject.transform);
		}
		_hudCharacterShop.gameObject.SetActive(true);
		StartCoroutine (Waite ());
	}

	IEnumerator Waite()
	{
		// InitIn runs one frame after activation.
		yield return null;
		_hudCharacterShop.InitIn(HudDancer.Tag.Dancer);
	}
}
