/*
 * Registers itself as the scene's static instance and initializes the platform and player level on
 * wake, then ends the fake loading screen once the launch wait has passed. SetState records the
 * state, clears the controller's popup flags and opens the matching screen; the other methods open
 * single popups through the controller.
 */
using UnityEngine;

// Manager of the menu/hangar scene: routes state changes to the UI controller.
public class PlaneShowGameManager : MonoBehaviour
{
	public static PlaneShowGameManager instance;
	public static bool canShowDailyBonus;

	public Camera mainCamera;
	public Camera hintCamera;
	public UIPlanShowController uicontroller;
	public PlaneShowCamera planeShowCamera;

	void Awake()
	{
		instance = this;
		Platform.init();
		PlayerLevel.Init();
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	void Update()
	{
		// Real time since startup ignores time scale, and the flag makes disableFakeLoading run
		// only once.
		if (!Platform.hasWaitFakeLoadingOver && Time.realtimeSinceStartup > Platform.lanuchWaitTime) {
			Platform.hasWaitFakeLoadingOver = true;
			Platform.disableFakeLoading();
		}
	}

	public void SetState(GameState.State s)
	{
		GameState.state = s;
		uicontroller.isBuyEnergy = false;
		uicontroller.isSetting = false;
		uicontroller.isPersonalInfo = false;
		// A state without a case here is only recorded, and no screen is opened.
		switch (s) {
		case GameState.State.HomePage: uicontroller.HomePage(); break;
		case GameState.State.PlaneShow: uicontroller.PlaneShow(); break;
		case GameState.State.MyPlane: uicontroller.MyPlane(); break;
		case GameState.State.Shop: uicontroller.BuyCoin(); break;
		}
	}

	// The task check has led to its screen: it must not run again every frame.
	public void BuyEnergy()
	{
		uicontroller.stateDetect = false;
		uicontroller.isBuyEnergy = true;
		uicontroller.BuyEnergy();
	}

	public void HintDurability()
	{
		uicontroller.stateDetect = false;
		uicontroller.HintDurability();
	}

	public void Setting()
	{
		uicontroller.isSetting = true;
		uicontroller.Setting();
	}

	public void PersonnalInfo()
	{
		uicontroller.isPersonalInfo = true;
		uicontroller.PersonalInfo();
	}

	public void showRewardVideoPopWindow()
	{
		// Nothing is kept of the created object; the popup shows itself when it wakes.
		Instantiate(Resources.Load("UI/Home/UIRewrdPopWindow"));
	}
}
