using System.Collections.Generic;
using UnityEngine;

// Pool of the road decor and tiles, by model name: a returned object is deactivated and kept under the pool,
// then handed out again (re-activated) before a new copy of the prefab is made.
public class RoadPoolManager : MonoBehaviour
{
    public static RoadPoolManager instance;

    private readonly Dictionary<string, List<GameObject>> _pool = new Dictionary<string, List<GameObject>>();

    private void Awake()
    {
        instance = this;
    }

    public GameObject getPoolObject(string name, GameObject prefab)
    {
        List<GameObject> list;
        if (_pool.TryGetValue(name, out list))
        {
            while (list.Count > 0)
            {
                GameObject pooled = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                // skip what was destroyed with its road or taken back into use meanwhile
                if (pooled != null && !pooled.activeSelf)
                {
                    pooled.SetActive(true);
                    return pooled;
                }
            }
        }
        GameObject created = Instantiate(prefab);
        created.name = name;
        return created;
    }

    public void returnObjectToPool(GameObject obj)
    {
        if (obj == null)
        {
            return;
        }
        obj.SetActive(false);
        obj.transform.SetParent(transform);
        List<GameObject> list;
        if (!_pool.TryGetValue(obj.name, out list))
        {
            list = new List<GameObject>();
            _pool[obj.name] = list;
        }
        list.Add(obj);
    }
}
