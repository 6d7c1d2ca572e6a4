/*
 * Pooled hint: Init hides it, and Config records its segment index, places and rotates it, then
 * shows it.
 */
using UnityEngine;

public class HighJumpHintModel : MonoBehaviour
{
    public int _currentIndexSegment;
    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void Config(Vector3 position, Quaternion rotation, int indexSegment)
    {
        _currentIndexSegment = indexSegment;
        transform.position = position;
        transform.rotation = rotation;
        gameObject.SetActive(true);
    }
}
