/*
 * Same lazy pattern for HudTopRun: one instance is made on the first Load, then it is activated
 * and InitIn runs on each call.
 */
using UnityEngine;

public class Tag_TopRun : MonoBehaviour
{
    [HideInInspector]
    public HudTopRun _hud;
    public HudTopRun prefabHUD;

    public void Load(){
        if(_hud == null){
            _hud = Instantiate(prefabHUD, gameObject.transform);
        }
        _hud.gameObject.SetActive(true);
        _hud.InitIn();
    }
}
