/*
 * Tile component whose class name, TilePortal, selects its prefab entry.
 */
using UnityEngine;

namespace Tile
{
    public class TilePortal : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
