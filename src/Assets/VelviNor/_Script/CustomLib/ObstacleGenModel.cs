/*
 * Attaches a pooled model under this object's transform and tunes it for the saved quality
 * setting. InitPrefab picks a shared material from TextureManager by the model's lowercase name,
 * takes an instance from RoadPoolManager unless objectGen already holds one, and collapses a
 * three-level LOD group to two. It then resets the local transform, applies the material and sets
 * up the first MeshCollider found. objectGen and meshcolider persist between calls, so later calls
 * reuse that instance and SetCheckCollier toggles the cached collider.
 */
using UnityEngine;

public class ObstacleGenModel : MonoBehaviour
{

    public GameObject ModelGen;
    public GameObject objectGen;
    private MeshCollider meshcolider;
    public bool IsUseColider = true;
    public UnityEngine.Rendering.ShadowCastingMode _shadowMode;

    public GameObject InitPrefab(bool isCheckCollider, Material _material=null)
    {
        if (this.ModelGen != null)
        {
            bool enable = true;

            // Remainders 0 and 1 modulo 3 count as the high branch below; for example, setting 4
            // gives 1 and setting 5 gives 2. At those settings a model with IsUseColider off is
            // not spawned, and whatever objectGen already holds is returned.
            if (!IsUseColider && SaveGame._this.dataSaveDetail.currentQualitySetting % 3 < 2)
            {
                enable = false;
            }

            if (enable)
            {
                string name = ModelGen.name.ToLower();
                bool checkShadow = true;
                // Every branch assigns _material, so the argument passed in is replaced; the first
                // matching group wins, and unmatched names get the decor material.
                if (TextureManager.Instance.HasUseIslandHold(name))
                {
                    _material = TextureManager.Instance.GetMaterialIslandHold();
                }
                else if (TextureManager.Instance.HasUseIsland(name))
                {
                    _material = TextureManager.Instance.GetMaterialIsland();
                }
                else if (TextureManager.Instance.HasUseLeafAlpha(name))
                {
                    _material = TextureManager.Instance.GetMaterialLeafAlpha();
                }
                else if (TextureManager.Instance.HasUseMountain(name))
                {
                    _material = TextureManager.Instance.GetMaterialMountain();
                }
                else
                {
                    _material = TextureManager.Instance.GetMaterialDecor();
                }

                Transform tranRoot = this.transform;
                if (objectGen == null)
                {
                    objectGen = RoadPoolManager.instance.getPoolObject(ModelGen.name, ModelGen);
                    if (objectGen == null)
                    {
                        return null;
                    }
                }
                
                // LOD:
                if (SaveGame._this.dataSaveDetail.currentQualitySetting % 3 < 2)
                {
                    //high
                    LODGroup lg = objectGen.GetComponent<LODGroup>();
                    if (lg)
                    {
                        lg.fadeMode = LODFadeMode.CrossFade;
                        LOD[] l = lg.GetLODs();
                        if (l.Length >= 3)
                        {
                            // The old level 0 renderers are dropped. Old level 1 shows while the
                            // object covers more than 99% of screen height, old level 2 shows down
                            // to 4%, and below that the object is culled. A rewritten group has
                            // only two levels, so the Length >= 3 test skips it, and a pooled
                            // instance keeps the thresholds from its first setup.
                            lg.SetLODs(new LOD[2] { new LOD(0.99f, l[1].renderers), new LOD(0.04f, l[2].renderers) });
                        }
                    }
                }
                else
                {
                    //low
                    LODGroup lg = objectGen.GetComponent<LODGroup>();
                    if (lg)
                    {
                        lg.fadeMode = LODFadeMode.CrossFade;
                        LOD[] l = lg.GetLODs();
                        if (l.Length >= 3)
                        {
                            // At low settings, old level 1 shows down to 40% of screen height,
                            // then old level 2 takes over with a 0 threshold, so LOD never culls
                            // the object.
                            lg.SetLODs(new LOD[2] { new LOD(0.4f, l[1].renderers), new LOD(0f, l[2].renderers) });
                        }
                    }
                }

                objectGen.SetActive(true);
                objectGen.transform.SetParent(tranRoot);
                objectGen.transform.localPosition = Vector3.zero;
                objectGen.transform.localRotation = Quaternion.identity;
                objectGen.transform.localScale = Vector3.one;

                // Only direct children take the root's layer; deeper descendants keep their own.
                for (int i = 0; i < objectGen.transform.childCount; i++)
                {
                    objectGen.transform.GetChild(i).gameObject.layer = tranRoot.gameObject.layer;
                }

                MeshRenderer[] arrMeshRender = objectGen.GetComponentsInChildren<MeshRenderer>();

                if (_material != null && checkShadow)
                {
                    foreach (MeshRenderer mesh in arrMeshRender)
                    {
                        mesh.material = _material;
                        mesh.receiveShadows = false;
                    }
                }
                //end add material

                if (meshcolider == null)
                    meshcolider = objectGen.GetComponentInChildren<MeshCollider>();

                if (meshcolider != null)
                {
                    meshcolider.transform.localScale = Vector3.one;
                    meshcolider.transform.localRotation = Quaternion.identity;
                    // With IsUseColider off, the collider is always disabled, whatever
                    // isCheckCollider says.
                    if (IsUseColider)
                    {
                        meshcolider.enabled = isCheckCollider;
                    }
                    else
                    {
                        meshcolider.enabled = IsUseColider;
                    }
                }
            }
            
        }
        return objectGen;
    }

    public void SetCheckCollier(bool isUse)
    {
        if(meshcolider!=null && IsUseColider)
            meshcolider.enabled = isUse;
    }
}
