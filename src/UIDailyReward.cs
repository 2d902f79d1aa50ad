using UnityEngine;

// Daily reward popup: claim pays 200 money per day of the streak, records the claim and returns to the current screen.
public class UIDailyReward : MonoBehaviour
{
	public Button dailyClaim;
	public GUIText dayValue;

	int day;

	public static UIDailyReward instance;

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
		if (dailyClaim.isClick) {
			dailyClaim.isClick = false;
			GameData.money += 200 * day;
			GameData.setMoney(GameData.money);
			Platform.setDailyBonusDay();
			GameData.saveData();
			Platform.flurryEvent_onGetDailyReward(day);
			PlaneShowGameManager.instance.SetState(GameState.state);
		}
	}

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		day = Platform.getDailyBonusDay();
		dayValue.text = day.ToString();
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
