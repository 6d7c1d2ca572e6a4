/*
 * Keeps one on-screen effect per relic type under this object, reached through the static _this
 * set in Awake. AddEffect reuses or discards an existing entry before creating a new one, and
 * UpdateEffect must be called from outside to advance every entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class RelicEffectCoin : MonoBehaviour {
    public static RelicEffectCoin _this;
    public RelicEffectItems _item;
    public List<RelicEffectItems> _listEffect;

    private void Awake()
    {
        _this = this;
        _listEffect = new List<RelicEffectItems>();
    }

    /// <summary>
    /// An entry of the same type is refreshed with alpha 1, or removed and destroyed when its
    /// _state is 100; in both cases no new entry is created in this call.
    /// </summary>
    public void AddEffect(SaveGame.Relic.typeRelic type)
    {
        bool rebuild = false;
        for (int i = 0; i < _listEffect.Count; i++)
        {
            if (_listEffect[i]._type == type)
            {                
                rebuild = true;
                if (_listEffect[i]._state == 100)
                {
                    RelicEffectItems item = _listEffect[i];
                    _listEffect.RemoveAt(i);
                    DestroyImmediate(item.gameObject);
                }
                else
                {
                    _listEffect[i].Init(type);
                    _listEffect[i]._alpha.alpha = 1;
                }                
            }
        }
        if (!rebuild)
        {
            // _item is the prefab; the copy is parented without keeping its world position.
            RelicEffectItems item = Instantiate(_item);
            item.Init(type);
            item.transform.SetParent(transform, false);
            _listEffect.Add(item);
        }       
    }

    public void UpdateEffect()
    {
        for (int i = 0; i < _listEffect.Count; i++)
        {
            _listEffect[i].UpdateEffcet();
        }
    }
}
