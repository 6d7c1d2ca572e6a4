/*
 * Pools HighJumpHintModel copies, reached through the static _this. Init prewarms hidden copies.
 * Spawn reuses an inactive copy or instantiates one, then tracks it as active. Despwawn hides a
 * copy back into the inactive list, or destroys it when that list already holds maxPoolCapacity.
 */
using System.Collections.Generic;
using UnityEngine;

public class HighJumpHintPool : MonoBehaviour
{
    public static HighJumpHintPool _this;
    private void Awake()
    {
        _this = this;
        // A capacity of 0 or less means no limit. Otherwise prewarmNum is clamped, so 60 becomes
        // 50 with the default capacity.
        if(maxPoolCapacity>0 && prewarmNum>maxPoolCapacity)
        {
            prewarmNum = maxPoolCapacity;
        }
    }
    public HighJumpHintModel _highJumpHintModel;

    public List<HighJumpHintModel> activeJumpHintModels;

    public List<HighJumpHintModel> inactiveJumpHintModels;

    public int prewarmNum = 16;

    public int maxPoolCapacity = 50;

    public void Init()
    {
        activeJumpHintModels = new List<HighJumpHintModel>(16);

        inactiveJumpHintModels = new List<HighJumpHintModel>(16);

        for (int i = 0; i < prewarmNum; i++)
        {
            HighJumpHintModel jump = Instantiate(_highJumpHintModel,Vector3.zero, Quaternion.identity, this.transform);
            jump.Init();
            jump.gameObject.SetActive(false);
            inactiveJumpHintModels.Add(jump);
        }
    }


    public HighJumpHintModel Spawn(Vector3 position, Quaternion rotation, int segmentIndex)
    {
        HighJumpHintModel jumpHint = null;

        if (inactiveJumpHintModels.Count > 0)
        {
            // Takes the last inactive copy; a new one is instantiated only when the list is empty.
            jumpHint = inactiveJumpHintModels[inactiveJumpHintModels.Count - 1];

            inactiveJumpHintModels.Remove(jumpHint);

            activeJumpHintModels.Add(jumpHint);

            jumpHint.gameObject.SetActive(true);

            jumpHint.Config(position, rotation, segmentIndex);

            return jumpHint;
        }

        // create a new jumpHint-child model
        jumpHint = Instantiate(_highJumpHintModel, Vector3.zero, Quaternion.identity, this.transform);

        jumpHint.Init();

        jumpHint.Config(position, rotation, segmentIndex);

        activeJumpHintModels.Add(jumpHint);

        return jumpHint;
    }

    
    public void Despwawn(HighJumpHintModel jumpObject)
    {
        if (jumpObject != null)
        {
            if (activeJumpHintModels.Contains(jumpObject))
            {
                activeJumpHintModels.Remove(jumpObject);
            }

            // With the default capacity, the 51st returned copy is destroyed instead of kept.
            if (maxPoolCapacity > 0 && inactiveJumpHintModels.Count >= maxPoolCapacity)
            {
                Destroy(jumpObject.gameObject);
            }
            else
            {
                jumpObject.gameObject.SetActive(false);
                inactiveJumpHintModels.Add(jumpObject);
            }
        }
    }

    /// <summary>
    /// Returns the local z of the earliest-spawned copy still active, or 0 when none is active.
    /// </summary>
    public float GetFirstHint()
    {
        if(activeJumpHintModels.Count>0)
            return activeJumpHintModels[0].transform.localPosition.z;
        return 0;
    }
    public void ResetPool()
    {
        int activeJumpCount = activeJumpHintModels.Count;

        // Iterates backward because Despwawn removes entries from the active list.
        for (int i = activeJumpCount - 1; i >= 0; i--)
        {
            Despwawn(activeJumpHintModels[i]);
        }
    }

    /// <summary>
    /// Releases every active copy tagged with segmentIndex, iterating backward for the same reason.
    /// </summary>
    public void DespawnByIndex(int segmentIndex)
    {
        int activeJumpCount = activeJumpHintModels.Count;

        for (int i = (activeJumpCount - 1); i >= 0; --i)
        {
            if(activeJumpHintModels[i]._currentIndexSegment== segmentIndex)
            {
                Despwawn(activeJumpHintModels[i]);
            }
        }
    }
}
