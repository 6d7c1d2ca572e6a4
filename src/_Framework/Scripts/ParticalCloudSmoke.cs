/*
 * One pooled cloud-smoke effect that loops through its manager. Init places and rotates it, and a
 * coroutine then waits a random delay and plays the particle. After the particle's duration plus
 * OffsetCheat, the coroutine hides the effect and passes it back to
 * ParticalCloudSmokeManager.AddPartical, which calls Init again at a new spot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ParticalCloudSmoke : MonoBehaviour
{
    public ParticleSystem _partical;
    Coroutine _currentCoroutine;
    ParticalCloudSmokeManager _particalCloudSmokeManager;
    public float OffsetCheat = 0.5f;
    public float TimeStartMin = 0.5f;
    public float TimeStartMax = 1f;

    private void Awake()
    {
        _currentCoroutine = null;
    }

    public void Init(Vector3 position, float eulY, ParticalCloudSmokeManager particalCloudSmokeManager)
    {
        _particalCloudSmokeManager = particalCloudSmokeManager;
        transform.position = position;
        Vector3 euler = transform.eulerAngles;
        euler.y = eulY;
        transform.eulerAngles = euler;

        if (_currentCoroutine != null)
        {
            _particalCloudSmokeManager.StopCoroutine(_currentCoroutine);
        }
        // The coroutine runs on the manager because Unity cannot start one on an inactive object,
        // and this object is hidden between plays.
        _currentCoroutine = _particalCloudSmokeManager.StartCoroutine(PlayPartical(UnityEngine.Random.Range(TimeStartMin, TimeStartMax), _partical.duration+ OffsetCheat));
    }

    IEnumerator PlayPartical(float startTime, float duration)
    {
        yield return new WaitForSeconds(startTime);
        gameObject.SetActive(true);
        _partical.Play();
        yield return new WaitForSeconds(duration);
        gameObject.SetActive(false);
        _particalCloudSmokeManager.AddPartical(this);
    }
}
