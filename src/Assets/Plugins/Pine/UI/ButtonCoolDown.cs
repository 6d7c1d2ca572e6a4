/*
 * Holds the Image used for a button cooldown; no logic.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonCoolDown : MonoBehaviour
{
    public Image _coolDown;

}
