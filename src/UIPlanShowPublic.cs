/*
 * Runs the top bar of the plane show screen. It polls five buttons each frame and sends clicks to
 * the game manager or the UI controller. It refills energy over time up to a cap of 10, and it
 * redraws the money, gold, energy cells and level bar. Awake keeps the single instance and every
 * child button, so other screens can block or restore input through DisableButton and
 * EnableButton. Energy and level values are read from GameData and written back, with saveData
 * after each change.
 */
using UnityEngine;

public class UIPlanShowPublic : MonoBehaviour
{	
	public UIPlanShowController uictrl;
	public Button gold;
	public Button energy;
	public Button money;
	public Button setting;
	public Button personalInfo;
	
	/// <summary>
	/// Each cell stands for one energy point. Show hides the cells from the current energy up to
	/// index 9, so the array needs at least 10 entries.
	/// </summary>
	public GameObject[] energy_grid = new GameObject[10];
	
	public GUIText playerLevel;
	public GUITexture levelProcess;
	public float fullWidth;
	
	public GUIText moneyValue;
	public GUIText goldValue;
	
	public GUIText energyTiming;
	public int energyBackSpeed;
	
	/// <summary>
	/// Set once the full-energy state has been saved, so that save in Update runs one time and not
	/// every frame. It is cleared whenever energy is below 10 and whenever Show runs.
	/// </summary>
	private bool hasSaveEnergy = false;
	
	public static UIPlanShowPublic instance;
	
	public System.Collections.Generic.List<Button> allBts = new System.Collections.Generic.List<Button>();
	
	// Use this for initialization
	void Awake ()
	{
		instance = this;
		// The true argument also collects inactive children, so buttons that are hidden now are
		// still switched by DisableButton and EnableButton.
		Button[] allBt = GetComponentsInChildren<Button>(true);
		for (int i = 0;i < allBt.Length;i++) {
			allBts.Add(allBt[i]);
		}
		uictrl = PlaneShowGameManager.instance.uicontroller;
		gold.BtCamera = PlaneShowGameManager.instance.mainCamera;
		energy.BtCamera = PlaneShowGameManager.instance.mainCamera;
		money.BtCamera = PlaneShowGameManager.instance.mainCamera;
		setting.BtCamera = PlaneShowGameManager.instance.mainCamera;
		personalInfo.BtCamera = PlaneShowGameManager.instance.mainCamera;
	}
	
	void OnDestroy ()
	{
		instance = null;
	}
	
	public void DisableButton()
	{
		for (int i = 0;i < allBts.Count;i++) {
			Button bt = allBts[i];
			if (bt != null) {
				bt.isAccepetInput = false;
			}
		}
	}
	
	public void EnableButton()
	{
		for (int i = 0;i < allBts.Count;i++) {
			Button bt = allBts[i];
			if (bt != null) {
				bt.isAccepetInput = true;
			}
		}
	}

