using UnityEngine;

// Scale of the real screen against the 800 x 480 layout.
public static class UIadjustScreen
{
	public static Vector2 screenScale = new Vector2(Screen.width / 800f, Screen.height / 480f);
}
