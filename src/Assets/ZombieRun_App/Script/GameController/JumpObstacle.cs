/*
 * Returns _pointForce normalized and scaled by _forceSpeed, so (0, 2, 0) gives (0, 800, 0).
 */
using UnityEngine;

public class JumpObstacle : MonoBehaviour
{
    public Vector3 _pointForce;
    public float _forceSpeed = 800;
    private void Reset()
    {
        _pointForce = Vector3.up;
    }

    public Vector3 GetForce()
    {
        Vector3 force = _pointForce;
        force.Normalize();
        return force * _forceSpeed;
    }
}
