/*
 * Keeps a fixed pool of cloud-smoke effects scattered around MainCharacter. Start fills the pool
 * with child 0 plus Cached - 1 copies of _model, then sends each one through AddPartical, which
 * picks a random spot relative to the character's facing. Each effect returns here when it
 * finishes, so the pool cycles on its own. At quality levels 3 and below, the manager's GameObject
 * is switched off and AddPartical stops placing effects.
 */
using UnityEngine;

public class ParticalCloudSmokeManager : MonoBehaviour
{
    public static ParticalCloudSmokeManager _this;
    public ParticalCloudSmoke _model;
    ParticalCloudSmoke[] _listPartical;
    public int Cached = 20;
    public float Width = 80;
    public float Height = 80;
    public float Far = 80;
    public float DeltaY;
    private void Awake()
    {
        _this = this;
    }

    private void Start()
    {
        _listPartical = new ParticalCloudSmoke[Cached];
        _listPartical[0] = transform.GetChild(0).GetComponent<ParticalCloudSmoke>();

        Transform tran = transform;
        for (int i = 1; i < _listPartical.Length; i++)
        {
            ParticalCloudSmoke p1 = Instantiate(_model, Vector3.zero, Quaternion.identity);
            p1.transform.parent = tran;
            _listPartical[i] = p1;
        }
        Respawn();

        OnChangeQualitySetting();
    }

    public void Respawn()
    {
        for (int i = 0; i < _listPartical.Length; i++)
        {
            _listPartical[i].gameObject.SetActive(false);
            AddPartical(_listPartical[i]);
        }
    }

    public void OnChangeQualitySetting()
    {
        if (QualitySettings.GetQualityLevel() <= 3)
        {
            gameObject.SetActive(false);
            return;
        }
        gameObject.SetActive(true);
    }

    public void AddPartical(ParticalCloudSmoke cloud)
    {
        if (QualitySettings.GetQualityLevel() <= 3)
            return;


        Vector3 pos = MainCharacter._this._transform.position;
        float eulY = MainCharacter._this._transform.eulerAngles.y;
        // Example with the default values of 80: up to 80 ahead, 0 to 80 plus DeltaY below, and up
        // to 40 to one side. The int overload Random.Range(0, 2) gives only 0 or 1, so left and
        // right are equally likely.
        pos += MainCharacter._this._transform.forward * UnityEngine.Random.Range(0, Far);
        pos += - MainCharacter._this._transform.up * ( UnityEngine.Random.Range(0, Height) + DeltaY);
        int ran = UnityEngine.Random.Range(0, 2);
        if (ran == 0)
        {
            pos += -MainCharacter._this._transform.right * UnityEngine.Random.Range(0, Width * 0.5f);
        }
        else if (ran == 1)
        {
            pos += MainCharacter._this._transform.right * UnityEngine.Random.Range(0, Width * 0.5f);
        }

        cloud.Init(pos, eulY, this);
    }
}
