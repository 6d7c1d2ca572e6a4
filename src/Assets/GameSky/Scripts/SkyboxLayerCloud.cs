/*
 * Advances the skybox material's _Rotation by Speed per second each frame, wrapping it by 360 so
 * the value stays bounded.
 */
using UnityEngine;

public class SkyboxLayerCloud : MonoBehaviour
{
    public Skybox Skybox;
    public float Speed = 1f;

    void Update ( )
    {
        var rot = Skybox.material.GetFloat("_Rotation");
        rot += Speed * Time.deltaTime;

        if (rot > 360)
        {
            rot -= 360;
        }
        if (rot < 0)
        {
            rot += 360;
        }

        Skybox.material.SetFloat("_Rotation", rot);
    }
}
