/*
 * Plain text banner used for unlocks, quest completion and notices.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectUnlock : EffectInstant
{

}
