/*
 * Maps tile names to prefab entries in a serialized table and builds tile objects from them under
 * a given parent. Init must run first: it stores the instance in the static _this and builds the
 * name-to-index dictionary. Both builders read that dictionary through _this, not through the
 * calling instance. The runtime builder takes objects from the road pool and trims their LOD
 * groups by quality setting, while the editor builder instantiates a fresh copy. Both then apply a
 * shared material and zero the local transform. Subclasses call the virtual overload, which uses
 * their own class name as the key.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tile
{
    public class TileInterface : MonoBehaviour
    {
        /// <summary>
        /// Instance last passed to Init. Every lookup in both builders goes through it, so calling
        /// a builder before any Init fails on a null reference.
        /// </summary>
        public static TileInterface _this;
        /// <summary>
        /// Serialized table of tile names and prefabs; an entry's array position is the index
        /// stored for it in the dictionary.
        /// </summary>
        public TileInterface.TileDetail[] _listTile;
        /// <summary>
        /// Name-to-table-index map, filled by InitDictionary.
        /// </summary>
        private Dictionary<string, int> _dictionaryClassName;

        /// <summary>
        /// Only the first entry for each name is recorded, so later entries with a duplicate name
        /// are unreachable; after Reset, the placeholder names at indices 21 to 25 all map to 21.
        /// </summary>
        private void InitDictionary()
        {
            this._dictionaryClassName = new Dictionary<string, int>();
            for (int i = 0; i < this._listTile.Length; i++)
            {
                if (!this._dictionaryClassName.ContainsKey(this._listTile[i].Name))
                {
                    this._dictionaryClassName.Add(this._listTile[i].Name, i);
                }
            }
        }

        public void Init()
        {
            TileInterface._this = this;
            this.InitDictionary();
        }

        /// <summary>
        /// Sizes parentObject's box collider, adding one if none exists, to the union of the world
        /// bounds of every mesh renderer under childrenObject.
        /// </summary>
        private void FitColliderToChildren(GameObject parentObject, GameObject childrenObject)
        {
            BoxCollider boxCollider = parentObject.GetComponent<BoxCollider>();
            if (boxCollider == null)
            {
                boxCollider = parentObject.AddComponent<BoxCollider>();
            }
            // The box is seeded from the first renderer rather than from this zero box, since
            // encapsulating into a box at the origin would stretch it to include the world origin.
            Bounds bounds = new Bounds(Vector3.zero, Vector3.zero);
            bool flag = false;
            MeshRenderer[] componentsInChildren = childrenObject.GetComponentsInChildren<MeshRenderer>();
            foreach (MeshRenderer meshRenderer in componentsInChildren)
            {
                if (flag)
                {
                    bounds.Encapsulate(meshRenderer.bounds);
                }
                else
                {
                    bounds = meshRenderer.bounds;
                    flag = true;
                }
            }
            if (flag)
            {
                // World bounds centre minus the child's world position gives the collider centre
                // as an offset from that object.
                boxCollider.center = bounds.center - childrenObject.transform.position;
                boxCollider.size = bounds.size;
            }
            else
            {
                // With no renderers found, the collider collapses to a zero box.
                boxCollider.size = (boxCollider.center = Vector3.zero);
                boxCollider.size = Vector3.zero;
            }
        }

        /// <summary>
        /// Builds a pooled tile for className under tranformParent; a name missing from the
        /// dictionary leaves index at 0, so the first table entry is used.
        /// </summary>
        public GameObject InitPrefab(string className, Transform tranformParent, Material _material = null)
        {
            int index = 0;
            TileInterface._this._dictionaryClassName.TryGetValue(className, out index);
            TileInterface.TileDetail tileDetail = TileInterface._this._listTile[index];
            GameObject gameObject = null;
            GameObject model = tileDetail._model;
            if (gameObject == null)
            {
                // The pool key is the prefab's name, and the prefab itself is passed along with
                // it.
                gameObject = RoadPoolManager.instance.getPoolObject(model.name, model);
                // Quality modulo 3 picks the LOD profile: values 0, 1, 3 and 4 take this branch,
                // and 2 and 5 take the other.
                if (SaveGame._this.dataSaveDetail.currentQualitySetting % 3 < 2)
                {
                    LODGroup component = gameObject.GetComponent<LODGroup>();
                    if (component)
                    {
                        component.fadeMode = LODFadeMode.SpeedTree;
                        LOD[] lODs = component.GetLODs();
                        // Only groups with at least three levels are rebuilt, so a group already
                        // reduced to two levels by this code is left as it is.
                        if (lODs.Length >= 3)
                        {
                            // Drops level 0 and keeps levels 1 and 2: level 1 shows while the tile
                            // fills over 99% of screen height, level 2 down to 4%, and below that
                            // the tile is culled.
                            LOD[] lod = new LOD[2]
                            {
            new LOD(0.99f, lODs[1].renderers),
            new LOD(0.04f, lODs[2].renderers)
                            };
                            component.SetLODs(lod);
                        }
                    }
                }
                else
                {
                    LODGroup component2 = gameObject.GetComponent<LODGroup>();
                    if (component2)
                    {
                        component2.fadeMode = LODFadeMode.SpeedTree;
                        LOD[] lODs2 = component2.GetLODs();
                        if (lODs2.Length >= 3)
                        {
                            // Same reduction with looser thresholds: level 1 shows above 40% of
                            // screen height, and a final threshold of 0 means level 2 is never
                            // culled by size.
                            LOD[] lod2 = new LOD[2]
                            {
            new LOD(0.4f, lODs2[1].renderers),
            new LOD(0f, lODs2[2].renderers)
                            };
                            component2.SetLODs(lod2);
                        }
                    }
                }
                gameObject.SetActive(true);
            }
            // With no material given, a prefab named TilePortal gets the portal material and every
            // other tile gets the platform one; if the manager returns null, the renderers keep
            // their own materials.
            if (_material == null)
            {
                string name;
                if ((name = model.name) != null && name == "TilePortal")
                {
                    _material = TextureManager.Instance.GetMaterialPortal();
                }
                else
                {
                    _material = TextureManager.Instance.GetMaterialPlatform();
                }
            }
            if (_material != null)
            {
                MeshRenderer[] componentsInChildren = gameObject.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer meshRenderer in componentsInChildren)
                {
                    // Assigning .material gives each renderer its own material instance; tiles
                    // receive shadows but cast none.
                    meshRenderer.material = _material;
                    meshRenderer.receiveShadows = true;
                    meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
            // Parenting, then zeroing local position and rotation with unit scale, places the tile
            // exactly on the parent's origin wherever the object was before.
            gameObject.transform.SetParent(tranformParent);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localRotation = Quaternion.identity;
            return gameObject;
        }

        /// <summary>
        /// Works like InitPrefab but instantiates a new copy of the prefab on each call, bypasses
        /// the pool and leaves LOD groups untouched.
        /// </summary>
        public GameObject InitPrefabEditor(string className, Transform tranformParent, Material _material = null)
        {
            int index = 0;
            TileInterface._this._dictionaryClassName.TryGetValue(className, out index);
            TileInterface.TileDetail tileDetail = TileInterface._this._listTile[index];
            GameObject gameObject = null;
            GameObject prefab = tileDetail._model;
            if (gameObject == null)
            {
                gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab);
                gameObject.SetActive(true);
            }
            if (_material == null)
            {
                string name;
                if ((name = prefab.name) != null && name == "TilePortal")
                {
                    _material = TextureManager.Instance.GetMaterialPortal();
                }
                else
                {
                    _material = TextureManager.Instance.GetMaterialPlatform();
                }
            }
            if (_material != null)
            {
                MeshRenderer[] componentsInChildren = gameObject.GetComponentsInChildren<MeshRenderer>();
                foreach (MeshRenderer meshRenderer in componentsInChildren)
                {
                    meshRenderer.material = _material;
                    meshRenderer.receiveShadows = true;
                    meshRenderer.shadowCastingMode = UnityEngine.Rendering.ShadowCastingMode.Off;
                }
            }
            gameObject.transform.SetParent(tranformParent);
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localRotation = Quaternion.identity;
            return gameObject;
        }

        /// <summary>
        /// Uses the runtime class name as the key, so a TileTwo component builds the TileTwo entry
        /// as a child of its own transform.
        /// </summary>
        public virtual GameObject InitPrefab(Material _material = null)
        {
            return this.InitPrefab(base.GetType().Name, base.transform, _material);
        }

        /// <summary>
        /// Unity calls Reset when the component is added or reset in the editor; it replaces the
        /// table with 26 named entries whose prefabs are empty and must be assigned by hand.
        /// </summary>
        private void Reset()
        {
            this._listTile = new TileInterface.TileDetail[26];
            for (int i = 0; i < this._listTile.Length; i++)
            {
                this._listTile[i] = new TileInterface.TileDetail
                {
                    Name = this.GetClassName(i)
                };
            }
        }

        /// <summary>
        /// Indices 0 to 20 return tile class names; any other index returns the placeholder "Need
        /// add more".
        /// </summary>
        private string GetClassName(int index)
        {
            switch (index)
            {
                case 0:
                    return "TileBend";
                case 1:
                    return "TileHalfOne";
                case 2:
                    return "TileHalfTwo";
                case 3:
                    return "TileHalfThree";
                case 4:
                    return "TileHalfFour";
                case 5:
                    return "TileHalfFive";
                case 6:
                    return "TileHalfConect";
                case 7:
                    return "TileHalfHead";
                case 8:
                    return "TileHead";
                case 9:
                    return "TileOne";
                case 10:
                    return "TileThree";
                case 11:
                    return "TileTwo";
                case 12:
                    return "TileFour";
                case 13:
                    return "TileFive";
                case 14:
                    return "TilePortal";
                case 15:
                    return "TileFive_X2";
                case 16:
                    return "TileHead_X2";
                case 17:
                    return "TileOne_X2";
                case 18:
                    return "TileTwo_X2";
                case 19:
                    return "TileBend1_5";
                case 20:
                    return "TileBend_X2";
                default:
                    return "Need add more";
            }
        }

        /// <summary>
        /// One table row: Name is the lookup key matched against class names, and _model is the
        /// prefab pooled or cloned for it.
        /// </summary>
        [Serializable]
        public class TileDetail
        {
            public string Name;

            public GameObject _model;
        }
    }
}
