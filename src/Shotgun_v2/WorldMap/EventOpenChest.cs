/*
 * Relays EnablePartical and EndOpen calls to the HudOpenReward instance.
 */
using UnityEngine;

public class EventOpenChest : MonoBehaviour {

	public void EnablePartical () {
		HudOpenReward.Instance.EnablePartical ();
	}

	public void EndOpen () {
		HudOpenReward.Instance.EndOpen ();
	}
}
