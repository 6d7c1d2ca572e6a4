/*
 * Holds inspector values SpeedRotate and Position, with Position defaulting to zero.
 */
using UnityEngine;

public class WorldModel : MonoBehaviour
{
	public float SpeedRotate;
	[Header("HUD Render")]
	public Vector3 Position = Vector3.zero;
}
