/*
 * One pooled footstep particle. Init moves it and restarts its play coroutine on the
 * ParticalFootManager singleton, which keeps it shown for the particle's duration and then hides
 * it so the manager can hand it out again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticalFoot : MonoBehaviour
{
    public ParticleSystem _partical;

    Coroutine _currrentCoroutine;
    private void Awake()
    {
        _currrentCoroutine = null;
    }

    public void Init(Vector3 position)
    {
        transform.position = position;
        if (_currrentCoroutine != null)
            ParticalFootManager._this.StopCoroutine(_currrentCoroutine);

        _currrentCoroutine = ParticalFootManager._this.StartCoroutine(PlayPartical());
        
    }


    IEnumerator PlayPartical()
    {
        gameObject.SetActive(true);
        _partical.Play();
        yield return new WaitForSeconds(_partical.duration);
        gameObject.SetActive(false);
    }
}
