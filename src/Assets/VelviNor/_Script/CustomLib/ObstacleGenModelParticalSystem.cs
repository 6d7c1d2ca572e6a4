/*
 * Spawns a pooled decoration effect under this transform unless the saved quality setting is a
 * multiple of 3. It then aligns the effect, applies Scale and mutes its AudioSource according to
 * the saved sound flag.
 */
using UnityEngine;

public class ObstacleGenModelParticalSystem : MonoBehaviour
{

    public GameObject ModelGen;
    public AudioSource SoundSandEffect;
    public GameObject objectGen;
    public Vector3 Scale = Vector3.one;

    public GameObject InitPrefab()
    {
        if (SaveGame._this.dataSaveDetail.currentQualitySetting % 3 == 0)
        {
            return null;
        }

        if (this.ModelGen != null)
        {
            Transform tranRoot = this.transform;
            if (objectGen == null)
            {
                // A replacement from TextureManager overwrites ModelGen, so later pool lookups use
                // the replacement's name.
                var donor = TextureManager.Instance.HasReplaceObject(ModelGen);
                if (donor != null)
                {
                    ModelGen = donor;
                }

                objectGen = RoadPoolManager.instance.getPoolObject(ModelGen.name, ModelGen);
            }

            objectGen.SetActive(true);
            objectGen.transform.SetParent(tranRoot);
            objectGen.transform.localPosition = Vector3.zero;
            objectGen.transform.localRotation = Quaternion.identity;
            objectGen.transform.localScale = Scale;

            // Takes the spawned object's AudioSource, or null if it has none, so ConfigSoundDecord
            // acts on that instance.
            SoundSandEffect = objectGen.GetComponent<AudioSource>();
        }

        ConfigSoundDecord();
        return objectGen;
    }

    public void ConfigSoundDecord()
    {
        if (SoundSandEffect != null)
        {
            SoundSandEffect.mute = !SaveGame._this.dataSaveDetail.isSoundOn;
        }
    }
}
