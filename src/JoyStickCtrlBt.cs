using UnityEngine;

// Joystick steering: a finger on the pad steers by its offset from the centre.
public class JoyStickCtrlBt : MonoBehaviour
{
	public static float ratiox;

	void Update()
	{
		if (GameData.isGravityContrl || BattlePlane.instance == null) return;
		Vector2 d = Vector2.zero;
		if (Input.GetMouseButton(0) && guiTexture.HitTest(Input.mousePosition))
		{
			Rect r = guiTexture.pixelInset;
			Vector3 p = transform.position;
			Vector2 centre = new Vector2(p.x * Screen.width + r.x + r.width / 2, p.y * Screen.height + r.y + r.height / 2);
			d = ((Vector2)Input.mousePosition - centre) / (r.width / 2);
		}
		BattlePlane.instance.direct_control = new Vector2(Step(d.x), Step(d.y));
		ratiox = Mathf.Clamp01(Mathf.Abs(d.x));
	}

	// -1, 0 or 1 past a dead zone of 0.3.
	public static float Step(float v)
	{
		return v > 0.3f ? 1 : v < -0.3f ? -1 : 0;
	}
}
