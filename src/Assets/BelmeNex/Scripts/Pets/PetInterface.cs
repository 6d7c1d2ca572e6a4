/*
 * Shows one pet card: name and description from the pet description sheet, up to three skill
 * slots, and the shop's buy button state. LoadInfo optionally builds the pet's 3D model through
 * HudCharacter3dModel and then calls LoadLevel. LoadLevel reads the saved slot flags and pet state
 * plus the skill and booster sheets. It writes the price and label straight into
 * HudPetShop.Instance, so a shop screen must exist whenever a card loads.
 */
using static GameDesign;
using static GameDesign.FileSkyDance_Pets;
using UnityEngine;
using UnityEngine.UI;

public class PetInterface : MonoBehaviour
{
    
    [System.Serializable]
    public class Slot
    {
        public RectTransform _skill;
        public Image _icon;
        public Image _percent;
        public Text _name;
        public Text _value;
    }
    /// <summary>
    /// Slot i follows saved flag _slot[i] and the pet sheet's skill_1, skill_2 or skill_3 columns;
    /// only the first three slots can get a skill type.
    /// </summary>
    public Slot[] _listSlot;

    public Text _strName;
    public Text _strDecrip;

    public RectTransform _rectTranform;
    public CanvasGroup _canvasGroup;

    public RawImage _model;

    public void LoadInfo(int index, int slot, bool loadModel)
    {
        SheetPets_des.PropertyDetail des = GameDesign.Instance._FileSkyDance_Pets._SheetPets_des._propertyDetail[index];

        _strName.text = des.name;
        _strDecrip.text = des.desc;
        if (loadModel)
        {
           
            HudCharacter3dModel._this.InitPetModel( index);
        }
     
        LoadLevel(index, slot);
    }

    public void LoadLevel(int index, int slot)
    {
        //SLOT SKILL
        
        Color _ColorLocked = Color.gray;
        _ColorLocked.r = _ColorLocked.b = _ColorLocked.g = 0.85f;
        _ColorLocked.a = 0.4f;
        
        
        // A slot is hidden whenever its saved flag is false.
        for (int i = 0; i < _listSlot.Length; i++)
        {
            SheetPets.PropertyDetail info = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[index];

            if (SaveGame._this.dataSaveDetail._listPet[index]._slot[i])
            {
              
                _listSlot[i]._skill.gameObject.SetActive(true);
              
                int lvl = 1;
                if (i == 0) lvl = info.skill_1_lvl;
                else if (i == 1) lvl = info.skill_2_lvl;
                else if (i == 2) lvl = info.skill_3_lvl;

                // The slot's skill type code picks the display: 0 coin, 1 star, 2 lure; any other
                // code leaves the slot active with its previous texts.
                if ((info.skill_1 == 0 && i == 0) || (info.skill_2 == 0 && i == 1) || (info.skill_3 == 0 && i == 2))
                {
                    // Sheet levels start at 1 and booster rows at 0, so level 3 reads row 2.
                    UpdateSkillCoin(i, lvl-1);
                }
                else if ((info.skill_1 == 1 && i == 0) || (info.skill_2 == 1 && i == 1) || (info.skill_3 == 1 && i == 2))
                {
                    UpdateSkillStar(i, lvl-1);
                }
                else if ((info.skill_1 == 2 && i == 0) || (info.skill_2 == 2 && i == 1) || (info.skill_3 == 2 && i == 2))
                {
                    UpdateSkillLure(i, lvl-1);
                }
            }
            else
            {
                
                _listSlot[i]._skill.gameObject.SetActive(false);
            }
        }

        //Button buy
        int price = 0;
        // The purchase text is hidden first and shown again only for a locked pet.
        HudPetShop.Instance._strPurchase.gameObject.SetActive(false);
        if (SaveGame._this.dataSaveDetail._listPet[index]._state == SaveGame.Pets.enumPetState.locked)
        {
            price = GameDesign.Instance._FileSkyDance_Pets._SheetPets._propertyDetail[index].star;
           
            HudPetShop.Instance._iconPrice.gameObject.SetActive(true);
            HudPetShop.Instance._strPurchase.gameObject.SetActive(true);
            // The star price is shown with group separators, e.g. 1500 becomes 1,500 in cultures
            // that use commas.
            HudPetShop.Instance._strPrice.text = price.ToString("n0");
        }
        else if (SaveGame._this.dataSaveDetail._listPet[index]._state == SaveGame.Pets.enumPetState.bough)
        {
            // Bought and chosen pets show no price icon and offer Summon or Unsummon instead.
            HudPetShop.Instance._iconPrice.gameObject.SetActive(false);
            HudPetShop.Instance._strPrice.text = "Summon";
        }
        else if (SaveGame._this.dataSaveDetail._listPet[index]._state == SaveGame.Pets.enumPetState.chossing)
        {
            HudPetShop.Instance._iconPrice.gameObject.SetActive(false);
            HudPetShop.Instance._strPrice.text = "Unsummon";
        }
    }
    
    private void UpdateSkillCoin(int index, int lvl)
    {
        SheetCoin_Booster.PropertyDetail lastInfo = GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster._propertyDetail[GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster.totalData -1];
        SheetCoin_Booster.PropertyDetail info = GameDesign.Instance._FileSkyDance_Pets._SheetCoin_Booster._propertyDetail[lvl];
           
        // The coin skill's name comes from row 0 of the skill description sheet; star and lure use
        // rows 1 and 2.
        _listSlot[index]._name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_Skill_Description._propertyDetail[0].name;
        _listSlot[index]._value.text = info.value.ToString();
            
        _listSlot[index]._icon.sprite = HudPetShop.Instance._skillCoin;
      
        // lvl is already zero-based, so the bar's x scale equals the sheet level over 10, e.g.
        // level 4 gives row 3 and scale 0.4.
        float sizePercent = (lvl + 1) / 10.0f;
        _listSlot[index]._percent.transform.localScale = new Vector3(sizePercent, 1.0f ,1.0f );
    }

    private void UpdateSkillStar(int index, int lvl)
    {
        SheetStar_Booster.PropertyDetail info = GameDesign.Instance._FileSkyDance_Pets._SheetStar_Booster._propertyDetail[lvl];
        _listSlot[index]._name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_Skill_Description._propertyDetail[1].name;
        // Star and lure values are shown as whole-number percentages, while the coin value uses
        // plain ToString.
        _listSlot[index]._value.text = info.value.ToString("n0") + "%";

        _listSlot[index]._icon.sprite = HudPetShop.Instance._skillStar;
        float sizePercent = (lvl + 1) / 10.0f;
        _listSlot[index]._percent.transform.localScale = new Vector3(sizePercent, 1.0f, 1.0f);
    }

    private void UpdateSkillLure(int index, int lvl)
    {
        SheetLure_Master.PropertyDetail info = GameDesign.Instance._FileSkyDance_Pets._SheetLure_Master._propertyDetail[lvl];
        _listSlot[index]._name.text = GameDesign.Instance._FileSkyDance_Pets._SheetPets_Skill_Description._propertyDetail[2].name;
        _listSlot[index]._value.text = info.value.ToString("n0") + "%";
        _listSlot[index]._icon.sprite = HudPetShop.Instance._skillLure;
        float sizePercent = (lvl + 1) / 10.0f;
        _listSlot[index]._percent.transform.localScale = new Vector3(sizePercent, 1.0f, 1.0f);
    }
}
