/*
 * Sets the change-mode dialog's current icon, target icon, target mode sprite and mode label from
 * the unlocked difficulty saved in SaveGame. Hard uses icon sprites 0 and 1 with "Normal" and mode
 * sprite 1, while Insane uses icon sprites 1 and 2 with "Hard" and mode sprite 2.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogChangeMode : DialogInterface {
    public Image _iconCurrent;
    public Image _iconTarget;
    public Image _modeTarget;
    public Text _txtMode;

    [Header("Data")] 
    public Sprite[] _spriteIcon;
    public Sprite[] _spriteMode;
    
    private bool _isEffectPlaying;
    private float _lastTimeScale;

    public void ChangeDifficult()
    {
        if (SaveGame._this.dataSaveDetail._typeCurrentUnlock == SaveGame.TypeDifficult.Hard)
        {
            _iconCurrent.sprite = _spriteIcon[0];
            _iconTarget.sprite = _spriteIcon[1];
            _txtMode.text = "Normal";
            _modeTarget.sprite = _spriteMode[1];
        }
        else  if (SaveGame._this.dataSaveDetail._typeCurrentUnlock == SaveGame.TypeDifficult.Insane)
        {
            _iconCurrent.sprite = _spriteIcon[1];
            _iconTarget.sprite = _spriteIcon[2];
            _txtMode.text = "Hard";
            _modeTarget.sprite = _spriteMode[2];
        }
        
        // This runs for every difficulty, so a value other than Hard or Insane keeps the sprites
        // already assigned and only resizes them.
        _iconCurrent.SetNativeSize();
        _iconTarget.SetNativeSize();
        _modeTarget.SetNativeSize();
    }
}
