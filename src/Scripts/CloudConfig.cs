using UnityEngine;

// The clouds under the road: one cloud set per world, kept under the character while it runs, shown only at
// the quality levels above LOW (as the cloud smoke).
public class CloudConfig : MonoBehaviour
{
    public static CloudConfig Instance;

    public GameObject _cloudMars;
    public GameObject _cloudIce;
    public GameObject _cloudJungle;

    private TextureManager.WorldMap _map;
    private bool _isShow = true;
    private bool _isFollow = true;

    private void Awake()
    {
        Instance = this;
    }

    private void LateUpdate()
    {
        if (_isFollow)
        {
            SetUpdate();
        }
    }

    // Brings the clouds under the character now.
    public void SetUpdate()
    {
        Vector3 position = MainCharacter._this._transform.position;
        position.y = transform.position.y;
        transform.position = position;
    }

    public void SetFollow(bool isFollow)
    {
        _isFollow = isFollow;
    }

    public void SwitchMap(TextureManager.WorldMap map)
    {
        _map = map;
        ShowClouds();
    }

    public void ConfigQualitySetting(int level)
    {
        _isShow = level > 3;
        ShowClouds();
    }

    private void ShowClouds()
    {
        _cloudMars.SetActive(_isShow && _map == TextureManager.WorldMap.Mars_Map);
        _cloudIce.SetActive(_isShow && _map == TextureManager.WorldMap.Ice_Map);
        _cloudJungle.SetActive(_isShow && _map == TextureManager.WorldMap.Jungle_Map);
    }
}
