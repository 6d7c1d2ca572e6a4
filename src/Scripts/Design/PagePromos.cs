/*
 * Holds the content RectTransform of a promotions page.
 */
using UnityEngine;
using UnityEngine.UI;

public class PagePromos : MonoBehaviour {

	public RectTransform _content;
}
