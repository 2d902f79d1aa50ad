/*
 * Shows a confirmation popup for upgrading the plane selected in UIMyPlane. It lists speed,
 * durability and, for passenger planes, oil at the current level, plus the gain at the next level.
 * show fills in the numbers and locks every other button through the UI controller, and hide
 * unlocks them and destroys the popup, so the two come in pairs. On confirm, Update charges gold
 * or money depending on the price, raises the plane's level in GameData, refills its durability,
 * clears its maintenance state, saves and refreshes UIMyPlane. If the player cannot pay, it opens
 * the matching shop instead.
 */
using UnityEngine;

public class UIPlaneLevelUpPopWindow : MonoBehaviour
{
	public Button yes;
	public Button no;
	
	public static UIPlaneLevelUpPopWindow instance;
	
	public GUIText originSpeed;
	public GUIText addSpeed;
	public GUIText originDurability;
	public GUIText addDur;
	public GUIText originOil;
	public GUIText addOil;
	
	public Transform publicAttr;
	public Transform passengerAttr;
	
	public Vector3 publicPosOnPassenger;
	public Vector3 publicPosOnBattle;
	
	// Use this for initialization
	void Awake ()
	{
		instance = this;
		// Clicks on this popup are tested against the hint camera, not the main camera used by the
		// top bar.
		yes.BtCamera = PlaneShowGameManager.instance.hintCamera;
		no.BtCamera = PlaneShowGameManager.instance.hintCamera;
	}
	
