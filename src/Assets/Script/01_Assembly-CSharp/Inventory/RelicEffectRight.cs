/*
 * Keeps one animated effect item per relic type under this transform. AddEffect restarts an
 * existing item of that type or clones the _item prefab, and UpdateEffect advances all of them, so
 * it must be called every tick for any of them to move.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class RelicEffectRight : MonoBehaviour
{

   public static RelicEffectRight  _this ; 
 
  
  public RelicEffectItems _item ; 
  
  public List<RelicEffectItems> _listEffect ; 
  private void Awake() 
  {
    _this = this ; 
    _listEffect = new  List<RelicEffectItems>();
  }
  

  public void AddEffect( SaveGame.Relic.typeRelic type )
  {
       bool isFound = false ; 

       for( int i = 0 ; i < _listEffect.Count; i++ )
       {
           if( _listEffect[i]._type == type )
           {
               isFound = true ; 
               _listEffect[i].Init(type);
               break ; 
           }
       }

      if(!isFound)
      {
          RelicEffectItems item = Instantiate(_item, transform );
          item.Init(type);
          // Finished items are only deactivated and never removed, so they are reused later.
          _listEffect.Add(item);
      }

  
  }
   public  void UpdateEffect()
   {
        for(int i = 0 ; i < _listEffect.Count ; i++ )
        {
            _listEffect[i].UpdateEffcet();
        }

       
   }



  
}
