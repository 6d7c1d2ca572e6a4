/*
 * Pools 20 ParticalFoot effects, child 0 plus 19 copies of _model, all hidden at Start.
 * AddPartical starts the first hidden effect at the given position and drops the request when all
 * are busy.
 */
using UnityEngine;

public class ParticalFootManager : MonoBehaviour
{
    public static ParticalFootManager _this;
    public ParticalFoot _model;
    ParticalFoot[] _listPartical;
    int Cached = 20;
    private void Awake()
    {
        _this = this;
    }

    private void Start()
    {
        _listPartical = new ParticalFoot[Cached];
        _listPartical[0] = transform.GetChild(0).GetComponent<ParticalFoot>();

        Transform tran = transform;
        for (int i = 1; i < _listPartical.Length; i++)
        {
            ParticalFoot p1 = Instantiate(_model, Vector3.zero, Quaternion.identity);
            p1.transform.parent = tran;
            _listPartical[i] = p1;
        }
        Respawn();
    }

    public void Respawn()
    {
        for (int i = 0; i < _listPartical.Length; i++)
        {
            _listPartical[i].gameObject.SetActive(false);
        }
    }

    public void AddPartical(Vector3 position)
    {
        for (int i = 0; i < _listPartical.Length; i++)
        {
            if(!_listPartical[i].gameObject.activeSelf)
            {
                _listPartical[i].Init(position);
                break;
            }
        }
    }
}
