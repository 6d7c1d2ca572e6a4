/*
 * Animates one relic notification icon as a small state machine driven by UpdateEffcet, which the
 * owner calls once per tick: state 1 fades in, state 2 pulses alpha between 0.5 and 1, state 3
 * fades out, and state 100 leaves it idle. Init resets every field, so calling it again restarts
 * the animation from a transparent icon.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicEffectItems : MonoBehaviour
{

 public CanvasGroup _alpha ;
 public Image _icon ;
 public int _state = 0;

 public int _stateAL = 1;


 public SaveGame.Relic.typeRelic _type  ;

 System.DateTime timeWaite = System.DateTime.Now ;
 public void Init( SaveGame.Relic.typeRelic type  )
 {
    _type = type ;
    _icon.sprite = RelicHudObject._this._listRelic[(int)type]._icon;
    _icon.SetNativeSize() ; 
    _alpha.alpha = 0 ;
    _state = 1 ;
    _stateAL = 1 ;
    // The two-second limit in state 2 is measured from here, so the fade-in time counts toward it.
    timeWaite  = System.DateTime.Now ;
    gameObject.SetActive(true);
 }

 public void UpdateEffcet()
 {

    switch( _state )
    {
        case 1 : 
            _alpha.alpha += 0.1f;
            if( _alpha.alpha >= 1 )
            {
                _alpha.alpha = 1 ; 
                _state  = 2 ;
            }
        break ; 

        case 2 : 

            switch( _stateAL)
            {
                 case 1 : 
                    // At 0.01 per call, a half swing from 1 down to 0.5 takes about 50 calls.
                    _alpha.alpha -= 0.01f ;
                    if( _alpha.alpha <= 0.5f )
                    {
                        _alpha.alpha = 0.5f ; 
                        _stateAL =2 ; 
                    }
                 break;
                 case 2 :
                    _alpha.alpha += 0.01f ;
                    if( _alpha.alpha >= 1  )
                    {
                        _alpha.alpha = 1 ;
                        _stateAL = 1 ; 
                    }
                 break ; 
            }

            if((System.DateTime.Now - timeWaite).TotalSeconds > 2 )
            {
             
          
                _state = 3 ;

            }


        break ; 
        case 3 : 
            _alpha.alpha -= 0.1f;
            if( _alpha.alpha <= 0 )
            {
                
                _alpha.alpha = 0 ; 
                gameObject.SetActive(false);
                // Also hides the HUD relic camera whose index matches this relic type.
                RelicHudObject._this.listHudRelic[(int)_type].gameObject.SetActive(false);
                _state = 100 ; 
            }
        break;  

    }
 }

  

}
