/*
 * Builds relic cards for the inventory page from the _item prefab. InitRelicItem takes relic index
 * i and reads the same slot from three lists: the design sheet, RelicHudObject's relic entries and
 * the saved relic states, so all three must have an entry at i. It fills in the text and images,
 * shifts the layout by device type, then chooses between the live model view and a gray locked
 * icon.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class RelicPage : MonoBehaviour
{

    public RectTransform GroupUp ; 
    public RectTransform GroupDown ; 
    public RelicItem _item ; 
    

    

   /// <summary>
   /// The card is parented to group and returned; nothing here keeps a reference to it.
   /// </summary>
   public RelicItem InitRelicItem(RectTransform group , int i)
   {
        GameDesign.FileSkyDance_Relic.SheetRelics.PropertyDetail relic  = GameDesign.Instance._FileSkyDance_Relic._SheetRelics._propertyDetail[i];
        RelicItem item = new RelicItem();
        item = Instantiate(_item);
        // Passing false keeps the prefab's local position and size instead of preserving its world
        // placement.
        item.transform.SetParent(group.transform,false);
        item._model.texture  = RelicHudObject._this._listRelic[i]._texture;
        item._index =i;
        item._imgName.sprite = RelicHudObject._this._listRelic[i]._name ;
        item._imgName.SetNativeSize();
       
       
      
        StringBuilder sb = new StringBuilder();

        // The sheet's desc is a format string whose {0} receives multiply_score as text.
        sb.AppendFormat(relic.desc,relic.multiply_score.ToString());
        
       item._strValue.text = sb.ToString();

       // On iPhone X the card is narrower, the model and icon shrink by 50 in each direction and
       // the name by 10, and the model, icon, percent badge and name all move down.
       if( DeviceSpecific.IphoneX()) // Iphone x
       {
            item.GetComponent<LayoutElement>().preferredWidth = 295.0F ;

            // hud camera

            RectTransform model = item._model.GetComponent<RectTransform>();
            float sizeX = model.sizeDelta.x;
            float sizeY = model.sizeDelta.y ; 
            model.sizeDelta = new Vector2( sizeX - 50.0F, sizeY - 50.0F);
        
            RectTransform icon = item._icon.GetComponent<RectTransform>();
            float _sizeX = icon .sizeDelta.x;
            float _sizeY  = icon.sizeDelta.y ; 
            icon.sizeDelta = new Vector2( _sizeX - 50.0F, _sizeY - 50.0F);

            RectTransform _name = item._imgName.GetComponent<RectTransform>();
            float name_sizeX = _name .sizeDelta.x;
            float name_sizeY = _name.sizeDelta.y ; 
            _name.sizeDelta = new Vector2( name_sizeX - 10.0F, name_sizeY - 10.0F);


            float x = item._model.GetComponent<RectTransform>().anchoredPosition.x;
            float y =  item._model.GetComponent<RectTransform>().anchoredPosition.y;
            item._model.GetComponent<RectTransform>().anchoredPosition = new Vector2( x, y - 40.0F);
        
            float x1 = item._icon.GetComponent<RectTransform>().anchoredPosition.x;
            float y1 =  item._icon.GetComponent<RectTransform>().anchoredPosition.y;
            item._icon.GetComponent<RectTransform>().anchoredPosition = new Vector2( x1, y1 - 30.0F);

         

            float x2 = item._imgPer.GetComponent<RectTransform>().anchoredPosition.x;
            float y2 =  item._imgPer.GetComponent<RectTransform>().anchoredPosition.y;
            item._imgPer.GetComponent<RectTransform>().anchoredPosition = new Vector2( x2, y2 - 30.0F);

            // name 
            float namex = item._imgName.GetComponent<RectTransform>().anchoredPosition.x;
            float namey =  item._imgName.GetComponent<RectTransform>().anchoredPosition.y;
            item._imgName.GetComponent<RectTransform>().anchoredPosition = new Vector2( namex, namey - 10.0F);
       }
       else if( DeviceSpecific.Ipad())
       {
           // On iPad only the model view moves, up by 30.
           float x1 = item._model.GetComponent<RectTransform>().anchoredPosition.x;
           float y1 =  item._model.GetComponent<RectTransform>().anchoredPosition.y;

            item._model.GetComponent<RectTransform>().anchoredPosition = new Vector2( x1, y1 + 30.0F);
       }
       else 
       {
             // On all other devices the card width is 266.8 and the model moves down by 20.
             item.GetComponent<LayoutElement>().preferredWidth = 266.8F ;
             float x = item._model.GetComponent<RectTransform>().anchoredPosition.x;
             float y =  item._model.GetComponent<RectTransform>().anchoredPosition.y;
          
            item._model.GetComponent<RectTransform>().anchoredPosition = new Vector2( x , y - 20.0F);

           
       }
    
    // The default is an unlocked relic: the live model is shown and the icon and percent are
    // hidden.
    item._model.gameObject.SetActive(true);
    item._icon.gameObject.SetActive(false);
    item._imgPer.gameObject.SetActive(false);


    // A relic still in state NONE is shown as locked, with a gray icon at 0.8 alpha in place of
    // the model, plus its quest progress.
    if( SaveGame._this.dataSaveDetail._listRelic[i]._state == SaveGame.Relic.StateRelic.NONE )
    {
         item._imgPer.gameObject.SetActive(true);

         sb = new StringBuilder();
         
         // The fraction is scaled and truncated to a whole percent, so 0.456 shows as 45%.
         sb.AppendFormat("{0}%",(int)( SaveGame._this.GetPercentRelicQuest(i) * 100 ));
       
         item._strPercent.text = sb.ToString() ;

         item._model.gameObject.SetActive(false);
         item._icon.gameObject.SetActive(true);

         item._icon.sprite = RelicHudObject._this._listRelic[i]._iconGray  ;
     


         Color c = item._icon.color ;
         c.a  = 0.8f;
         item._icon.color = c ;



         // Resizes the icon to the gray sprite's own pixel size.
         item._icon.SetNativeSize();
    }



    return item;
   }
}
