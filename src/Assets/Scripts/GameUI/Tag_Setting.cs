/*
 * On the first Load instantiates prefabHUD under this object; every Load reuses that instance,
 * activates it and calls InitIn.
 */
using UnityEngine;
using DG.Tweening;

public class Tag_Setting : MonoBehaviour
{
    [HideInInspector]
    public HudSetting _hud;
    public HudSetting prefabHUD;

    public void Load(){
        if(_hud == null){
            _hud = Instantiate(prefabHUD, gameObject.transform);
        }
        _hud.gameObject.SetActive(true);
        _hud.InitIn();
    }
}
