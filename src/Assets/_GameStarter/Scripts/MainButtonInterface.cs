/*
 * Holds scene references for one main menu button: layout, button, label, icon, button type, info
 * panel and back animation.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainButtonInterface : MonoBehaviour
{
    public RectTransform _contance;
    public Button _button;
    public Text _textBt;
    public Image _iconBt;
    public HudMainMenu.TypeButton _type;
    public RectTransform _info;
    public GameObject _animBack;
}
