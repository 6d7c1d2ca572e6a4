/*
 * Fills the mode-unlock banner with sprites for the unlocked difficulty and a notice text from
 * design data.
 */
using UnityEngine;
using UnityEngine.UI;

public class EffectUnlockMode : EffectInstant
{

    public Image _mode;
    public Image _icon;

    [Header("DATA")]
    public Sprite[] _spriteMode;
    public Sprite[] _spriteIcon;


    /// <summary>
    /// Hard uses index 0 and Insane index 1 of both sprite arrays; any other mode keeps the
    /// previous sprites but still updates the text.
    /// </summary>
    public void Init(SaveGame.TypeDifficult mode)
    {
        if (mode == SaveGame.TypeDifficult.Hard)
        {
            _mode.sprite = _spriteMode[0];
            _icon.sprite = _spriteIcon[0];
        }
        else if (mode == SaveGame.TypeDifficult.Insane)
        {
            _mode.sprite = _spriteMode[1];
            _icon.sprite = _spriteIcon[1];
        }

        _txtUnlock.text = GameDesign.Instance._FileSkyDance_Overall._SheetMars_Area._propertyDetail[0].Notify;
        _mode.SetNativeSize();
        _icon.SetNativeSize();
    }


}
