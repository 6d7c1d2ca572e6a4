/*
 * Tile component whose class name, TileOne_X2, selects its prefab entry.
 */
using UnityEngine;

namespace Tile
{
    public class TileOne_X2 : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
