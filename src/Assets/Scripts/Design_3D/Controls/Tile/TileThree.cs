/*
 * Tile component whose class name, TileThree, selects its prefab entry.
 */
using UnityEngine;

namespace Tile
{
    public class TileThree : TileInterface
    {
        public override GameObject InitPrefab(Material _material = null)
        {
            return base.InitPrefab(_material);
        }
    }
}
