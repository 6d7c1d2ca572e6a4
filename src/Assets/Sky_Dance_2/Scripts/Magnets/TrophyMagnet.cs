/*
 * Sets the trophy magnet's pull range by resizing its sphere collider.
 */
using UnityEngine;
using DG.Tweening;
public class TrophyMagnet : MonoBehaviour
{
	public SphereCollider _sphereCollider;
	public float _radius = 0.5f;
	public void SetTrophyMagnet(float rad){
		_sphereCollider.radius = rad;
	}

}
