/*
 * Fills the hangar texts for one plane. Show chooses the passenger or battle view from the
 * camera's plane flag, and each view reads the plane's saved level and durability and its table
 * stats for that level. Update handles the back, level-up and video buttons, at most one per
 * frame.
 */
using UnityEngine;

// Hangar: the current passenger or battle plane's attributes, its level-up popup, a reward video and back.
public class UIMyPlane : MonoBehaviour
{
	public Button myPlaneBack;
	public Button myPlaneLevelUp;
	public Button myPlaneVideo;
	public GUIText speedText;
	public GUIText oilText;
	public GUIText durText;
	public GUIText levelText;
	public GUIText priceText;
	public GameObject maintainButton;
	public GameObject finishMaintainButton;

	public bool isPassengerShow;
	public bool isBattleShow;
	public int tempPassengerPlane;
	public int tempBattlePlane;

	public static UIMyPlane instance;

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
		if (myPlaneBack.isClick) {
			myPlaneBack.isClick = false;
			PlaneShowGameManager.instance.SetState(GameState.State.PlaneShow);
		} else if (myPlaneLevelUp.isClick) {
			myPlaneLevelUp.isClick = false;
			UIPlanShowController ctrl = PlaneShowGameManager.instance.uicontroller;
			// The popup is made from its prefab only if none exists; if instance is still null
			// afterwards, nothing is parented or shown.
			if (null == UIPlaneLevelUpPopWindow.instance)
				Instantiate(Resources.Load("UI/Home/UIPlaneLevelUpPopWindow"));
			if (null != UIPlaneLevelUpPopWindow.instance) {
				UIPlaneLevelUpPopWindow.instance.transform.parent = ctrl.transform;
				ctrl.isShowPlaneLevelUp = true;
				UIPlaneLevelUpPopWindow.instance.show();
			}
		} else if (myPlaneVideo.isClick) {
			myPlaneVideo.isClick = false;
			Platform.playRewardVideo();
		}
	}

	public void PassengerShow ()
	{
		isPassengerShow = true;
		isBattleShow = false;
		// The shown id is copied from GameData when the view opens and is not read again while it
		// stays open.
		tempPassengerPlane = GameData.currentPassengerPlane;
		PassengerAttShow(tempPassengerPlane);
	}

	public void BattleShow ()
	{
		isPassengerShow = false;
		isBattleShow = true;
		tempBattlePlane = GameData.currentBattlePlane;
		BattlePlaneAttShow(tempBattlePlane);
	}

	public void PassengerAttShow (int id)
	{
		int lv = GameData.readPassengerPlaneLevelId(id);
		// Reactivated here because the battle view hides it. Durability comes from saved data, not
		// from the table maximum.
		oilText.gameObject.active = true;
		oilText.text = PlaneData.GetPassengerMaxOil(id, lv).ToString();
		AttShow(PlaneData.GetPassengerMaxSpeed(id, lv), GameData.readPassengerPlaneDurability(id).ToString(), lv, PlaneData.GetPassengerLevelUpPrice(id, lv));
	}

	public void BattlePlaneAttShow (int id)
	{
		// Battle rows carry no oil, so the oil text is hidden.
		int lv = GameData.readBattlePlaneLevelId(id);
		oilText.gameObject.active = false;
		AttShow(PlaneData.GetBattleMaxSpeed(id, lv), GameData.readBattlePlaneDurability(id).ToString(), lv, PlaneData.GetBattleLevelUpPrice(id, lv));
	}

	void AttShow (float speed, string durability, int lv, int price)
	{
		// Speed is in m/s; multiplying by 3.6 converts it to km/h, and the cast drops the
		// fraction, so 197.9 shows as 197.
		speedText.text = ((int)(speed * 3.6f)).ToString() + "km/h";
		durText.text = durability;
		levelText.text = "Lv " + lv;
		// Level 10 is the cap: no level-up button (the price is its child).
		myPlaneLevelUp.gameObject.SetActiveRecursively(lv < 10);
		// Prices under 200 are labelled gold and the rest money, so 150 shows as 150 gold and 300
		// as 300 money.
		priceText.text = price + (price < 200 ? " gold" : " money");
	}

	public void MaintainceValueAndBackShow ()
	{
		durText.gameObject.active = true;
		myPlaneBack.gameObject.active = true;
	}

	public void MaintainceButtonHide ()
	{
		maintainButton.active = false;
	}

	public void FinishMaintainceBTHide ()
	{
		finishMaintainButton.active = false;
	}

	public void refreshrewardVideoBt ()
	{
		myPlaneVideo.gameObject.SetActiveRecursively(true);
	}

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		// Nothing starts a maintenance, so its buttons stay hidden.
		MaintainceButtonHide();
		FinishMaintainceBTHide();
		// The camera's static flag decides which plane's stats open with the hangar.
		if (PlaneShowCamera.isPassengerPlane)
			PassengerShow();
		else
			BattleShow();
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
