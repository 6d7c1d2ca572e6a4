/*
 * Loads the active-power HUD with the HUD controller's current play event on Init.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogSellectRun : DialogInterface {
    public HudActivePower _activePower;
    
    public void Init()
    {
        _activePower.LoadActivePower(HudController.Instance._playEvent);
    }
}
