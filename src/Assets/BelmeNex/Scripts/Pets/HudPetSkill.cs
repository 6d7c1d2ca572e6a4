/*
 * Fills each pet skill entry's name and description text from the skill description sheet when the
 * object starts.
 */
using static GameDesign;
using static GameDesign.FileSkyDance_Pets;
using UnityEngine;
using UnityEngine.UI;

public class HudPetSkill : MonoBehaviour
{
    public static HudPetSkill Instance;
    public skillcontent[] _skillInfo;

    [HideInInspector]
    public int _lvlUpgrade;
    [System.Serializable]
    public class skillcontent
    {
        public Text _name;
        public Text _decs;
    }
    void Awake()
    {
        Instance = this;
    }
	void Start () {
        LoadPetSkill();
	}

    #region <skillPet>

    public void LoadPetSkill()
    {
        // Entry i reads sheet row i, so _skillInfo must not have more entries than the sheet has
        // rows.
        for (int i = 0; i < _skillInfo.Length; i++)
        {
            SheetPets_Skill_Description.PropertyDetail info = GameDesign.Instance._FileSkyDance_Pets._SheetPets_Skill_Description._propertyDetail[i];
            _skillInfo[i]._name.text = info.name;
            _skillInfo[i]._decs.text = info.desc;
        }

    }
    #endregion
}
