/*
 * Creates the world HUD once, then brings it to the front and initializes it on each Load.
 */
using UnityEngine;

public class Tag_World : MonoBehaviour
{
	[HideInInspector]
	public HudWorld _hudWorld;
	public HudWorld prefabHUDWorld;

	public void Load()
	{
		if(_hudWorld == null)
		{
			_hudWorld = Instantiate(prefabHUDWorld,gameObject.transform);
		}
		// In Unity UI the last sibling draws above the others.
		_hudWorld.transform.SetAsLastSibling();
		_hudWorld.gameObject.SetActive(true);
		_hudWorld.InitIn();
	}
}
