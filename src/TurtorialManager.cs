/*
 * Runs a two-click tutorial on the plane show. Each frame it blocks every button and re-allows
 * input only on the current step's buttons; onButtonClick reports the next step and, on the second
 * click, unblocks everything and saves the tutorial as done.
 */
using UnityEngine;

// First-play tutorial: the right arrows, then the task button; every other plane show button is blocked meanwhile.
public class TurtorialManager : MonoBehaviour
{
	public bool isInTurtorial;
	int step;

	void Awake()
	{
		isInTurtorial = !GameData.isTurtorialDone;
	}

	void Update()
	{
		if (!isInTurtorial || UIPlaneShow.instance == null)
			return;
		UIPlaneShow.instance.DisableButton();
		if (UIPlanShowPublic.instance != null)
			UIPlanShowPublic.instance.DisableButton();
		if (step == 0) {
			UIPlaneShow.instance.rightBt.isAccepetInput = true;
			UIPlaneShow.instance.rightBt2.isAccepetInput = true;
		} else {
			UIPlaneShow.instance.task.isAccepetInput = true;
		}
	}

	public void onButtonClick()
	{
		if (!isInTurtorial)
			return;
		// The reported steps are 1 and then 2.
		Platform.flurryEvent_onTutorial(++step);
		if (step < 2)
			return;
		isInTurtorial = false;
		if (UIPlaneShow.instance != null)
			UIPlaneShow.instance.EnableButton();
		if (UIPlanShowPublic.instance != null)
			UIPlanShowPublic.instance.EnableButton();
		GameData.setTurtorialDone(true);
		GameData.saveData();
	}
}
