/*
 * Creates one HudChallenges from prefabHUD under this object on the first Load; each Load then
 * activates it, runs InitIn and Init(false, true), and hides its ChallengeText.
 */
using UnityEngine;
using DG.Tweening;

public class Tag_Challenge : MonoBehaviour
{
    [HideInInspector]
    public HudChallenges _hud;
    public HudChallenges prefabHUD;

    public void Load(){
        if(_hud == null){
            _hud = Instantiate(prefabHUD, gameObject.transform);
        }
        _hud.gameObject.SetActive(true);
        _hud.InitIn();
        _hud.Init(false, true);
        _hud.ChallengeText.gameObject.SetActive(false);
    }
}
