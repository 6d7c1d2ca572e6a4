/*
 * Data-only component with no behaviour: UI references for a 2D character view, skin sprites, and
 * default offset and scale values.
 */
using UnityEngine;
using UnityEngine.UI;

public class HudCharacterModel : MonoBehaviour
{
    public RectTransform Rect;
    public RectTransform characterModel;
    public Image characterBody;
    public RawImage ColorModel;
    [HideInInspector] public int indexChar;
    public Sprite[] ListSkin;
    public Vector3 _pos = Vector3.zero;
    public Vector3 _scale = new Vector3(1, 1, 1);
}
