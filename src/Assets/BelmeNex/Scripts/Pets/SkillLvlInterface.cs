/*
 * Holds the scene references and level number for one skill level button, such as its icon, board,
 * texts and line object.
 */
using static GameDesign.FileSkyDance_Pets;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SkillLvlInterface : MonoBehaviour
{
    public Button _btLVL;
    public Image _icon;
    public Image _board;
    public RectTransform _rectCoin;
    public Text _strText;
    public Text _strUpgrade;
    public int _level;
    public GameObject _line;
}
