/*
 * Runs a floating on-screen joystick. A press places and shows the background and thumb at the
 * touch point, drags move the thumb and record a unit direction, and release hides both and zeroes
 * the direction. While the pad is held, Update pulls the background toward the thumb once the drag
 * passes a threshold and keeps it inside its parent. GetDirection eases the value it returns
 * toward the raw direction by a fixed step per call.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class TouchPad : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
	public GameObject player;
	public float smoothing;
	public float threshhold;
	public float threshholdSpeed;
	public Image joystickBackground;
	public Image joystickThumb;

	private Vector2 currentPosition;
	private Vector2 origin;
	private Vector2 direction;
	private Vector2 smoothDirection;
	private bool touched;

	/// <summary>
	/// Only the pointer that started the touch drives drag and release, and other fingers are
	/// ignored until it lifts.
	/// </summary>
	private int pointerID;

	private float distance;
	private float dragDistance;

	private float parentX;
	private float parentY;
    private float thisX;
    private float thisY;

	void Awake()
	{
		direction = Vector2.zero;
		touched = false;

		joystickBackground.enabled = false;
		joystickThumb.enabled = false;

		parentX = joystickBackground.transform.parent.GetComponent<RectTransform> ().rect.width;
		parentY = joystickBackground.transform.parent.GetComponent<RectTransform> ().rect.height;

		thisX = joystickBackground.GetComponent<RectTransform> ().rect.width;
		thisY = joystickBackground.GetComponent<RectTransform> ().rect.height;
	}

	void Update()
	{
		if (touched) {

			dragDistance = Vector2.Distance (currentPosition, origin);

			// Past the threshold the background trails the thumb by at most threshholdSpeed units
			// per frame, and origin follows it so the next direction is measured from the moved
			// centre.
			if (dragDistance > threshhold) 
			{
				joystickBackground.transform.position = Vector2.MoveTowards (joystickBackground.transform.position, joystickThumb.transform.position, threshholdSpeed);
				origin = joystickBackground.transform.position;
			}

			// Keeps the background inside the parent rect (half its size each side of the centre) minus
			// half its own size, for example a parent width of 400 and a background width of 100 gives
			// an x range of −150 to 150.
			float clampedX = Mathf.Clamp (joystickBackground.transform.localPosition.x, -parentX/2+thisX/2, parentX/2-thisX/2);
			float clampedY = Mathf.Clamp (joystickBackground.transform.localPosition.y, -parentY/2+thisY/2, parentY/2-thisY/2);

			joystickBackground.transform.localPosition = new Vector3 (clampedX, clampedY, joystickBackground.transform.localPosition.z);
		}
	}

	public void OnPointerDown(PointerEventData data)
	{
		if (!touched)
		{
			touched = true;

			pointerID = data.pointerId;
			origin = data.position;

			joystickBackground.transform.position = origin;
			joystickThumb.transform.position = origin;

			joystickBackground.enabled = true;
			joystickThumb.enabled = true;
		}
	}

	public void OnDrag(PointerEventData data)
	{
		if (data.pointerId == pointerID)
		{
			currentPosition = data.position;

			Vector2 directionRaw = currentPosition - origin;

			direction = directionRaw.normalized;

			joystickThumb.transform.position = data.position;
		}
	}

	public void OnPointerUp(PointerEventData data)
	{
		if (data.pointerId == pointerID)
		{
			direction = Vector2.zero;
			touched = false;

			joystickBackground.enabled = false;
			joystickThumb.enabled = false;
		}
	}

	/// <summary>
	/// Each call moves the smoothed value at most smoothing units toward direction, so the easing
	/// rate depends on how often this is called; with smoothing 0.1, a jump from zero to (1,0)
	/// takes ten calls.
	/// </summary>
	public Vector2 GetDirection()
	{
		smoothDirection = Vector2.MoveTowards (smoothDirection, direction, smoothing);

		return smoothDirection;
	}
}
