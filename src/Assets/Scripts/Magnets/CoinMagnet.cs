/*
 * Turns the magnet's pickup area on or off through its box collider.
 */
using UnityEngine;
using DG.Tweening;

public class CoinMagnet : MonoBehaviour
{
    public BoxCollider _boxCollider;

    public void SetCoinMagnet(bool val)
    {
        _boxCollider.enabled = val;
    }
}
