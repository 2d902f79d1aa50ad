using UnityEngine;

// A GUITexture button: isClick is set when the finger is lifted over it while it accepts input.
public class Button : MonoBehaviour
{
	public Camera BtCamera;
	public bool isAccepetInput = true;
	public bool isClick;

	void Update()
	{
		if (isAccepetInput && Input.GetMouseButtonUp(0) && guiTexture.HitTest(Input.mousePosition, BtCamera))
			isClick = true;
	}
}