	void Update ()
	{
		// The else-if chain handles at most one click per frame. Each flag is cleared first so the
		// same click is not handled again on the next frame.
		if (energy.isClick) {
			energy.isClick = false;
			uictrl.isClick = true;
			PlaneShowGameManager.instance.BuyEnergy();
		} else if (money.isClick) {
			money.isClick = false;
			uictrl.isClick = true;
			uictrl.BuyMoney();
			// preState is only overwritten when the current state is not already Shop, so leaving
			// the shop does not return to the shop.
			if (GameState.state!= GameState.State.Shop) {
				GameState.preState = GameState.state;
				GameState.state = GameState.State.Shop;
			}
		} else if (gold.isClick) {
			gold.isClick = false;
			uictrl.isClick = true;
			uictrl.BuyCoin();
			if (GameState.state!= GameState.State.Shop) {
				GameState.preState = GameState.state;
				GameState.state = GameState.State.Shop;
			}
		} else if (setting.isClick) {
			setting.isClick = false;
			PlaneShowGameManager.instance.Setting();
			uictrl.isClick = true;
		} else if (personalInfo.isClick) {
			personalInfo.isClick = false;
			uictrl.isClick = true;
			PlaneShowGameManager.instance.PersonnalInfo();
		}
		
		if (GameData.currentEnergy < 10) {
			hasSaveEnergy = false;
			// The refill is checked every fifth frame. The cast applies to passedtime before the
			// integer division: with 725.4 s passed and energyBackSpeed 300, 725/300 gives 2
			// points.
			if (Time.frameCount%5 == 0) {
				float passedtime = EnergyTiming.instance.GetPassedTime();
				int addEnergy = (int) passedtime/energyBackSpeed;
				if (addEnergy > 0) {
					int newEnergy = GameData.currentEnergy + addEnergy;
					if (newEnergy > 10) {
						newEnergy = 10;
					}
					GameData.currentEnergy = newEnergy;
					GameData.setEnergy(GameData.currentEnergy);
					// The stored remaining time is reduced by the whole steps added; at or below
					// zero the bar is treated as full.
					GameData.energyNeedTime = GameData.readEnergyNeedTime() - addEnergy*energyBackSpeed;
					if (GameData.energyNeedTime <= 0) {
						GameData.energyNeedTime = 0;
						GameData.currentEnergy = 10;
						GameData.setEnergy(GameData.currentEnergy);
					}
					GameData.setEnergyNeedTime(GameData.energyNeedTime);
					// Restarts the timer so the same steps are not counted again on the next check;
					// the part of a step already passed stays on it.
					EnergyTiming.instance.StartCountTime(passedtime - addEnergy*energyBackSpeed);
					GameData.saveData();
					Show();
				}
				
				float leftTime = EnergyTiming.instance.GetTimeLeft();
				if (leftTime <= 0.001f) {
					leftTime = 0f;
					GameData.currentEnergy = 10;
					GameData.setEnergy(GameData.currentEnergy);
					GameData.saveData();
					Show();
				}
				// Formats the seconds left as hh:mm:ss. For example, 3725 s gives 1 hour with 125
				// s left, which is 2 minutes and 5 seconds, shown as 01:02:05.
				int hour = (int)leftTime/3600;
				float temp = leftTime - hour*3600;
				int minute = (int)temp/60;
				int second = (int)(temp)%60;
				
				energyTiming.text = hour.ToString("00") 
					+ ":" + minute.ToString("00") 
					+ ":" + second.ToString("00");
			}
		} else {
			if(!hasSaveEnergy) {
				GameData.energyNeedTime = 0;
				GameData.setEnergyNeedTime(GameData.energyNeedTime);
				GameData.saveData();
				energyTiming.gameObject.active = false;
				hasSaveEnergy = true;
			}
		}
	}
	
	public void Show()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
		hasSaveEnergy = false;
		if (GameData.readUnlimitedEnergy()) {
			GameData.currentEnergy = 10;
			GameData.setEnergy(GameData.currentEnergy);
		}
		
		if (GameData.readEnergy() == 10) {
			energyTiming.gameObject.active = false;
			GameData.energyNeedTime = 0;
			GameData.setEnergyNeedTime(GameData.energyNeedTime);
			GameData.saveData();
			energyTiming.gameObject.active = false;
		}
		
		// Cells below the current energy are left as they are. Only cells from readEnergy() up to
		// 9 are hidden, and at 10 energy none are.
		for (int i = GameData.readEnergy();i<10;i++) {
			energy_grid[i].gameObject.SetActiveRecursively(false);
		}
		moneyValue.text = GameData.readMoney().ToString();
		goldValue.text = GameData.readGold().ToString();
		this.LevelShow();
	}
	
	public void Hide()
	{
		gameObject.SetActiveRecursively(false);
		// OnDestroy then clears instance, so callers of UIPlanShowPublic.instance check it for
		// null.
		Destroy(gameObject);
	}
	
	private void LevelShow()
	{
		int level = GameData.readPlayerLevel();
		int expLimit = PlayerLevel.GetLevelUpExp(level);
		int currentExp = GameData.readExperence();
		// Carries surplus experience across levels. At level 3 needing 100 with 250 experience, it
		// becomes level 4 with 150, then level 5 with 30 if level 4 needs 120.
		while(currentExp >= expLimit) {
			currentExp -= expLimit;
			level ++;
			expLimit = PlayerLevel.GetLevelUpExp(level);
		}
		GameData.exp = currentExp;
		GameData.setExperence(GameData.exp);
		
		GameData.player_level = level;
		GameData.setPlayerLevel(GameData.player_level);
		expLimit = PlayerLevel.GetLevelUpExp(level);
		GameData.saveData();
		
		float t = GameData.exp/(float)expLimit;
		// The bar width is the filled fraction of the current level times fullWidth, scaled to the
		// screen.
		float width = t * fullWidth * UIadjustScreen.screenScale.x;
		
		levelProcess.pixelInset = new Rect(0f, 0f, width, levelProcess.pixelInset.height);
		
		playerLevel.text = level.ToString();
	}
}
