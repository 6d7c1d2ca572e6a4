/*
 * Dialog that sets its icon to the lock sprite or the like sprite depending on the dialog type and
 * then resizes it natively; any other type keeps the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogNormal : DialogInterface {
    public Image _icon;
    public Sprite _iconLock;
    public Sprite _iconLike;
    public Text _strText_1;
    
    public void SetIcon(Dialog.TypeDialog type)
    {
        if (type == Dialog.TypeDialog.Diffcult_Lock)
        {
            _icon.sprite = _iconLock;
        }
        else  if (type == Dialog.TypeDialog.LikeFB)
        {
            _icon.sprite = _iconLike;
        }
        _icon.SetNativeSize();
    }
}
