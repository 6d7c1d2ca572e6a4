/*
 * Banner for map unlocks, using only EffectInstant's behaviour.
 */
using UnityEngine;

public class EffectUnlockMap : EffectInstant
{

}
