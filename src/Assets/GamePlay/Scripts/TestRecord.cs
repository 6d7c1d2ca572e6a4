/*
 * Holds only fields for a face-camera image, textures, a status text, and recording and permission
 * flags; with no methods, every flag keeps its default.
 */
using UnityEngine;
using UnityEngine.UI;

public class TestRecord : MonoBehaviour
{
    #region Properties
    public RawImage _faceCame;
    Texture2D _texture;

    public Texture _defaultText;
    public Text _text;

    bool _isUseReplayKit;

    bool _useReplay;
    bool _hasRecord;

    private bool faceCamPermissionGranted = false;
    private bool startFaceCamWhenPermissionGranted = false;

    #endregion Properties
}
