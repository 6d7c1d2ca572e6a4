/*
 * Asks Tile.TileInterface to spawn the prefab named by className at this transform, either at
 * runtime or in the editor; the string "NULL" means spawn nothing.
 */
using UnityEngine;


public class PathModel : MonoBehaviour
{
    public string className = "NULL";

    public void InitTileInterface()
    {
        if(className != "NULL")
            Tile.TileInterface._this.InitPrefab(className, transform, null);
    }

    public void InitTileEditor()
    {
        if (className != "NULL")
            Tile.TileInterface._this.InitPrefabEditor(className, transform, null);
    }
}
