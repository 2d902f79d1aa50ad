using UnityEngine;

// Back button shared by the settings and energy screens: returns to the current state's screen.
public class UISettingPublic : MonoBehaviour
{
	public Button settingBack;

	public static UISettingPublic instance;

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
		if (settingBack.isClick) {
			settingBack.isClick = false;
			PlaneShowGameManager.instance.SetState(GameState.state);
		}
	}

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
