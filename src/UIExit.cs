using UnityEngine;

// Exit dialog over the home page: yes quits, no closes it and unblocks the buttons.
public class UIExit : MonoBehaviour
{
	public Button exitYes;
	public Button exitNo;

	public static UIExit instance;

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
		if (exitYes.isClick) {
			exitYes.isClick = false;
			Platform.quitGame();
			Application.Quit();
		} else if (exitNo.isClick) {
			exitNo.isClick = false;
			Hide();
			PlaneShowGameManager.instance.uicontroller.enableBt();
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
