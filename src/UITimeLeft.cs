using UnityEngine;

// The mission's time left, counting down to 0 while counting.
public class UITimeLeft : MonoBehaviour
{
	public static float timeLeft;
	public static bool isCounting;

	void Update()
	{
		if (!isCounting) return;
		timeLeft = Mathf.Max(0, timeLeft - Time.deltaTime);
		guiText.text = Mathf.CeilToInt(timeLeft).ToString();
	}
}
