using UnityEngine;

// Main camera of the plane show: overview of the current plane, close-up, and the move between planes.
public class PlaneShowCamera : MonoBehaviour
{
	public static bool isPassengerPlane = true;

	public bool isChangePlane;
	public bool isShowCurrent;
	public bool isAutoRotate = true;
	public bool isRotateByHand;
	public bool showToFalse;
	public Vector2 deltaMove;

	public Vector3 viewOffset = new Vector3(0, 2, -30);
	public Vector3 closeOffset = new Vector3(0, 3, -12);
	public float autoRotateSpeed = 20;
	float changeTime;
	float angle;

	void Update()
	{
		UIPlanShowController ctrl = PlaneShowGameManager.instance.uicontroller;
		Vector3 target = isPassengerPlane ? ctrl.planeManager.passengerPlanePos : ctrl.planeManager.battlePlanePos;
		Vector3 offset = viewOffset;
		if (isChangePlane) {
			changeTime += Time.deltaTime;
			target = Vector3.Lerp(target, isPassengerPlane ? ctrl.planeManager.battlePlanePos : ctrl.planeManager.passengerPlanePos, changeTime);
			if (changeTime >= 1) {
				changeTime = 0;
				isPassengerPlane = !isPassengerPlane;
				isChangePlane = false;
			}
		} else if (isShowCurrent) {
			if (isAutoRotate)
				angle += autoRotateSpeed * Time.deltaTime;
			else if (isRotateByHand)
				angle += deltaMove.x;
			offset = Quaternion.Euler(0, angle, 0) * closeOffset;
		} else {
			if (showToFalse) {
				showToFalse = false;
				angle = 0;
			}
			// A drag toward the other plane (it lies to the right of the passenger plane) changes plane like the arrows.
			if (isPassengerPlane ? deltaMove.x < -ctrl.minMoveDis : deltaMove.x > ctrl.minMoveDis) {
				isChangePlane = true;
				if (UIPlaneShow.instance != null)
					UIPlaneShow.instance.Show();
			}
		}
		deltaMove = Vector2.zero;
		transform.position = target + offset;
		transform.LookAt(target);
	}
}
