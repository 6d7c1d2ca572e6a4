/*
 * Holds the UI references for one relic card, which RelicPage.InitRelicItem fills in.
 */
using UnityEngine;
using UnityEngine.UI;

public class RelicItem : MonoBehaviour 
{

    public Text _strValue ; 
    
    public Text _strPercent ; 

    public int _index;
    public RawImage  _model;
    public Image _imgName ;
    public Image _icon ;

  
    public Image _imgPer ; 
}
