/*
 * Turns left-button presses above the bottom 200 pixels of the screen into a horizontal drag. Each
 * LateUpdate measures how far the mouse moved in x since the last frame, adds a quarter of that to
 * _offsetMove and records the scroll direction. After release, _offsetMove shrinks by 10% per
 * frame until it is within ±3, then snaps to zero. Awake publishes the component as Instance so
 * other code can read these public fields.
 */
using UnityEngine;

public class TouchHudControl : MonoBehaviour {

	public static TouchHudControl Instance;

	public CameraControl.TouchState _touchState;

	public CameraControl.DirectionScroll _directionScroll;

	public float _offsetDragX;
	private float _touchDragX;

	public float _offsetMove;

	void Awake()
	{
		Instance = this;
	}

	// Update is called once per frame
	void LateUpdate () {
			UpdateTouchMouse ();
	}

	private void UpdateTouchMouse()
	{
		// A press at or below y = 200 never starts a drag, so the bottom strip of the screen is
		// left to other controls.
		if (Input.GetMouseButtonDown(0) && Input.mousePosition.y > 200f){

			// A press while already dragging does not reset the anchor.
			if (_touchState == CameraControl.TouchState.TOUCH_NONE || _touchState == CameraControl.TouchState.TOUCH_UP) {
				
				_touchState = CameraControl.TouchState.TOUCH_DRAG;

				_directionScroll = CameraControl.DirectionScroll.SCROLL_NONE;

				_offsetDragX = 0f;
				_touchDragX = Input.mousePosition.x;
			}


		}

		if (_touchState == CameraControl.TouchState.TOUCH_DRAG) {
			// Example: anchor at x 100 and mouse now at 112 gives _offsetDragX 12, and _offsetMove
			// grows by 3. On the frame the drag starts, the delta is 0 because the anchor was just
			// set.
			_offsetDragX = Input.mousePosition.x - _touchDragX;

			_touchDragX = Input.mousePosition.x;

			_offsetMove += _offsetDragX*0.25f;

			// A zero delta keeps the previous direction.
			if (_offsetDragX < 0f) {
				_directionScroll = CameraControl.DirectionScroll.SCROLL_LEFT;
			} else if (_offsetDragX > 0f) {
				_directionScroll = CameraControl.DirectionScroll.SCROLL_RIGHT;
			}

		}

		if (Input.GetMouseButtonUp(0) && _touchState == CameraControl.TouchState.TOUCH_DRAG){
			_touchState = CameraControl.TouchState.TOUCH_UP;
		}

		if (_touchState == CameraControl.TouchState.TOUCH_UP || _touchState == CameraControl.TouchState.TOUCH_NONE) {

			// Example: 10 becomes 9, then 8.1, and so on until it falls inside (-3, 3), where it
			// is cleared. This decay also runs while idle (TOUCH_NONE).
			if( _offsetMove > -3f && _offsetMove < 3f)
			{
				_offsetMove = 0f;
			} else 
			{
				_offsetMove *= 0.9f;
			}

		}
	}
}
