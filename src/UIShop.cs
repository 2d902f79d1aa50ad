using UnityEngine;

// Shop: holds the coin and money pages (UICoin, UIMoney); back returns to the state before the shop.
public class UIShop : MonoBehaviour
{
	public Button shopBack;

	public static UIShop instance;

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
		if (shopBack.isClick) {
			shopBack.isClick = false;
			PlaneShowGameManager.instance.SetState(GameState.preState);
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
