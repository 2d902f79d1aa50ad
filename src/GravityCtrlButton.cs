using UnityEngine;

// Tilt steering: the device's tilt (half a g = full deflection) steers the plane.
public class GravityCtrlButton : MonoBehaviour
{
	public static float ratiox;

	void Update()
	{
		if (!GameData.isGravityContrl || BattlePlane.instance == null) return;
		Vector3 a = Input.acceleration * 2;
		BattlePlane.instance.direct_control = new Vector2(JoyStickCtrlBt.Step(a.x), JoyStickCtrlBt.Step(a.y));
		ratiox = Mathf.Clamp01(Mathf.Abs(a.x));
	}
}
