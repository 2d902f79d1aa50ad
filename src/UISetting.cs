/*
 * Settings popup whose two buttons each flip a saved flag, save the data and redraw both labels.
 * Show also redraws them, so they match the saved values when it opens.
 */
using UnityEngine;

// Settings: notification and steering toggles, each shown and saved.
public class UISetting : MonoBehaviour
{
	public Button notifyToggle;
	public Button steerToggle;
	public GUIText notifyText;
	public GUIText steerText;

	public static UISetting instance;

	void Awake ()
	{
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Update ()
	{
		if (notifyToggle.isClick) {
			notifyToggle.isClick = false;
			GameData.setIsNotification(!GameData.isNotification);
			// Only turning notifications off calls the platform to cancel them; turning them on
			// schedules nothing here.
			if (!GameData.isNotification)
				Platform.cancleAllNotification();
			GameData.saveData();
			Refresh();
		} else if (steerToggle.isClick) {
			steerToggle.isClick = false;
			GameData.setGravity(!GameData.isGravityContrl);
			GameData.saveData();
			Refresh();
		}
	}

	void Refresh ()
	{
		notifyText.text = GameData.isNotification ? "ON" : "OFF";
		// Gravity control on shows as Tilt, and off as Joystick.
		steerText.text = GameData.isGravityContrl ? "Tilt" : "Joystick";
	}

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		Refresh();
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
