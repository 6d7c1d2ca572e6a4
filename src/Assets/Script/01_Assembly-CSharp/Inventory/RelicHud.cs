/*
 * Builds and manages one HudReliCamera per relic entry in the RelicParams asset, reachable through
 * the static _this so other UI code can get at the relic sprites and textures. Init must run once
 * before the other methods, since they index listHudRelic.
 */
using UnityEngine;
using System.Collections . Generic ; 


  public class RelicHudObject : MonoBehaviour 
  {

      public static RelicHudObject _this ; 
      public HudReliCamera _relic ; 

      public List<HudReliCamera> listHudRelic;
      public Material _materialGray;
      public RelicParams relicParamsAsset;

      public RelicStruct[] _listRelic
       {

           get
           {
            return relicParamsAsset._listParams;
           }

       }
      private bool _isInit = false ; 
      void Awake()
      {
          _this = this ; 
          _isInit = false;
          listHudRelic = new List<HudReliCamera>();



      }
      public void Init()
      {
          // Runs only once, and only when the asset is assigned; any later call does nothing.
          if( !_isInit &&  relicParamsAsset  != null )
          {
              _isInit = true ; 
              for(int i = 0 ; i < _listRelic.Length ;i ++)
              {

                  HudReliCamera relic = (HudReliCamera)Instantiate(_relic,transform);
                  Vector3 pos = new Vector3(0,0,0);
                  // Each camera sits 100 units further left in world space, so relic 3 is placed
                  // at x = -300.
                  pos.x -= (100*i);
                  relic.transform.position = pos ;
                  relic.InitRelicHud(i,false);
                  relic.gameObject.SetActive(false);
                  listHudRelic.Add(relic);
              }

          }
      }


      public void InitRelicHudCharacterShop(int index)
      {
         // This resets every _index to -1, so the check below passes for any index except -1.
         SetOffAllTexture();
            if( listHudRelic[0]._index != index )
            {
              listHudRelic[0].gameObject.SetActive(true);
              listHudRelic[0].InitRelicHud(index,true);
              // Slot 0 is reused for the chosen relic and renders into relic 0's texture.
              listHudRelic[0]._camera.targetTexture = _listRelic[0]._texture ;
              listHudRelic[0].StarEffecct();
              
            }

      }  

      public  void SetOffAllTexture()
      {
       

            for( int i = 0 ; i  < listHudRelic.Count ;  i ++)
            {
                
                 
                 listHudRelic[i].gameObject.SetActive(false);
                 listHudRelic[i]._index = -1;
                
            }

          
       
      }
      public void SetOnAllTexture()
      {
          for( int i = 0 ; i  < listHudRelic.Count ;  i ++)
            {
                 // Re-inits every slot with its own index but does not reactivate any of them.
                 listHudRelic[i].InitRelicHud(i,false);
            }

      }

  }
