/*
 * Loads segment difficulty and coin parameter assets from Resources by path and caches each result
 * per path in one persistent instance. The first instance sets the static reference, creates both
 * caches and survives scene loads; any later instance destroys its own GameObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class DiffSegManager : MonoBehaviour
{
    public static DiffSegManager _this;

    private Dictionary<string, DiffSegParams> _dictCached;
    private Dictionary<string, SegCoinParams> _coinCached;

    private void Awake()
    {
        if (_this == null)
        {
            _this = this;

            _dictCached = new Dictionary<string, DiffSegParams>();
            _coinCached = new Dictionary<string, SegCoinParams>();
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public DiffSegParams getParams(string resourcePath, bool useCached = true)
    {
        DiffSegParams config = null;
        // A cached null counts as a miss, so a path whose load failed is loaded again, and
        // useCached false always reloads and overwrites the cached entry; getCoinParams follows
        // the same rule for its own cache.
        if (useCached && _dictCached.TryGetValue(resourcePath, out config))
        {
            if (config != null)
            {
                return config;
            }
        }

        config = Resources.Load<DiffSegParams>(resourcePath);
        _dictCached[resourcePath] = config;
        return config;
    }

    public SegCoinParams getCoinParams(string resourcePath, bool useCached = true)
    {
        SegCoinParams config = null;
        if (useCached && _coinCached.TryGetValue(resourcePath, out config))
        {
            if (config != null)
            {
                return config;
            }
        }

        config = Resources.Load<SegCoinParams>(resourcePath);
        _coinCached[resourcePath] = config;
        return config;
    }
}
