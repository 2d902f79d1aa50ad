using UnityEngine;

// Rating panel: the controller only closes it (nothing opens it).
public class UIRate : MonoBehaviour
{
	public static UIRate instance;

	void Awake ()
	{
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
