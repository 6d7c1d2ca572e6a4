/*
 * Base effect component holding the shared unlock text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectInstant : MonoBehaviour
{
	public Text _txtUnlock;
}
