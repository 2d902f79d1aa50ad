/*
 * Battle HUD that registers itself with the scene's UI controller on wake, points every child
 * button, inactive ones included, at the UI camera, and polls its buttons each frame.
 */
using UnityEngine;

// The battle HUD: speed, fly-up, pause and view buttons.
public class UIPlayBattle : MonoBehaviour
{
	public Button speedUp;
	public Button speedDown;
	public Button flyUp;
	public Button pause;
	public Button view;
	private bool isSpeedUp;

	void Awake()
	{
		GameManager.instance.uiCtrl.uiplayBattle = this;
		foreach (Button bt in GetComponentsInChildren<Button>(true))
			bt.BtCamera = GameManager.instance.uiCamera;
		SetVision(GameManager.instance.battleCamera.switchVision);
	}

	public void SetVision(int vision)
	{
		view.guiText.text = "View " + vision;
	}

	void Update()
	{
		BattlePlane plane = BattlePlane.instance;
		// The last speed button clicked sets a held choice. While the plane is controlled, it
		// keeps accelerating or, until speed-up is clicked, decelerating every frame.
		if (speedUp.isClick || speedDown.isClick)
		{
			isSpeedUp = speedUp.isClick;
			speedUp.isClick = speedDown.isClick = false;
		}
		if (flyUp.isClick)
		{
			flyUp.isClick = false;
			if (plane.isAutoMove && plane.isWillFly) plane.isFlySuccess = true;
		}
		if (pause.isClick)
		{
			pause.isClick = false;
			GameManager.instance.Pause();
		}
		if (view.isClick)
		{
			view.isClick = false;
			BattleCamera cam = GameManager.instance.battleCamera;
			// Cycles 1, 2, 3, 1, since from 3 the value is 3 % 3 + 1 = 1.
			cam.switchVision = cam.switchVision % 3 + 1;
			SetVision(cam.switchVision);
		}
		if (plane.isControlled)
		{
			if (isSpeedUp) plane.AddSpeed();
			else plane.ReduceSpeed();
		}
	}
}
