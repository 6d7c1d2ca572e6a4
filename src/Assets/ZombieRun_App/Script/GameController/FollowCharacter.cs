/*
 * Keeps this object at the offset from the main character that it had at Start. It can also spin
 * ObjectFollow around its local Y axis.
 */
using UnityEngine;

public class FollowCharacter : MonoBehaviour
{
    public Transform ObjectFollow;
   public float SpeedRotate=1;
    public bool _isRotate = true;
    Transform MainChar;
    Vector3 _offsetFromMain;
    bool IsFollow;
    void Start()
    {
        MainChar = MainCharacter._this._transform;
        // Captured once, so MainCharacter._this must exist before this Start runs.
        _offsetFromMain = transform.position - MainChar.position;
        IsFollow = true;
    }
    public void SetFollow(bool isFollow)
    {
        IsFollow = isFollow;
    }
    /// <summary>
    /// Unity runs LateUpdate after every Update, so this follows the character's final position for
    /// the frame.
    /// </summary>
    public void LateUpdate()
    {
        if (IsFollow && this.gameObject.activeSelf)
        {
            if (_isRotate)
            {
                // Adds SpeedRotate degrees per second to the Y angle.
                Vector3 rotate = ObjectFollow.localEulerAngles+Vector3.up * SpeedRotate * Time.deltaTime;
                ObjectFollow.localEulerAngles = rotate;
            }
            Vector3 newLocation = MainChar.position + _offsetFromMain;
            this.transform.position = newLocation;
        }
    }

}
