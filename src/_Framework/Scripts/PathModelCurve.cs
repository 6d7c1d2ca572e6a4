/*
 * Describes a 90 degree turn around _circleCenter. InitValue sets the turn direction, flipping it
 * when the parent is mirrored, and places a reference point beside the center. InitPoint measures
 * where a start point sits on the arc and, on first entry, the time needed to finish it.
 * GetCurrentPosition then turns a 0 to 1 progress value into a point on the circle.
 */
using UnityEngine;

public class PathModelCurve : PathModel
{
    public enum enumTypeTurn { TurnLeft, TurnRight }
    public GameObject _beginCurve;
    public GameObject _endCurve;
    public Transform _circleCenter;

    [HideInInspector]
    public float _targetAngle = 0;
    [HideInInspector]
    public float _baseAngle = 0;
    float _beginAngle = 0;
    float _toAngle;
    float _baseBeginAngle;

    public enumTypeTurn _typeTurn = enumTypeTurn.TurnRight;
    [HideInInspector]
    public enumTypeTurn _currentTypeTurn;


    float _distanceToCenter;
    Vector3 _position0;
    public void InitValue()
    {
        _currentTypeTurn = _typeTurn;
        if (transform.parent.localScale.x == -1)
        {
            if (_currentTypeTurn == enumTypeTurn.TurnRight)
                _currentTypeTurn = enumTypeTurn.TurnLeft;
            else if (_currentTypeTurn == enumTypeTurn.TurnLeft)
                _currentTypeTurn = enumTypeTurn.TurnRight;
        }
        _position0 = _circleCenter.position;
        _position0 += transform.right * _circleCenter.localPosition.x;
    }

    public void InitPoint(Transform startPoint, bool isFirstTime, out float currentTime, out float totalTime)
    {
        totalTime = 0;
        Vector3 pointCurve = startPoint.position;
        pointCurve.y = _circleCenter.position.y;
        // AngleSigned returns Vector3.Angle, an unsigned value from 0 to 180 degrees.
        _beginAngle = AngleSigned(pointCurve, _position0, _circleCenter.position);
        _distanceToCenter = Vector3.Distance(pointCurve, _circleCenter.position);

        if (isFirstTime)
        {
            _baseAngle = startPoint.eulerAngles.y;
            if (_currentTypeTurn == enumTypeTurn.TurnRight)
            {
                _targetAngle = _baseAngle + 90;
            }
            else if (_currentTypeTurn == enumTypeTurn.TurnLeft)
            {
                _targetAngle = _baseAngle - 90;
            }
            _toAngle = 90;

            SunFollow._this.StartTurn(_currentTypeTurn);
            currentTime = 0;
            _baseBeginAngle = _beginAngle;

            // Arc length is the circumference times the share of the remaining angle. For example,
            // radius 10 and begin angle 0 give 62.83 × 90/360 ≈ 15.7, and a speed of 20 gives
            // about 0.79 seconds.
            float totalLong = _distanceToCenter * 2 * Mathf.PI;
            float beginAngle = Mathf.Abs(_toAngle - _baseBeginAngle);
            totalLong *= beginAngle / 360;
            float speed = MainCharacter._this._currentSpeedMove * MainCharacter._this.CurveDeltaSpeed;
            totalTime = totalLong / speed;
        }
        else
        {
            float f1 = _beginAngle - _baseBeginAngle;
            float f2 = _toAngle - _baseBeginAngle;
            // Progress is a fraction of the turn; for example, base 0 and current 45 give 0.5.
            currentTime = Mathf.Abs(f1 / f2);
        }
    }

    public Vector3 GetCurrentPosition(float t)
    {
        t = Mathf.Clamp01(t);
        Vector3 ret = _circleCenter.position;
        float angle = Mathf.Lerp(_baseBeginAngle, _toAngle, t);
        // Angle 0 puts the point one radius along this transform's right, and angle 90 puts it one
        // radius along its forward. For example, t 0.5 from base 0 gives 45 degrees, about 0.71
        // radius on each axis.
        ret += transform.forward * Mathf.Sin(angle * Mathf.Deg2Rad) * _distanceToCenter;
        ret += transform.right * Mathf.Cos(angle * Mathf.Deg2Rad) * _distanceToCenter;
        return ret;
    }

    public static float AngleSigned(Vector3 a, Vector3 b, Vector3 c)
    {
        var a1 = a - c;
        var b1 = b - c;
        float angle = Vector3.Angle(a1, b1);
        return angle;
    }
}
