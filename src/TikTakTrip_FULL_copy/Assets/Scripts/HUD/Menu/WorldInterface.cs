/*
 * HudWorld offsets _rect and resizes _scale to lay out each world card.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldInterface : MonoBehaviour
{
	public RectTransform _rect;
	public RectTransform _scale;
}
