using UnityEngine;

// Home page: start goes to the plane show, Escape asks to exit; pops the daily reward, else the sale, once each.
public class UIHomePage : MonoBehaviour
{
	public Button homeStart;

	public static UIHomePage instance;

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
		UIPlanShowController ctrl = PlaneShowGameManager.instance.uicontroller;
		if (homeStart.isClick) {
			homeStart.isClick = false;
			PlaneShowGameManager.instance.SetState(GameState.State.PlaneShow);
		} else if (Input.GetKeyDown(KeyCode.Escape)) {
			ctrl.Exit();
		} else if (PlaneShowGameManager.canShowDailyBonus && !UIPlanShowController.hasPopDailyReward) {
			// The controller's DailyReward and Sale do not set these flags; each pops once per run.
			UIPlanShowController.hasPopDailyReward = true;
			ctrl.DailyReward();
		} else if (GameData.isOnSale && !UIPlanShowController.hasPopSale) {
			UIPlanShowController.hasPopSale = true;
			ctrl.Sale();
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
