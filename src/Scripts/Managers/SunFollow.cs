using UnityEngine;

// The sky above the character: a day and night cycle of DayNightCycleTime seconds (sun, dusk, moon, dawn) that runs
// while the sky follows the character, turning with it on the road's curves.
public class SunFollow : MonoBehaviour
{
    public enum TypeTimeEnviorment
    {
        sun,
        noSunMoon,
        moon,
    }

    public static SunFollow _this;

    public float DayNightCycleTime = 120f;
    public float _turnSpeed = 90f;
    // Share of each half of the cycle in which the sun (first half) or the moon (second half) is up.
    public float _lightShare = 0.45f;

    private float _time;
    private bool _isFollow = true;
    private float _angleY;
    private float _targetAngleY;

    private void Awake()
    {
        _this = this;
    }

    private void LateUpdate()
    {
        if (!_isFollow)
        {
            return;
        }
        _time = (_time + Time.deltaTime) % DayNightCycleTime;
        _angleY = Mathf.MoveTowards(_angleY, _targetAngleY, _turnSpeed * Time.deltaTime);
        Place();
    }

    // A new run in a world starts at sunrise.
    public void Init(TextureManager.WorldMap world)
    {
        _time = 0f;
        Respawn();
    }

    public void Respawn()
    {
        _angleY = _targetAngleY = MainCharacter._this._transform.eulerAngles.y;
        Place();
    }

    public void SetFollow(bool isFollow)
    {
        _isFollow = isFollow;
    }

    public void StartTurn(PathModelCurve.enumTypeTurn typeTurn)
    {
        _targetAngleY += typeTurn == PathModelCurve.enumTypeTurn.TurnRight ? 90f : -90f;
    }

    private void Place()
    {
        transform.position = MainCharacter._this._transform.position;
        transform.rotation = Quaternion.Euler(-360f * _time / DayNightCycleTime, _angleY, 0f);
    }

    // How far the sun or moon is across the sky: 0..1 while it is up, 1 and over when neither is.
    private float LightProgress()
    {
        return (_time / DayNightCycleTime % 0.5f) / _lightShare;
    }

    public TypeTimeEnviorment GetCurrentTime()
    {
        if (LightProgress() >= 1f)
        {
            return TypeTimeEnviorment.noSunMoon;
        }
        return _time < DayNightCycleTime * 0.5f ? TypeTimeEnviorment.sun : TypeTimeEnviorment.moon;
    }

    public bool IsSunInCenter()
    {
        float progress = LightProgress();
        return progress > 1f / 3f && progress < 2f / 3f;
    }

    public bool IsDay()
    {
        return GetCurrentTime() == TypeTimeEnviorment.sun;
    }

    public bool IsNight()
    {
        return GetCurrentTime() == TypeTimeEnviorment.moon;
    }
}
