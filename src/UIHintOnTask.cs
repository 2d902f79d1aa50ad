using UnityEngine;

// Hint that a plane needs repair before a task; ok closes it and unblocks the buttons.
public class UIHintOnTask : MonoBehaviour
{
	public Button hintOk;

	public static UIHintOnTask instance;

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
		if (hintOk.isClick) {
			hintOk.isClick = false;
			UIPlanShowController ctrl = PlaneShowGameManager.instance.uicontroller;
			ctrl.isHint = false;
			ctrl.enableBt();
			Hide();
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
