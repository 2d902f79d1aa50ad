using UnityEngine;

// The mission's elapsed whole seconds, counting up while counting.
public class UITimeCount : MonoBehaviour
{
	public static int hasPassedTime;
	public static bool isCounting;
	public static float second;

	void Update()
	{
		if (!isCounting) return;
		second += Time.deltaTime;
		if (second >= 1)
		{
			second--;
			hasPassedTime++;
		}
		guiText.text = hasPassedTime.ToString();
	}
}