	void Update ()
	{
		if (yes.isClick) {
			yes.isClick = false;
			// Plane ids are 1-based, so each GameData array is indexed with the id minus 1.
			if (UIMyPlane.instance != null && UIMyPlane.instance.isPassengerShow) {
				int price = PlaneData.GetPassengerLevelUpPrice(UIMyPlane.instance.tempPassengerPlane, 
					GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane -1]);
				// Prices under 200 are paid in gold and all others in money, so a price of exactly
				// 200 takes money.
				if (price < 200) {
					if (GameData.readGold() >= price) {
						// The gold is taken from the GameData.gold field, stored with setGold, and
						// copied into the top bar text when the bar exists.
						GameData.gold -= price;
						GameData.setGold(GameData.gold);
						if (UIPlanShowPublic.instance != null) {
							UIPlanShowPublic.instance.goldValue.text = GameData.gold.ToString();
						}
						GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane -1]++;
						
						GameData.setPassengerPlaneLevelId(UIMyPlane.instance.tempPassengerPlane, 
							GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
						// Upgrading refills durability to the maximum for the new level, so the
						// level id must be raised before this lookup.
						GameData.passengerPlaneDurability[UIMyPlane.instance.tempPassengerPlane-1] = PlaneData.GetPassengerMaxDurability(UIMyPlane.instance.tempPassengerPlane, GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
						GameData.setPassengerPlaneDurability(UIMyPlane.instance.tempPassengerPlane, GameData.passengerPlaneDurability[UIMyPlane.instance.tempPassengerPlane-1]);
						UIMyPlane.instance.PassengerAttShow(UIMyPlane.instance.tempPassengerPlane);
						GameData.passengerPlaneUpgradeNum[UIMyPlane.instance.tempPassengerPlane-1]++;
						GameData.setPassengerPlaneUpgradeNum(UIMyPlane.instance.tempPassengerPlane, 
							GameData.passengerPlaneUpgradeNum[UIMyPlane.instance.tempPassengerPlane-1]);
						
						// Upgrading also ends any pending maintenance on the plane, and the
						// maintenance widgets in UIMyPlane are hidden to match.
						GameData.isPassengerPlaneMaintain[UIMyPlane.instance.tempPassengerPlane-1] = false;
						GameData.setIsPassengerPlaneMaintaining(UIMyPlane.instance.tempPassengerPlane, false);
						// The level, durability, upgrade count and maintenance changes above are
						// all stored by this one saveData call, before the UI refresh.
						GameData.saveData();
						UIMyPlane.instance.MaintainceValueAndBackShow();
						UIMyPlane.instance.MaintainceButtonHide();
						UIMyPlane.instance.FinishMaintainceBTHide();
						if (MonoInstance<AudioController>.instance != null ) {
							MonoInstance<AudioController>.instance.play(AudioType.Get);
						}
						UIMyPlane.instance.PassengerShow();
						Platform.flurryEvent_onPlaneLevel(true,UIMyPlane.instance.tempPassengerPlane,GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
                        // The flag is cleared only after a paid upgrade. When funds are short it
                        // stays set while the shop opens.
                        PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
					} else {
						// Not enough gold: the game switches to the shop, recording the previous
						// state only when not already there, and opens the coin purchase.
						if (GameState.state!= GameState.State.Shop) {
							GameState.preState = GameState.state;
							GameState.state = GameState.State.Shop;
						}
						PlaneShowGameManager.instance.uicontroller.BuyCoin();
					}
				} else {
					// Same steps as the gold branch, but paid in money and leading to the money
					// purchase when short.
					if (GameData.readMoney() >= price) {
						GameData.money -= price;
						GameData.setMoney(GameData.money);
						if (UIPlanShowPublic.instance != null) {
							UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
						}
						GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane -1]++;
						
						GameData.setPassengerPlaneLevelId(UIMyPlane.instance.tempPassengerPlane, 
							GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
						GameData.passengerPlaneDurability[UIMyPlane.instance.tempPassengerPlane-1] = PlaneData.GetPassengerMaxDurability(UIMyPlane.instance.tempPassengerPlane, GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
						GameData.setPassengerPlaneDurability(UIMyPlane.instance.tempPassengerPlane, GameData.passengerPlaneDurability[UIMyPlane.instance.tempPassengerPlane-1]);
						UIMyPlane.instance.PassengerAttShow(UIMyPlane.instance.tempPassengerPlane);
						GameData.passengerPlaneUpgradeNum[UIMyPlane.instance.tempPassengerPlane-1]++;
						GameData.setPassengerPlaneUpgradeNum(UIMyPlane.instance.tempPassengerPlane, 
							GameData.passengerPlaneUpgradeNum[UIMyPlane.instance.tempPassengerPlane-1]);
						
						GameData.isPassengerPlaneMaintain[UIMyPlane.instance.tempPassengerPlane-1] = false;
						GameData.setIsPassengerPlaneMaintaining(UIMyPlane.instance.tempPassengerPlane, false);
						GameData.saveData();
						UIMyPlane.instance.MaintainceValueAndBackShow();
						UIMyPlane.instance.MaintainceButtonHide();
						UIMyPlane.instance.FinishMaintainceBTHide();
						if (MonoInstance<AudioController>.instance != null ) {
							MonoInstance<AudioController>.instance.play(AudioType.Get);
						}
						UIMyPlane.instance.PassengerShow();
						Platform.flurryEvent_onPlaneLevel(true,UIMyPlane.instance.tempPassengerPlane,GameData.passengerLevelId[UIMyPlane.instance.tempPassengerPlane-1]);
                        PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
					} else {
						if (GameState.state!= GameState.State.Shop) {
							GameState.preState = GameState.state;
							GameState.state = GameState.State.Shop;
						}
						PlaneShowGameManager.instance.uicontroller.BuyMoney();
					}
				}
				
			} else if (UIMyPlane.instance != null && UIMyPlane.instance.isBattleShow) {
				// Battle planes follow the passenger steps but also count toward todayUpgradeNum,
				// and their analytics event passes false as its first argument.
				int price = PlaneData.GetBattleLevelUpPrice(UIMyPlane.instance.tempBattlePlane, 
					GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane -1]);
				if (price < 200) {
					if (GameData.readGold() >= price) {
						GameData.gold -= price;
						GameData.setGold(GameData.gold);
						if (UIPlanShowPublic.instance != null) {
							UIPlanShowPublic.instance.goldValue.text = GameData.gold.ToString();
						}
						GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane -1] ++;
						
						GameData.setBattlePlaneLevelId(UIMyPlane.instance.tempBattlePlane, 
							GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
						GameData.battlePlaneDurability[UIMyPlane.instance.tempBattlePlane-1] = PlaneData.GetBattleMaxDurability(UIMyPlane.instance.tempBattlePlane, GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
						GameData.setBattlePlaneDurability(UIMyPlane.instance.tempBattlePlane, GameData.battlePlaneDurability[UIMyPlane.instance.tempBattlePlane-1]);
						UIMyPlane.instance.BattlePlaneAttShow(UIMyPlane.instance.tempBattlePlane);
						GameData.battlePlaneUpgradeNum[UIMyPlane.instance.tempBattlePlane-1]++;
						GameData.setBattlePlaneUpgradeNum(UIMyPlane.instance.tempBattlePlane, 
							GameData.battlePlaneUpgradeNum[UIMyPlane.instance.tempBattlePlane-1]);
						
						// Only battle plane upgrades add to the daily upgrade count.
						GameData.todayUpgradeNum++;
						GameData.setTodayUpgradeNum(GameData.todayUpgradeNum);
						
						GameData.isBattlePlaneMaintain[UIMyPlane.instance.tempBattlePlane - 1] = false;
						GameData.setIsBattlePlaneMaintaining(UIMyPlane.instance.tempBattlePlane, false);
						GameData.saveData();
						UIMyPlane.instance.MaintainceValueAndBackShow();
						UIMyPlane.instance.MaintainceButtonHide();
						UIMyPlane.instance.FinishMaintainceBTHide();
						if (MonoInstance<AudioController>.instance != null ) {
							MonoInstance<AudioController>.instance.play(AudioType.Get);
						}
						UIMyPlane.instance.BattleShow();
						Platform.flurryEvent_onPlaneLevel(false,UIMyPlane.instance.tempBattlePlane,GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
                        
                        PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
					} else {
						if (GameState.state!= GameState.State.Shop) {
							GameState.preState = GameState.state;
							GameState.state = GameState.State.Shop;
						}
						PlaneShowGameManager.instance.uicontroller.BuyCoin();
					}
				} else {
					if (GameData.readMoney() >= price) {
						GameData.money -= price;
						GameData.setMoney(GameData.money);
						if (UIPlanShowPublic.instance != null) {
							UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
						}
						GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane -1] ++;
						
						GameData.setBattlePlaneLevelId(UIMyPlane.instance.tempBattlePlane, 
							GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
						GameData.battlePlaneDurability[UIMyPlane.instance.tempBattlePlane-1] = PlaneData.GetBattleMaxDurability(UIMyPlane.instance.tempBattlePlane, GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
						GameData.setBattlePlaneDurability(UIMyPlane.instance.tempBattlePlane, GameData.battlePlaneDurability[UIMyPlane.instance.tempBattlePlane-1]);
						UIMyPlane.instance.BattlePlaneAttShow(UIMyPlane.instance.tempBattlePlane);
						GameData.battlePlaneUpgradeNum[UIMyPlane.instance.tempBattlePlane-1]++;
						GameData.setBattlePlaneUpgradeNum(UIMyPlane.instance.tempBattlePlane, 
							GameData.battlePlaneUpgradeNum[UIMyPlane.instance.tempBattlePlane-1]);
						
						GameData.todayUpgradeNum++;
						GameData.setTodayUpgradeNum(GameData.todayUpgradeNum);
						
						GameData.isBattlePlaneMaintain[UIMyPlane.instance.tempBattlePlane - 1] = false;
						GameData.setIsBattlePlaneMaintaining(UIMyPlane.instance.tempBattlePlane, false);
						GameData.saveData();
						UIMyPlane.instance.MaintainceValueAndBackShow();
						UIMyPlane.instance.MaintainceButtonHide();
						UIMyPlane.instance.FinishMaintainceBTHide();
						if (MonoInstance<AudioController>.instance != null ) {
							MonoInstance<AudioController>.instance.play(AudioType.Get);
						}
						UIMyPlane.instance.BattleShow();
						Platform.flurryEvent_onPlaneLevel(false,UIMyPlane.instance.tempBattlePlane,GameData.battlePlaneLevelId[UIMyPlane.instance.tempBattlePlane-1]);
                        
                        PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
					} else {
						if (GameState.state!= GameState.State.Shop) {
							GameState.preState = GameState.state;
							GameState.state = GameState.State.Shop;
						}
						PlaneShowGameManager.instance.uicontroller.BuyMoney();
					}
				}
				
			}
			// Runs after every confirm: when the upgrade was paid, when the shop was opened, and
			// when no plane view was showing.
			hide();
		} else if (no.isClick || Input.GetKeyDown(KeyCode.Escape)) {
			no.isClick = false;
			PlaneShowGameManager.instance.uicontroller.isShowPlaneLevelUp = false;
			hide();
		}
	}
	
	public void show()
	{
		gameObject.SetActiveRecursively(true);
		// Every button outside this popup stops taking input until hide calls enableBt.
		PlaneShowGameManager.instance.uicontroller.disableBtExcept(transform);
		PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp = true;
		transform.position = new Vector3(0.12f, 0.15f, 0f);
		// These default to 1 and are only replaced when UIMyPlane is showing a passenger or a
		// battle plane.
		int id = 1;
		int nextId = 1;
		int currentId = 1;
		
		if (UIMyPlane.instance != null && UIMyPlane.instance.isPassengerShow) {
			publicAttr.transform.localPosition = publicPosOnPassenger;
			if (UIMyPlane.instance != null) {
				id = UIMyPlane.instance.tempPassengerPlane;
			}
			currentId = GameData.readPassengerPlaneLevelId(id);
			nextId = currentId + 1;
			// The next level is capped at 10, so at the top level every gain shown is 0.
			if (nextId > 10) {
				nextId = 10;
			}
			originOil.text = PlaneData.GetPassengerMaxOil(id, currentId).ToString();
			addOil.text = (PlaneData.GetPassengerMaxOil(id, nextId) - PlaneData.GetPassengerMaxOil(id, currentId)).ToString();
			
			// Speeds are multiplied by 3.6 to show metres per second as km/h. The current value is
			// truncated, while the gain is rounded by adding 0.5. With 50 and 52 this shows
			// 180km/h and a gain of 7, since 7.2 + 0.5 truncates to 7.
			originSpeed.text = ((int)(PlaneData.GetPassengerMaxSpeed(id, currentId) * 3.6f)).ToString() + "km/h";
			addSpeed.text = ((int)((PlaneData.GetPassengerMaxSpeed(id, nextId) - PlaneData.GetPassengerMaxSpeed(id, currentId)) * 3.6f + 0.5f)).ToString();
			
			originDurability.text = PlaneData.GetPassengerMaxDurability(id, currentId).ToString();
			addDur.text = (PlaneData.GetPassengerMaxDurability(id, nextId) - PlaneData.GetPassengerMaxDurability(id, currentId)).ToString();
			
		} else if (UIMyPlane.instance != null && UIMyPlane.instance.isBattleShow) {
			// Battle planes show no oil, so the passenger-only group is hidden and the shared
			// group moves to its battle layout position.
			passengerAttr.gameObject.SetActiveRecursively(false);
			publicAttr.transform.localPosition = publicPosOnBattle;
			if (UIMyPlane.instance != null) {
				id = UIMyPlane.instance.tempBattlePlane;
			}
			currentId = GameData.readBattlePlaneLevelId(id);
			nextId = currentId + 1;
			if (nextId > 10) {
				nextId = 10;
			}
			
			originSpeed.text = ((int)(PlaneData.GetBattleMaxSpeed(id, currentId) * 3.6f)).ToString() + "km/h";
			addSpeed.text = ((int)((PlaneData.GetBattleMaxSpeed(id, nextId) - PlaneData.GetBattleMaxSpeed(id, currentId)) * 3.6f + 0.5f)).ToString();
			
			originDurability.text = PlaneData.GetBattleMaxDurability(id, currentId).ToString();
			addDur.text = (PlaneData.GetBattleMaxDurability(id, nextId) - PlaneData.GetBattleMaxDurability(id, currentId)).ToString();
		}
	}
	
	public void hide()
	{
		// Undoes the input lock and flag set in show before the popup is destroyed.
		PlaneShowGameManager.instance.uicontroller.enableBt();
		PlaneShowGameManager.instance.uicontroller.isPlaneLevelUp = false;
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
