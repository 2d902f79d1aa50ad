/*
 * On show, this popup sets the controller's flag, marks the hint as given and saves. Ok turns
 * notifications on, saves, clears the flag and destroys the popup.
 */
using UnityEngine;

// Low-energy hint, shown once per save: ok turns notifications on.
public class UIHintStartNotification : MonoBehaviour
{
	public Button notifyOk;

	public static UIHintStartNotification instance;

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
		if (notifyOk.isClick) {
			notifyOk.isClick = false;
			GameData.setIsNotification(true);
			GameData.saveData();
			PlaneShowGameManager.instance.uicontroller.isHintStartNotification = false;
			Hide();
		}
	}

	public void show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		// The flag stays true until ok is clicked, because Hide alone leaves it set.
		PlaneShowGameManager.instance.uicontroller.isHintStartNotification = true;
		GameData.setHasHintNotification(true);
		GameData.saveData();
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
