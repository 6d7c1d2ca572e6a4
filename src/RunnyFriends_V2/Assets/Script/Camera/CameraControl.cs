/*
 * Drives a Unity camera through intro, follow, gameplay, death, end-of-event and head-start
 * sequences, but only when other code calls CameraLateUpdate after Init. `_cameraState` picks the
 * routine that runs each frame, and `_cameraSubState` steps through the phases inside it. Public
 * methods and DOTween completion callbacks change these two fields. The normal follow keeps the
 * offset captured at Init, orbits it around the look-at target by pitch and by the character's
 * yaw, and eases pitch and distance toward fly-mode values; a separate `_effectDieState` counter
 * replaces the following with short hit or fall reactions. The death sequence pulls the camera
 * away, spawns a road piece, respawns the character on it, tweens to a pose derived from the intro
 * orbit and then restarts that orbit, with `_varEffectDie` carrying timing, speed and the
 * character axes captured at death between phases.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI; 

public class CameraControl : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to whichever instance awoke last; other code reaches this
    /// camera through it.
    /// </summary>
    public static CameraControl _this;
    public enum TouchState
    {
        TOUCH_NONE = 0,
        TOUCH_DOWN = 1,
        TOUCH_DRAG = 2,
        TOUCH_UP = 3
    }
    public enum DirectionScroll
    {
        SCROLL_NONE = 0,
        SCROLL_LEFT = 1,
        SCROLL_RIGHT = 2,
    }
    /// <summary>
    /// CameraLateUpdate dispatches on Begin, Follow, Normal, Die, EndSpecial and HeadStart; Intro
    /// has no case, so in that state the camera is not moved per frame.
    /// </summary>
    public enum enumCameraState
    {
        cameraStateBegin = 0,
        cameraStateFollow,
        cameraStateNormal,
        cameraStateDie,
        cameraStateIntro,
        cameraEndSpecial,
        cameraHeadStart
    }

    public MainCharacter _mainChar;
    public Transform _lookatTarget;
    /// <summary>
    /// When true, the normal update recomputes the base pitch from the current transforms every
    /// frame instead of keeping the value taken in Init.
    /// </summary>
    public bool IsConfigTarget = false;

	/// <summary>
	/// Interpolation rate per second used with Mathf.LerpAngle to move the current pitch toward its
	/// target.
	/// </summary>
	public float SpeedRotate = 5.0f;
	/// <summary>
	/// Target pitch in degrees while the character is in fly mode.
	/// </summary>
	public float FlyModeAngle = 70.0f;
    /// <summary>
    /// Extra distance the camera is pushed back, along the line from the look-at target to the
    /// camera, while in fly mode.
    /// </summary>
    public float FlyModeDistance = 10f; 
    /// <summary>
    /// Lerp rate used only while the extra distance is below its target, that is while it is
    /// growing toward the fly-mode distance.
    /// </summary>
    public float SpeedMoveDistance = 1.0f;
    /// <summary>
    /// Seconds the ease-out takes to bring the extra distance back down to its target once it is at
    /// or above it.
    /// </summary>
    public float TimeMoveCamera = 2.0f;

    /// <summary>
    /// Road prefabs instantiated during the death sequence, the Mars one on the Mars map and the
    /// Ice one on the Ice map, as a spot for the respawned character to stand on.
    /// </summary>
    [HeaderAttribute("Die effect")]
    public RoadModel roadModelBeginIce; 
    public RoadModel roadModelBeginMars;
    /// <summary>
    /// Duration in seconds of the rise and sink tweens in InitRockMonkey and CloseRockMonkey.
    /// </summary>
    public float timeRockMonkey = 0.5f;
    public GameObject RockMonkey; 
    /// <summary>
    /// Objects hidden when a death effect starts outside the tutorial, and shown again when the
    /// death sequence reaches sub-state 2.
    /// </summary>
    public List<GameObject> listTemporRemove; 
    /// <summary>
    /// State shared by the death, end-of-event and head-start phases: a speed that grows or decays
    /// each frame, a phase timer, the end pose, and the character's forward and right axes frozen
    /// at the moment of death. The two Offset fields hold absolute positions set in ReSpawn, and
    /// their components are later reused as offsets along the frozen axes.
    /// </summary>
    private struct varEffectDie
    {
        public float speedMove;
        public float currentTime;
        public Vector3 targetEnd;
        public Vector3 EulTarget;
        public Vector3 OffsetFromBeginRoad;
        public Vector3 OffsetFromBeginRotate;
        public Vector3 MainCharDieForward;
        public Vector3 MainCharDieRight;
        public RoadModel roadPointer; 
    }

    
    /// <summary>
    /// Camera position minus character position at Init; every follow target is the character
    /// position plus this vector.
    /// </summary>
    Vector3 _offset;
	/// <summary>
	/// Resting pitch, the negated angle from GetAngleXOfTwoTransform; the orbit in the normal
	/// update rotates by the current pitch minus this value.
	/// </summary>
	float _baseAngleX;
    float _currentAngleX;
    /// <summary>
    /// Extra pull-back distance added on top of the offset; 0 outside fly mode.
    /// </summary>
    float _currentDistance;
    Transform _transform;
    /// <summary>
    /// Far clip distance captured once in Init, so ReSpawn can set base plus 100 on every call
    /// without the value growing.
    /// </summary>
    float _cameraBaseFar; 
    Camera _camera;

    varEffectDie _varEffectDie;

    enumCameraState _cameraState;

    [HeaderAttribute("Start Effect")]
    public float TimeStartEffectAutoRotate = 30; 
    /// <summary>
    /// The intro orbit swings yaw between minus and plus this many degrees around the character.
    /// </summary>
    public float AngleOfRotate = 90;
    float SpeedGoTo = 15;

    /// <summary>
    /// Current yaw of the intro orbit around the character.
    /// </summary>
    float _effectBeginAngleY;
    /// <summary>
    /// Phase within the current state; -1, set by ReSpawn, matches no branch in UpdateStateBegin,
    /// so the camera stays where ReSpawn put it until BeginRotate sets 0.
    /// </summary>
    public int _cameraSubState;

    /// <summary>
    /// Unrotated point of the intro orbit, set in ReSpawn; every orbit position is this point
    /// rotated about the character by the orbit yaw.
    /// </summary>
    Vector3 _startEffectBasePosition;
    /// <summary>
    /// Character position when following starts; the follow state waits until the character is more
    /// than 10 units from it.
    /// </summary>
    private Vector3 _portalStart;

    /// <summary>
    /// Stays false until Init finishes, so CameraLateUpdate does nothing before the offset and base
    /// angles exist.
    /// </summary>
    bool _isInited;
    /// <summary>
    /// Compared with fixed indices to decide whether RockMonkey is shown after a respawn.
    /// </summary>
    public int _currentChar, _currentSkin;

    /// <summary>
    /// Caches the transform and Camera component; Init depends on `_camera`, so this must have run
    /// first.
    /// </summary>
    void Awake()
    { 
        _this = this;
        _transform = transform;
        _camera = GetComponent<Camera>();
    }

	/// <summary>
	/// Captures the follow pose from where the camera sits in the scene relative to the character,
	/// so moving the camera in the scene changes the gameplay framing. `_mainChar` and
	/// `_lookatTarget` must be assigned before this runs.
	/// </summary>
	public void Init() {
        _offset = transform.position - _mainChar.transform.position;
        _baseAngleX = -GetAngleXOfTwoTransform(transform, _lookatTarget);

        _cameraBaseFar = _camera.farClipPlane;
        // ReSpawn reads `_offset`, `_baseAngleX` and `_cameraBaseFar`, so it has to come after
        // they are captured.
        ReSpawn();
        _isInited = true;
    }

    /// <summary>
    /// Resets pitch, distance and death-effect state and puts the camera at the start of the intro
    /// orbit. Example with offset (0,3,-5): base point = character + (0,12,-20) + (0,-11,0) =
    /// character + (0,1,-20); rotated -90 degrees about Y around the character, this gives
    /// character + (20,1,0), and the camera then looks at the target.
    /// </summary>
    public void ReSpawn() {
        _currentAngleX = _baseAngleX;
        _currentDistance = 0;
        _currentTime = 0;
        _baseDistance = _currentDistance;  
        _effectDieState = 0;
        _vectorMove = Vector3.zero;
        _cameraState = enumCameraState.cameraStateBegin;
        // Keeps UpdateStateBegin idle until BeginRotate starts the swing.
        _cameraSubState = -1;

        _startEffectBasePosition = _mainChar._transform.position + _offset * 4;
        _startEffectBasePosition += Vector3.down * 11;
        _transform.position = _startEffectBasePosition;

        _effectBeginAngleY = 0;

        // Raised while the camera is on the distant intro orbit; the value is rebuilt from the
        // captured base each time.
        _camera.farClipPlane = _cameraBaseFar + 100;  

        // Only the z component of this stored point is used later, to place the death-sequence
        // road along the frozen forward axis.
        _varEffectDie.OffsetFromBeginRoad = _startEffectBasePosition;

        // Replaces the 0 written above. With AngleOfRotate at its default of 90, this equals the
        // start of the first swing in sub-state 1, so the orbit begins without a jump.
        _effectBeginAngleY = -90;
        Vector3 pos = _startEffectBasePosition;
        pos = RotatePointAroundPoint(pos, _mainChar._transform.position, new Vector3(0, _effectBeginAngleY, 0)); 
        _transform.position = pos;
        _transform.LookAt(_lookatTarget);

        // The death sequence later overwrites only the y of these angles and tweens the camera to
        // them, so pitch and roll come from this intro pose.
        _varEffectDie.EulTarget = _transform.eulerAngles;
        // Its x, y and z become offsets along the frozen right, up and forward axes when the death
        // sequence computes its end position.
        _varEffectDie.OffsetFromBeginRotate = _transform.position;
   }


    /// <summary>
    /// Picks which reaction the normal update plays instead of following: 11 dashes the camera
    /// forward for a missed platform, and 1 applies the character's momentum with a shake for hits
    /// and drowning. Any other death type leaves the value unchanged.
    /// </summary>
    public void SetCameraStateDie() {
        if(_mainChar.LastTypeDie == MainCharacter.enumTypeDie.MissThePlatform)
        {
            _effectDieState = 11; 
        } 
        else if(_mainChar.LastTypeDie == MainCharacter.enumTypeDie.HitObstacleWhenRun ||
               _mainChar.LastTypeDie == MainCharacter.enumTypeDie.HitObstacleWhenShortJump ||
               _mainChar.LastTypeDie == MainCharacter.enumTypeDie.Drown)
        {
            _effectDieState = 1; 
        }
    }

    /// <summary>
    /// Sub-state 0 makes the next follow update capture the start point and reset the timer.
    /// </summary>
    public void StartFollow()
    {
        _cameraState = enumCameraState.cameraStateFollow;
        _cameraSubState = 0;
    }

    /// <summary>
    /// Turns the camera toward the point by at most speed times deltaTime degrees per call, so
    /// speed is in degrees per second.
    /// </summary>
    void SmoothLook(Vector3 target, float speed)
    {
        Quaternion rot = Quaternion.LookRotation(target - _transform.position);
        _transform.rotation = Quaternion.RotateTowards(_transform.rotation, rot, Time.deltaTime * speed);
    }

    /// <summary>
    /// Sub-state 0 makes UpdateStateBegin reset its timer on the next frame and then start the
    /// first swing.
    /// </summary>
    public void BeginRotate()
    {
        _cameraState = enumCameraState.cameraStateBegin;
        _cameraSubState = 0; 
    }

    void UpdateStateNormal()
	{
        // 0 means live following; any other value runs one of the death reactions below instead.
        // Values without a branch, such as 100, leave the camera where it is.
        if (_effectDieState == 0)
        {
            if (IsConfigTarget) {
                _baseAngleX = -GetAngleXOfTwoTransform(transform, _lookatTarget);
            }

            Vector3 cameraPos = _mainChar.transform.position + _offset;

            float defaultAngleX = _baseAngleX;
            if (_mainChar.IsFlyMode())
            {
                defaultAngleX = FlyModeAngle;
            }

            // LerpAngle takes the short way around 360 degrees, so pitch cannot spin the long way
            // when the target wraps.
            _currentAngleX = Mathf.LerpAngle(_currentAngleX, defaultAngleX, SpeedRotate * Time.deltaTime);
            transform.eulerAngles = new Vector3(_currentAngleX, 0, 0);
			
			// Orbits the offset point around the look-at target by the pitch change from rest and
			// by the character's yaw, keeping the camera behind the character as it turns.
			// Example: pitch 10 degrees above rest and character yaw 90 rotate the point by
			// Euler(10,90,0).
			cameraPos = RotatePointAroundPoint(cameraPos, _lookatTarget.position, new Vector3(_currentAngleX - _baseAngleX, _mainChar.transform.eulerAngles.y, 0));
			
			float defaultDistance = 0;
			if (_mainChar.IsFlyMode()) {
                 defaultDistance = FlyModeDistance;
            }
			
			// At or above the target, the distance eases out from `_baseDistance` over
			// TimeMoveCamera. Below it, the distance lerps up, the timer resets and
			// `_baseDistance` tracks the current value. Example: leaving fly mode at distance 10
			// eases from the last tracked value down to 0, with the timer starting from 0.
			if(_currentDistance >= defaultDistance) {
				_currentDistance = Pine.Util.StaticFunction.EaseOutQuint(_baseDistance, defaultDistance, _currentTime / TimeMoveCamera);
                _currentTime += Time.deltaTime;
			}else {
				_currentDistance = Mathf.Lerp(_currentDistance, defaultDistance, SpeedMoveDistance * Time.deltaTime);
                _currentTime = 0;
                _baseDistance = _currentDistance;
			}
			
			// Pushes the camera farther out along the target-to-camera direction by the extra
			// distance.
			Vector3 _trans = (cameraPos - _lookatTarget.position);
            _trans.Normalize();
			cameraPos += _trans * _currentDistance;
            transform.position = cameraPos;


            // Pitch was set before the orbit; yaw is copied from the character last, so the view
            // faces the character's heading.
            Vector3 angle = transform.eulerAngles;
            angle.y = _mainChar.transform.eulerAngles.y;
            transform.eulerAngles = angle;
        }
        else
        { 
            // State 1 runs for a single frame: it starts a velocity equal to the character's
            // forward speed, takes one step, begins the decay and starts a 0.3 s shake, then hands
            // over to state 2.
            if (_effectDieState == 1)
            {
                _effectDieState = 2;
                _vectorMove = _mainChar._transform.forward * _mainChar._currentSpeedMove;
                transform.position += _vectorMove * Time.deltaTime;
                // Each frame removes 1.5 times deltaTime of the velocity, which is close to
                // exponential decay; at 60 fps every frame keeps 97.5 percent.
                _vectorMove -= _vectorMove * 1.5f * Time.deltaTime;
                StartCoroutine(Shake(0.3f, 0.04f));

            }
            else if (_effectDieState == 2)
            {
                transform.position += _vectorMove * Time.deltaTime;
                _vectorMove -= _vectorMove * 1.5f * Time.deltaTime;
            }
            else if (_effectDieState == 11) // effect missPlatform
            {
                // The missed-platform dash starts at four times the character's speed along the
                // camera's own forward axis, then decays in state 12.
                _effectDieBeginSpeed = _mainChar._currentSpeedMove * 4f;
                _transform.position += _transform.forward * _effectDieBeginSpeed * Time.deltaTime;
                _effectDieState = 12;
            }
            else if (_effectDieState == 12) // effect missPlatform
            {
                _effectDieBeginSpeed -= _effectDieBeginSpeed * 1.5f * Time.deltaTime;
                // Decay alone never crosses zero, so this check only skips frames where the speed
                // has reached exactly zero.
                if (_effectDieBeginSpeed > 0)
                {
                    _transform.position += _transform.forward * _effectDieBeginSpeed * Time.deltaTime;
                }
            }
            else if (_effectDieState == 21)
            {
                // Captures the direction from the character to the camera and their distance, so
                // state 22 can keep the camera on that ray while the distance grows.
                _vectorMove = _transform.position - _mainChar._transform.position;
                _vectorMove.Normalize();
                _effectDieBeginSpeed = Vector3.Distance(_transform.position, _mainChar._transform.position);
                _effectDieState = 22;
            }
            else if (_effectDieState == 22)
            {
                Vector3 targetCam = _mainChar.transform.position + _vectorMove * _effectDieBeginSpeed;
                // Lerp clamps its factor to 1, so at any frame rate below 100 fps the camera snaps
                // straight to the target point.
                _transform.position = Vector3.Lerp(_transform.position, targetCam, 100 * Time.deltaTime);
                // The distance grows by 2.5 times itself per second, so the camera pulls away
                // faster and faster.
                _effectDieBeginSpeed += _effectDieBeginSpeed * 2.5f * Time.deltaTime;
            }
        }
	}

	int _effectDieState;
    float _effectDieBeginSpeed;
	Vector3 _vectorMove;
    float _currentTime;
    float _baseDistance;
    float _currentTimeEffectBegin;

    /// <summary>
    /// Value 100 has no branch in the normal update, so following stops. Momentum is applied for
    /// one frame only, and Shake with end state 0 restores following after 0.3 s.
    /// </summary>
    public void SetHitObstacle()
    {
        _effectDieState = 100;
        _vectorMove = _mainChar._transform.forward * _mainChar._currentSpeedMove;
        transform.position += _vectorMove * Time.deltaTime;
        _vectorMove -= _vectorMove * 1.5f * Time.deltaTime;
        StartCoroutine(Shake(0.3f, 0.04f, 0));

    }


    /// <summary>
    /// Sub-state 0 resets the timer. Sub-states 1 and 2 then alternate, each sweeping the orbit yaw
    /// from one extreme to the other with a sine ease-in-out over TimeStartEffectAutoRotate
    /// seconds.
    /// </summary>
    void UpdateStateBegin() {
        
        if(_cameraSubState == 0) {
            _cameraSubState = 1;
            _currentTimeEffectBegin = 0;
        }
        else if(_cameraSubState == 1) {
            // rotate + 
            _effectBeginAngleY = Pine.Util.StaticFunction.EaseInOutSine(-AngleOfRotate, AngleOfRotate, _currentTimeEffectBegin / TimeStartEffectAutoRotate);
            _currentTimeEffectBegin += Time.deltaTime;
            if (_currentTimeEffectBegin >= TimeStartEffectAutoRotate) {
                _cameraSubState = 2;
                _currentTimeEffectBegin = 0;
            }
        } 
        else if(_cameraSubState == 2) {
            // rotate -
            _effectBeginAngleY = Pine.Util.StaticFunction.EaseInOutSine(AngleOfRotate, -AngleOfRotate, _currentTimeEffectBegin / TimeStartEffectAutoRotate);
            _currentTimeEffectBegin += Time.deltaTime;
            if (_currentTimeEffectBegin >= TimeStartEffectAutoRotate) {
                _cameraSubState = 1;
                _currentTimeEffectBegin = 0;
            }
        }

        // Only positive sub-states move the camera, so the -1 set by ReSpawn and the single
        // initialising frame leave it in place.
        if(_cameraSubState >= 1) { 
			Vector3 pos = _startEffectBasePosition;
            pos = RotatePointAroundPoint(pos, _mainChar._transform.position, new Vector3(0, _effectBeginAngleY, 0));
            _transform.position = pos;
			_transform.LookAt(_lookatTarget);
        } 
    }

    /// <summary>
    /// Sub-state 1 drifts toward the follow point with a step that grows with elapsed time: after 2
    /// s the speed is 2 units per second. It waits at least 1 s and until the character is more
    /// than 10 units from the start point.
    /// </summary>
    void UpdateStateFollow() {
        if (_cameraSubState == 0)
        {
            SpeedGoTo = 5;
            _currentTimeEffectBegin = 0;
            _cameraSubState = 1;
            _portalStart = _mainChar.transform.position;
        }
        else if (_cameraSubState == 1)
        {
            Vector3 startPos = _mainChar._transform.position + _offset;
            float distance = Vector3.Distance(_mainChar._transform.position, _portalStart);
            // MoveTowards never overshoots, so the step limit only caps speed; a zero timer on the
            // first frame means no movement.
            _transform.position = Vector3.MoveTowards(_transform.position, startPos, _currentTimeEffectBegin * Time.deltaTime);
            _transform.LookAt(_lookatTarget.position);
            _currentTimeEffectBegin += Time.deltaTime;
            if (_currentTimeEffectBegin >= 1 && distance > 10)
            {
                _currentTimeEffectBegin = 0;
                startPos = _mainChar._transform.position + _offset;
                // The catch-up speed starts at the remaining gap, for example 8 units per second
                // for an 8-unit gap, and then grows by 45 percent of itself per second.
                SpeedGoTo = Vector3.Distance(_transform.position, startPos);
                _cameraSubState = 2;
            }
        }
        else if (_cameraSubState == 2)
        {
            Vector3 startPos = _mainChar._transform.position + _offset;
            _transform.position = Vector3.MoveTowards(_transform.position, startPos, SpeedGoTo * Time.deltaTime);
            _transform.LookAt(_lookatTarget.position);
            SpeedGoTo = SpeedGoTo + 0.45f * SpeedGoTo * Time.deltaTime;
            // MoveTowards returns the target exactly once it is within one step, so this equality
            // test ends the catch-up reliably.
            if (_transform.position == startPos)
                _cameraSubState = 10;
        }
        else if (_cameraSubState == 10)
        {
            // One normal update on the hand-over frame keeps the camera from pausing before the
            // state switches to normal.
            UpdateStateNormal();
            SetCameraNormal();
        }

      
    }

    public void SetCameraNormal()
    {

        _cameraState = enumCameraState.cameraStateNormal;
    }

    /// <summary>
    /// Unity does not call this method by its name, so all per-frame camera motion depends on other
    /// code calling it each frame after Init.
    /// </summary>
    public void CameraLateUpdate() {
        if (!_isInited)
        {
            return;
        }

        switch (_cameraState)
        {
            case enumCameraState.cameraStateBegin:
                UpdateStateBegin();
                break;
            case enumCameraState.cameraStateFollow:
                UpdateStateFollow();
                break;
            case enumCameraState.cameraStateNormal:
                UpdateStateNormal();
                break;
            case enumCameraState.cameraStateDie:
                UpdateStateDie();
                break;
            case enumCameraState.cameraEndSpecial:
                UpdateCameraEndLevel();
                break;
            case enumCameraState.cameraHeadStart:
                UpdateCameraHeadStart();
                break;
            default:
                break;
        }
    }
 

    /// <summary>
    /// Adds random noise to each quaternion component every frame for the given duration. The last
    /// jittered rotation stays in place until the next update that sets the rotation. Any endState
    /// other than -1 is written to `_effectDieState` when the shake ends.
    /// </summary>
    IEnumerator Shake(float duration, float deltaShake, int endState = -1)
    {

        Quaternion originRotation = transform.rotation; // remember original rotation
        while(duration > 0)
        {
            transform.rotation = new Quaternion(originRotation.x + Random.Range(-deltaShake, deltaShake),
                originRotation.y + Random.Range(-deltaShake, deltaShake),
                originRotation.z + Random.Range(-deltaShake, deltaShake),
                originRotation.w + Random.Range(-deltaShake, deltaShake));

            duration -= Time.deltaTime;
            yield return null;

        }

        if (endState != -1)
        {
            _effectDieState = endState;
        } 
    }

    /// <summary>
    /// Rotates the point about the centre by Euler angles. Example: (1,0,0) about the origin by
    /// (0,90,0) gives (0,0,-1).
    /// </summary>
    Vector3 RotatePointAroundPoint(Vector3 point, Vector3 center, Vector3 angles)
	{
		Vector3 dir = point - center;
		dir = Quaternion.Euler(angles) * dir;
		point = dir + center;
		return point;
	}

    // from -> to 
    float GetAngleXOfTwoTransform(Transform from, Transform to)
    {
        // The direction is expressed in the target's local frame, and Atan2(y, z) gives its
        // elevation. Example: local (0,-1,1) gives -45 degrees, which Init negates to a base pitch
        // of 45.
        Vector3 trans = to.position - from.position;
        trans = to.InverseTransformDirection(trans);
        float dirAngle = Mathf.Atan2(trans.y, trans.z) * Mathf.Rad2Deg;
		return dirAngle;
    }

    float GetAngleOfTwoTransform(Transform from, Transform to) {
        // Same method, but Atan2(x, z) gives the horizontal angle in the target's frame.
        Vector3 trans = to.position - from.position;
        trans = to.InverseTransformDirection(trans);
        float dirAngle = Mathf.Atan2(trans.x, trans.z) * Mathf.Rad2Deg;
        return dirAngle;
    }

    float GetAngleYOfTwoTransfrom(Transform from, Transform to) {
        // Same method, with Atan2(z, y) negated: the angle measured from the target's local up
        // axis.
        Vector3 trans = to.position - from.position;
        trans = to.InverseTransformDirection(trans);
        float dirAngle = -Mathf.Atan2(trans.z, trans.y) * Mathf.Rad2Deg;
        return dirAngle;
    }


    /// <summary>
    /// Enters the death state and chooses its opening. Hits start at sub-state 10 (back, then up)
    /// and hide the character model. A missed platform or drowning tilts the camera to look
    /// straight down over 0.5 s and starts at sub-state 1 (straight up). Other death types keep the
    /// previous sub-state.
    /// </summary>
    public void StartEffectDie()
    {  
        SettingEffectDie(); 

        if(_mainChar.LastTypeDie == MainCharacter.enumTypeDie.HitObstacleWhenRun ||
           _mainChar.LastTypeDie == MainCharacter.enumTypeDie.HitObstacleWhenShortJump)
        {
            _cameraSubState = 10;
            _varEffectDie.speedMove = 5f;

            // disable mainCharacter
            _mainChar._currentCharacterModel.gameObject.SetActive(false);
        }
        else if (_mainChar.LastTypeDie == MainCharacter.enumTypeDie.MissThePlatform ||
            _mainChar.LastTypeDie == MainCharacter.enumTypeDie.Drown)
        {
            gameObject.transform.DORotate(new Vector3(90f, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z), 0.5f).SetEase(Ease.Linear);
            _cameraSubState = 1; 
            _varEffectDie.speedMove = 10f; 
        }
    }
    
    /// <summary>
    /// Runs the reset from the end of the death sequence straight away, without animation or a road
    /// piece. ReSpawn and BeginRotate overwrite the 101 set here, leaving the intro orbit about to
    /// start.
    /// </summary>
    public void StartEffectDieEvent()
    {
        HudManager._this.ResetAll(true, false, false);
        HudManager._this.hasHudInGame = false;
        _mainChar.RePosition();
        CloudConfig.Instance.SetUpdate();

        _cameraSubState = 101; 
        ReSpawn();
        BeginRotate();

        if (_currentChar == 14 || (_currentChar == 0 && MainCharacter._this._debugChar == 15 && _currentSkin == 0))
        {
            SetActiceRockMonkey();
            RockMonkey.transform.position = Vector3.zero + new Vector3(0.0f, 1.26f, -0.37f);
        }
        if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._PLAYGAME && HudController.Instance._characterPlayNow)
        {
            EffectTeleport._this.StartEffect(SaveGame._this.GetCharacterPlaying()); 
        }
        SocialController.Instance._startSync = true; 
    }

    public bool _isDone;
     
    /// <summary>
    /// Shared by StartEffectDie and EndIntroMode. It freezes the character's forward and right
    /// axes, because the character is later moved and turned by its respawn while the sequence
    /// still needs the death-time frame.
    /// </summary>
    void SettingEffectDie()
    {
        _cameraState = enumCameraState.cameraStateDie;
        _varEffectDie.currentTime = 0;
        _varEffectDie.MainCharDieForward = _mainChar._transform.forward;
        _varEffectDie.MainCharDieRight = _mainChar._transform.right;
        CharacterSoundPlay._this.StartWindEffect();
        if(!TutorialControl._this.IsInTutorialState())
        {
            for (int i = 0; i < listTemporRemove.Count; i++)
            {
                listTemporRemove[i].SetActive(false);
            }
        }

        _isDone = false;
    }

    /// <summary>
    /// Same opening as a hit death, without hiding the character model.
    /// </summary>
    public void EndIntroMode()
    {
        SettingEffectDie();
        _cameraSubState = 10;
        _varEffectDie.speedMove = 5f;
    }


    /// <summary>
    /// Phases run in order: 1 or 10→11 move the camera away, then 2, 3, 4 and 5, and finally 100.
    /// Phases 3 and 5 have no branch and wait for a tween callback to advance.
    /// </summary>
    void UpdateStateDie()
    {

        if(_cameraSubState == 1) {
            // fly up
            _transform.position += Vector3.up * _varEffectDie.speedMove * Time.deltaTime;
            // Speed grows by five times itself per second, so the climb accelerates roughly
            // exponentially.
            _varEffectDie.speedMove += _varEffectDie.speedMove * 5.0f * Time.deltaTime;

            _varEffectDie.currentTime += Time.deltaTime;
            if (_varEffectDie.currentTime >= 1.5f) { // wait 1.5 s to descend
                // Subtracting instead of zeroing carries the overshoot of the last frame into the
                // next phase timer.
                _varEffectDie.currentTime -= 1.5f;
                _cameraSubState = 2;
                _varEffectDie.targetEnd = _transform.position;
                // The road goes 100 units behind the camera along the death-time forward axis, 4.5
                // lower, and shifted by the stored z. Example: camera (0,50,0), forward (0,0,1), z
                // -20 gives road (0,45.5,-120); intro offsets (20,1,0) along right, up and forward
                // then give end pose (20,46.5,-120).
                _varEffectDie.targetEnd += -_varEffectDie.MainCharDieForward * 100;
                _varEffectDie.targetEnd += Vector3.up * -4.5f;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieForward * _varEffectDie.OffsetFromBeginRoad.z;

                Vector3 position = _varEffectDie.targetEnd;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieRight * _varEffectDie.OffsetFromBeginRotate.x;
                _varEffectDie.targetEnd += Vector3.up * _varEffectDie.OffsetFromBeginRotate.y;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieForward * _varEffectDie.OffsetFromBeginRotate.z;

                // add roadModel
                if (TextureManager.Instance._useMap == TextureManager.WorldMap.Mars_Map)
                {
                    _varEffectDie.roadPointer = Instantiate(roadModelBeginMars);
                }
                else if (TextureManager.Instance._useMap == TextureManager.WorldMap.Ice_Map)
                {
                    _varEffectDie.roadPointer = Instantiate( roadModelBeginIce);
                }
                 
                _varEffectDie.roadPointer.transform.position = position; // road has default rotation 
                _varEffectDie.roadPointer.Init(false, false, 0, 0, 0, 0, Vector3.zero, true);
                _varEffectDie.roadPointer.transform.localScale = Vector3.one;
                Vector3 eulerAngle = Vector3.zero;
                eulerAngle.y = _mainChar._transform.eulerAngles.y;
                _varEffectDie.roadPointer.transform.eulerAngles = eulerAngle;

                // Rounded character yaw minus 90, keeping the same -90 degree yaw offset ReSpawn
                // uses for the intro orbit.
                _varEffectDie.EulTarget.y = Mathf.Round(_mainChar._transform.eulerAngles.y - 90f);

                // respawn main character
                _mainChar.Respawn();
                // The character is placed on the new road piece and turned to the same yaw as the
                // road.
                _mainChar._transform.position = _varEffectDie.roadPointer.transform.position;
                _mainChar._transform.eulerAngles = eulerAngle;

                if (_currentChar == 14 || (_currentChar == 0 && MainCharacter._this._debugChar == 15 && _currentSkin == 0))
                {
                    SetActiceRockMonkey();
                    RockMonkey.transform.position = _varEffectDie.roadPointer.transform.position + new Vector3(0.0f, 1.26f, -0.37f);
                }
            }
        }
        else if(_cameraSubState == 2) {
            // Phase 2 runs for a single frame: it restores the hidden objects, restarts sun and
            // cloud following, and starts two tweens. Phase 3 then idles until the move finishes.
            foreach(GameObject o in listTemporRemove)
            {
                o.SetActive(true);
            }

            SunFollow._this.Respawn(); 
            SunFollow._this.SetFollow(true);
            CloudConfig.Instance.SetFollow(true);


            _cameraSubState = 3;
            Vector3 newTarget = _transform.position;
            // The camera glides 95 units back along the death-time forward axis over 1 s while its
            // pitch levels to a fixed angle over 0.25 s.
            newTarget += -_varEffectDie.MainCharDieForward * 95f;

            gameObject.transform.DORotate(new Vector3(20.78693f, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z), 0.25f).SetEase(Ease.Linear);

            gameObject.transform.DOMove(newTarget, 1).SetEase(Ease.Linear).OnComplete(delegate 
                        { 
                            _cameraSubState = 4; 
                            CharacterSoundPlay._this.EndWindEffect();
                            SoundBackGroundManager._this.SetBackgroundMusicMainMenu();
                        });
        }
        else if(_cameraSubState == 4) {
            // Runs once: moves and rotates to the end pose over 1.5 s. Phase 5 idles until the
            // rotation finishes and moves to 100.
            _cameraSubState = 5;
            gameObject.transform.DOMove(_varEffectDie.targetEnd, 1.5f).SetEase(Ease.OutSine);
            gameObject.transform.DORotate(_varEffectDie.EulTarget, 1.5f).SetEase(Ease.OutSine).
                        OnComplete(delegate { _cameraSubState = 100; HudManager._this.ResetAll(true, false, false); });
        }
        // next die effect 
        else if(_cameraSubState == 10) {
            // Backs away along the death-time forward axis, with speed growing by three times
            // itself per second.
            _transform.position += -_varEffectDie.MainCharDieForward * _varEffectDie.speedMove * Time.deltaTime;
            _varEffectDie.speedMove += _varEffectDie.speedMove * 3.0f * Time.deltaTime;

            _varEffectDie.currentTime += Time.deltaTime;
            if (_varEffectDie.currentTime >= 1.5f)
            { // wait 1.5 s to next state  
                _varEffectDie.currentTime -= 1.5f;
                _cameraSubState = 11;

                // After backing away, the camera turns to look straight down before climbing in
                // phase 11.
                gameObject.transform.DORotate(new Vector3(90f, gameObject.transform.eulerAngles.y, gameObject.transform.eulerAngles.z), 0.5f).SetEase(Ease.Linear);
            }
        }
        else if(_cameraSubState == 11) {
            // Climbs for 1 s, then computes the same road and end pose as phase 1, and also shows
            // the character model hidden at the start of the death.
            _transform.position += Vector3.up * _varEffectDie.speedMove * Time.deltaTime;
            _varEffectDie.speedMove += _varEffectDie.speedMove * 3.0f * Time.deltaTime;

            _varEffectDie.currentTime += Time.deltaTime;
            if (_varEffectDie.currentTime >= 1.0f) { // wait 1 s to desend  
				_varEffectDie.currentTime-=1.0f;
                _cameraSubState = 2;
                _varEffectDie.targetEnd = _transform.position;
                _varEffectDie.targetEnd += -_varEffectDie.MainCharDieForward * 100;
                _varEffectDie.targetEnd += Vector3.up * -4.5f;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieForward * _varEffectDie.OffsetFromBeginRoad.z;

                Vector3 position = _varEffectDie.targetEnd;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieRight * _varEffectDie.OffsetFromBeginRotate.x;
                _varEffectDie.targetEnd += Vector3.up * _varEffectDie.OffsetFromBeginRotate.y;
                _varEffectDie.targetEnd += _varEffectDie.MainCharDieForward * _varEffectDie.OffsetFromBeginRotate.z;

                // add roadModel  
                switch (TextureManager.Instance._useMap)
                {
                    case TextureManager.WorldMap.Mars_Map:
                        _varEffectDie.roadPointer = Instantiate(roadModelBeginMars);
                        break;
                    case TextureManager.WorldMap.Ice_Map:
                        _varEffectDie.roadPointer = Instantiate(roadModelBeginIce);
                        break;
                }
                _varEffectDie.roadPointer.transform.position = position; // road has default rotation 
                _varEffectDie.roadPointer.Init(false, false, 0, 0, 0, 0, Vector3.zero, true);
                _varEffectDie.roadPointer.transform.localScale = Vector3.one;
                Vector3 eulerAngle = Vector3.zero;
                eulerAngle.y = _mainChar._transform.eulerAngles.y;
                _varEffectDie.roadPointer.transform.eulerAngles = eulerAngle;

                _varEffectDie.EulTarget.y = Mathf.Round(_mainChar._transform.eulerAngles.y - 90f);

                // respawn main character
                _mainChar._currentCharacterModel.gameObject.SetActive(true);
                _mainChar.Respawn();
                _mainChar._transform.position = _varEffectDie.roadPointer.transform.position;
                _mainChar._transform.eulerAngles = eulerAngle;

                if (_currentChar == 14 || (_currentChar == 0 && MainCharacter._this._debugChar == 15 && _currentSkin == 0))
                {
                    SetActiceRockMonkey();
                    RockMonkey.transform.position = _varEffectDie.roadPointer.transform.position + new Vector3(0.0f, 1.26f, -0.37f);
                }
            }
        }
        else if(_cameraSubState == 100) {
            // Single frame: resets the character and camera back to the intro orbit. BeginRotate
            // overwrites the 101 and switches the state to begin. The road piece is destroyed once
            // the character has been repositioned.
            HudManager._this.hasHudInGame = false;
            _mainChar.RePosition();
            CloudConfig.Instance.SetUpdate();

            _cameraSubState = 101; 
            ReSpawn();
            BeginRotate();
            Destroy(_varEffectDie.roadPointer.gameObject);
            if (_currentChar == 14 || (_currentChar == 0 && MainCharacter._this._debugChar == 15 && _currentSkin == 0))
            {
                SetActiceRockMonkey();
                RockMonkey.transform.position = Vector3.zero + new Vector3(0.0f, 1.26f, -0.37f);
            }
            
            if (HudController.Instance.GetLastScreenStatus() == HudController.ScreenStatus._PLAYGAME && HudController.Instance._characterPlayNow)
            {
                EffectTeleport._this.StartEffect(SaveGame._this.GetCharacterPlaying());
            }

            SocialController.Instance._startSync = true;
            // Set only here, at the very end, so callers can poll it to learn that the death
            // sequence is over.
            _isDone = true;
        }
    }

    /// <summary>
    /// Shows RockMonkey and gives all its mesh renderers one material: the decor material during a
    /// special event, otherwise one chosen by the current world. Outside an event, only the Mars
    /// and Ice maps pick a material.
    /// </summary>
    public void SetActiceRockMonkey()
    {
        RockMonkey.SetActive(true);
        // set texture for RockMonkey
        MeshRenderer[] mshR = RockMonkey.GetComponentsInChildren<MeshRenderer>();
        Material mat = null;
        if (SegmentManager._this._isSpecialEvent)
        {
            mat = TextureManager.Instance.GetMaterialDecor();
        }
        else
        {
            switch (SaveGame._this.GetCurrentWorldPlay())
            {
                case TextureManager.WorldMap.Mars_Map:
                    mat = TextureManager.Instance.GetMaterialMountain();
                    break;
                case TextureManager.WorldMap.Ice_Map:
                    mat = TextureManager.Instance.GetMaterialDecor();
                    break;
            }
        } 
       
        foreach (MeshRenderer m in mshR)
        {
            m.material = mat;
        }
    }

    /// <summary>
    /// Raises RockMonkey from y -2.5 to y 1.26 at fixed world x and z over timeRockMonkey seconds.
    /// </summary>
    public void InitRockMonkey()
    {
        SetActiceRockMonkey();
        RockMonkey.transform.position = Vector3.zero + new Vector3(0.0f, -2.50f, -0.37f);
        Vector3 posTarget = Vector3.zero + new Vector3(0.0f, 1.26f, -0.37f);
        RockMonkey.transform.DOMove(posTarget, timeRockMonkey);
    }

    /// <summary>
    /// The reverse of InitRockMonkey; the object is deactivated only when the sink tween completes.
    /// </summary>
    public void CloseRockMonkey()
    {
        RockMonkey.transform.position = Vector3.zero + new Vector3(0.0f, 1.26f, -0.37f);
        Vector3 posTarget = Vector3.zero + new Vector3(0.0f, -2.50f, -0.37f);
        RockMonkey.transform.DOMove(posTarget, timeRockMonkey).OnComplete(delegate
        {
            RockMonkey.SetActive(false); 
        });
    }

	/// <summary>
	/// Goes straight to normal following, skipping the intro and catch-up. The orbit position set
	/// by ReSpawn is overwritten by the next normal update.
	/// </summary>
	public void SetRevive() {
		ReSpawn();
		SetCameraNormal();
		_effectDieState = 0;
	}

    /// <summary>
    /// Overlay faded to alpha 0.8 to blur the view; `_isBlurCamera` changes only when a fade
    /// finishes.
    /// </summary>
    public Image blurImage;
    public void EnableBlurCamera()
    {
		blurImage.gameObject.SetActive(true); 
		blurImage.DOFade(0.8f, 0.25f).OnComplete(delegate
        {
            _isBlurCamera = true;
        });
    }

    public void DisableBlurCamera()
    {
        // The image stays active through the fade-out and is disabled only when the fade
        // completes.
        blurImage.DOFade(0.0f, 0.25f).OnComplete(delegate
        {
            blurImage.gameObject.SetActive(false); 
            _isBlurCamera = false;
        });
    }

    bool _isBlurCamera;

    /// <summary>
    /// State and sub-state saved by SetStartHead and restored when the head start ends.
    /// </summary>
    enumCameraState oldenumCameraState;
    int old_cameraSubState;
    /// <summary>
    /// Durations in seconds of the two head-start phases.
    /// </summary>
    public float _time1, _time2;
    /// <summary>
    /// World z coordinate the character is moved to when the head start ends.
    /// </summary>
    public float _endpost;

    /// <summary>
    /// Starts the end-of-event pull-back at 10 units per second along the character's current
    /// forward axis, moving backward.
    /// </summary>
    public void SetEndLevel()
    {
        _cameraSubState = 1;
        _varEffectDie.currentTime = 0;
        _varEffectDie.MainCharDieForward = _mainChar._transform.forward;
        _varEffectDie.MainCharDieRight = _mainChar._transform.right;

        _cameraState = enumCameraState.cameraEndSpecial;
        _varEffectDie.speedMove = 10f; 

        EffectInstantGame.Instance.SetEndEvent();
    }

    void UpdateCameraEndLevel()
    {
        switch (_cameraSubState)
        {
            case 1:
                {
                    // Speed decays by itself per second, roughly 10·e^-t, so in 2 s the camera
                    // travels about 8.6 units and slows to about 1.35 units per second.
                    _transform.position += -_varEffectDie.MainCharDieForward * _varEffectDie.speedMove * Time.deltaTime;
                    _varEffectDie.speedMove -= _varEffectDie.speedMove * 1f * Time.deltaTime;

                    _varEffectDie.currentTime += Time.deltaTime;
                    // After 2 s the character is stopped and killed. Sub-state 11 has no case
                    // here, so the camera then holds still.
                    if (_varEffectDie.currentTime >= 2f)
                    {
                        MainCharacter._this._currentSpeedMove = 0;
                        MainCharacter._this.OnDie(MainCharacter.enumTypeDie.EndSpecialEvent);
                        _cameraSubState = 11; 
                    }
                }
                break;
            default:
                break;
        }
    }

    public enumCameraState GetCameraState()
    {
        return _cameraState;
    }


    /// <summary>
    /// Saves the current state, gives the camera the character's speed, and stops the character so
    /// only the camera moves during the head start.
    /// </summary>
    public void SetStartHead()
    {
        old_cameraSubState = _cameraSubState;
        _cameraSubState = 1;
        _varEffectDie.currentTime = 0;
        _varEffectDie.MainCharDieForward = _mainChar._transform.forward;
        _varEffectDie.MainCharDieRight = _mainChar._transform.right;
        oldenumCameraState = _cameraState;
        _cameraState = enumCameraState.cameraHeadStart;
        _varEffectDie.speedMove = MainCharacter._this._currentSpeedMove * 1f;
        MainCharacter._this._currentSpeedMove = 0;
    }

    void UpdateCameraHeadStart()
    {
        // Subtracting the negated forward axis moves the camera forward; speed grows by itself per
        // second, doubling about every 0.69 s.
        _transform.position -= -_varEffectDie.MainCharDieForward * _varEffectDie.speedMove * Time.deltaTime;
        _varEffectDie.speedMove += _varEffectDie.speedMove * 1.0f * Time.deltaTime;

        _varEffectDie.currentTime += Time.deltaTime;
        switch (_cameraSubState)
        {
            case 1:
                // The end of phase 1 triggers the stuck check and white effect and restarts the
                // timer for phase 2.
                if (_varEffectDie.currentTime >= _time1)
                {
                    _cameraSubState = 2;
                    MainCharacter._this.SetCheckCharacterStuck();
                    LoadingMini.Instance.SetWhiteEffect();
                    _varEffectDie.currentTime = 0;
                } 
                break;
            case 2:
                // Restores the saved state and sub-state, adds a random head-start score from 0 to
                // 4, and places the character at z `_endpost`, keeping its x and y.
                if (_varEffectDie.currentTime >= _time2)
                {
                    _cameraSubState = 2;
                    _cameraState = oldenumCameraState;
                    _cameraSubState = old_cameraSubState;
                    MainCharacter._this.SetScoreHeadStart(Random.Range(0,5));
                    MainCharacter._this.ConfigValueForSegment(true);
                    Transform trans = MainCharacter._this._transform;
                    MainCharacter._this._transform.position = new Vector3(trans.position.x, trans.position.y, _endpost);
                }
                break;
        }

    }
}
