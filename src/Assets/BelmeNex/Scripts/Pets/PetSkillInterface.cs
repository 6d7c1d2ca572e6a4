/*
 * Holds the texts and level buttons of a pet skill panel; clicking a level button only plays the
 * button sound.
 */
using UnityEngine.UI;
using UnityEngine;

public class PetSkillInterface : MonoBehaviour
{
    public Text _strName;
    public Text _strDescrip;

    private int _level;

    public SkillLvlInterface[] _listSkill;

    public void OnClickButtonLevel(SkillLvlInterface lvl)
    {
        CharacterSoundPlay._this.PlaySoundButton();
    }

    public void LoadSkill()
    {
        
    }
}
