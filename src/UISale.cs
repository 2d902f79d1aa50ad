/*
 * Sale popup that redraws its countdown from SaleTiming every frame and, on close, reapplies the
 * current state through the manager.
 */
using UnityEngine;

// Sale popup: shows the offer's time left; close returns to the current screen.
public class UISale : MonoBehaviour
{
	public Button saleClose;
	public GUIText saleTime;

	public static UISale instance;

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
		// Read every frame, so the text follows the wall clock.
		int t = (int)SaleTiming.instance.GetTimeLeft();
		// Hours do not wrap at a day, so 93784 s shows as 26:03:04.
		saleTime.text = (t / 3600).ToString("00") + ":" + (t / 60 % 60).ToString("00") + ":" + (t % 60).ToString("00");
		if (saleClose.isClick) {
			saleClose.isClick = false;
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
