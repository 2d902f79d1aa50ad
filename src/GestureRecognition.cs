/*
 * Each frame this resets isHit and deltaMove. A press that stays within minMoveDis of where it
 * began counts as a tap when released; once it strays further, deltaMove carries the pointer's
 * motion each frame.
 */
using UnityEngine;

// Tap and drag on the plane show, beside UIPlanShowController.
public class GestureRecognition : MonoBehaviour
{
	public bool isHit;
	public bool isMove;
	public Vector2 deltaMove;
	public Vector2 beganPos;
	Vector2 lastPos;

	void Update()
	{
		Vector2 pos = Input.mousePosition;
		isHit = false;
		deltaMove = Vector2.zero;
		if (Input.GetMouseButtonDown(0)) {
			beganPos = pos;
			isMove = false;
		} else if (Input.GetMouseButton(0)) {
			// This needs a UIPlanShowController on the same object.
			if (Vector2.Distance(pos, beganPos) > GetComponent<UIPlanShowController>().minMoveDis)
				isMove = true;
			if (isMove)
				deltaMove = pos - lastPos;
		} else if (Input.GetMouseButtonUp(0)) {
			isHit = !isMove;
			isMove = false;
		}
		// Updated every frame, so the first moving frame's delta comes from the previous frame.
		lastPos = pos;
	}
}
