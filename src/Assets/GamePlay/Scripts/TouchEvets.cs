/*
 * Logs pointer-down and pointer-up events on its UI object through EventTrigger overrides.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TouchEventDetect : EventTrigger
{
    public override void OnPointerDown(PointerEventData data)
    {
        Debug.Log("OnPointerDown");
    }

    public override void OnPointerUp(PointerEventData data)
    {
        Debug.Log("OnPointerUp");
    }
}
