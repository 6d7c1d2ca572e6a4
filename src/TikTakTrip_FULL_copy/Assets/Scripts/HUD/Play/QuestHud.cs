/*
 * Holds one quest row's canvas group, text, completion icon and a stored local Y.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestHud : MonoBehaviour
{
	public CanvasGroup canvasGroup;
	public Text text;
	public Image iconComplete;

	[HideInInspector] public float CurrentLocalY;
}
