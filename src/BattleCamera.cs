using UnityEngine;

// Follows the plane from the offset of the chosen view (1..3); shakes for a second when the plane is destroyed.
public class BattleCamera : MonoBehaviour
{
	public int switchVision = 1;
	public Transform target;
	private float shakeTime;
	private static Vector3[] offsets = { new Vector3(0, 8, -30), new Vector3(0, 30, -80), new Vector3(40, 5, 0) };

	public void StartShakeWhenPlaneDestroy()
	{
		shakeTime = 1;
	}

	void Update()
	{
		shakeTime = Mathf.Max(0, shakeTime - Time.deltaTime);
		transform.position = target.position + Quaternion.Euler(0, target.eulerAngles.y, 0) * offsets[switchVision - 1]
			+ Vector3.up * Mathf.Sin(shakeTime * 90) * shakeTime * 2;
		transform.LookAt(target.position);
	}
}
