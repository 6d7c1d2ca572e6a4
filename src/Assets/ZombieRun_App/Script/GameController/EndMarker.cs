/*
 * Component whose only data is the IsForceCamera flag.
 */
using UnityEngine;

public class EndMarker : MonoBehaviour
{
    public bool IsForceCamera;
}
