/*
 * Declares empty virtual InitIn and InitOut hooks for derived screen components to override.
 */
using UnityEngine;
using UnityEngine.UI;
 

public class BaseHUDScreen : MonoBehaviour {

	public virtual void InitIn(){}

	public virtual void InitOut(){}

}
