/*
 * The static constructor calls Load on first use, so the fields reflect PlayerPrefs at that
 * moment. Most setters write only PlayerPrefs and leave the matching field stale until Load runs
 * again. The gravity, notification, hint and tutorial setters update both. Callers that keep a
 * field, such as exp in GameManager, update it themselves and then call the setter. Nothing
 * reaches disk until saveData.
 */
using UnityEngine;

// The save: fields loaded from PlayerPrefs, readX gives the saved value (new-game default), setX writes PlayerPrefs.
// Per-plane arrays are indexed by id - 1; their keys end with the plane id.
public static class GameData {
	/// <summary>
	/// The counts come from the name arrays, so adding a name grows every per-plane array and Load
	/// loop.
	/// </summary>
	public static int passengerPlaneNum = AirportAndPlaneData.PassengerplaneName.Length;
	public static int battlePlaneNum = AirportAndPlaneData.BattlePlaneName.Length;
	public static int currentEnergy, energyNeedTime, exp, gold, money, player_level, playerIcon, todayUpgradeNum;
	public static int currentPassengerPlane, currentBattlePlane;
	public static string playerTitle;
	public static bool isGravityContrl, isNotification, hasHintNotification, isOnSale, isTurtorialDone;
	/// <summary>
	/// This is neither loaded nor saved here, so it starts true on every run.
	/// </summary>
	public static bool canPressVedioReward = true;
	public static int[] passengerLevelId, passengerPlaneDurability, passengerPlaneUpgradeNum;
	public static int[] battlePlaneLevelId, battlePlaneDurability, battlePlaneUpgradeNum;
	public static bool[] isPassengerPlaneMaintain, isBattlePlaneMaintain;

	static GameData () {
		Load();
	}

	/// <summary>
	/// Each call allocates new arrays; references kept to the old arrays keep the old values.
	/// </summary>
	public static void Load () {
		currentEnergy = readEnergy();
		energyNeedTime = readEnergyNeedTime();
		exp = readExperence();
		gold = readGold();
		money = readMoney();
		player_level = readPlayerLevel();
		// These three have no read method and are read here directly.
		playerTitle = PlayerPrefs.GetString("playerTitle", "");
		playerIcon = PlayerPrefs.GetInt("playerIcon", 0);
		todayUpgradeNum = PlayerPrefs.GetInt("todayUpgradeNum", 0);
		currentPassengerPlane = readPassengerPlaneId();
		currentBattlePlane = readBattlePlaneId();
		isGravityContrl = B("isGravity", false);
		isNotification = B("isNotification", true);
		hasHintNotification = B("hasHintNotification", false);
		isOnSale = B("isOnSale", false);
		isTurtorialDone = B("isTurtorialDone", false);
		passengerLevelId = new int[passengerPlaneNum];
		passengerPlaneDurability = new int[passengerPlaneNum];
		passengerPlaneUpgradeNum = new int[passengerPlaneNum];
		isPassengerPlaneMaintain = new bool[passengerPlaneNum];
		for (int i = 0; i < passengerPlaneNum; i++) {
			// i + 1 turns the index into the id used in the key: i = 0 reads
			// "passengerPlaneLevel1".
			passengerLevelId[i] = readPassengerPlaneLevelId(i + 1);
			passengerPlaneDurability[i] = readPassengerPlaneDurability(i + 1);
			passengerPlaneUpgradeNum[i] = PlayerPrefs.GetInt("passengerPlaneUpgradeNum" + (i + 1), 0);
			isPassengerPlaneMaintain[i] = readIsPassengerPlaneMaintaining(i + 1);
		}
		battlePlaneLevelId = new int[battlePlaneNum];
		battlePlaneDurability = new int[battlePlaneNum];
		battlePlaneUpgradeNum = new int[battlePlaneNum];
		isBattlePlaneMaintain = new bool[battlePlaneNum];
		for (int i = 0; i < battlePlaneNum; i++) {
			battlePlaneLevelId[i] = readBattlePlaneLevelId(i + 1);
			battlePlaneDurability[i] = readBattlePlaneDurability(i + 1);
			battlePlaneUpgradeNum[i] = PlayerPrefs.GetInt("battlePlaneUpgradeNum" + (i + 1), 0);
			isBattlePlaneMaintain[i] = readIsBattlePlaneMaintaining(i + 1);
		}
	}

	/// <summary>
	/// Bools are stored as 1 and 0, and any stored value other than 1 reads false.
	/// </summary>
	static bool B (string key, bool def) { return PlayerPrefs.GetInt(key, def ? 1 : 0) == 1; }
	static void SetB (string key, bool v) { PlayerPrefs.SetInt(key, v ? 1 : 0); }

	/// <summary>
	/// The setters change PlayerPrefs in memory; this writes them to disk.
	/// </summary>
	public static void saveData () { PlayerPrefs.Save(); }

	/// <summary>
	/// A new game starts with 10 energy.
	/// </summary>
	public static int readEnergy () { return PlayerPrefs.GetInt("energy", 10); }
	public static void setEnergy (int v) { PlayerPrefs.SetInt("energy", v); }
	/// <summary>
	/// This is 0 when never set, which EnergyTiming uses as the full wait.
	/// </summary>
	public static int readEnergyNeedTime () { return PlayerPrefs.GetInt("energyNeedTime", 0); }
	public static void setEnergyNeedTime (int v) { PlayerPrefs.SetInt("energyNeedTime", v); }
	/// <summary>
	/// This is only read here; there is no setter.
	/// </summary>
	public static bool readUnlimitedEnergy () { return B("unlimitedEnergy", false); }
	public static int readExperence () { return PlayerPrefs.GetInt("exp", 0); }
	public static void setExperence (int v) { PlayerPrefs.SetInt("exp", v); }
	/// <summary>
	/// A new player starts at level 1.
	/// </summary>
	public static int readPlayerLevel () { return PlayerPrefs.GetInt("playerLevel", 1); }
	public static void setPlayerLevel (int v) { PlayerPrefs.SetInt("playerLevel", v); }
	public static void setPlayerTitle (string v) { PlayerPrefs.SetString("playerTitle", v); }
	public static void setPlayerIcon (int v) { PlayerPrefs.SetInt("playerIcon", v); }
	public static int readGold () { return PlayerPrefs.GetInt("gold", 0); }
	public static void setGold (int v) { PlayerPrefs.SetInt("gold", v); }
	public static int readMoney () { return PlayerPrefs.GetInt("money", 0); }
	public static void setMoney (int v) { PlayerPrefs.SetInt("money", v); }
	public static void setTodayUpgradeNum (int v) { PlayerPrefs.SetInt("todayUpgradeNum", v); }

	// These flags are also set here: UIPause calls setGravity without touching isGravityContrl.
	public static void setGravity (bool v) { isGravityContrl = v; SetB("isGravity", v); }
	public static void setIsNotification (bool v) { isNotification = v; SetB("isNotification", v); }
	public static void setHasHintNotification (bool v) { hasHintNotification = v; SetB("hasHintNotification", v); }
	public static void setTurtorialDone (bool v) { isTurtorialDone = v; SetB("isTurtorialDone", v); }

	/// <summary>
	/// The sale flags are read from PlayerPrefs on demand and not cached.
	/// </summary>
	public static bool readIsStartSale () { return B("isStartSale", false); }
	public static void setIsStartSale (bool v) { SetB("isStartSale", v); }
	/// <summary>
	/// This leaves the isOnSale field unchanged until the next Load.
	/// </summary>
	public static void setIsOnSale (bool v) { SetB("isOnSale", v); }
	public static bool readHasBuySale () { return B("hasBuySale", false); }

	/// <summary>
	/// These are running totals; GameManager.Finish adds to them after each mission.
	/// </summary>
	public static int readFlyNumber () { return PlayerPrefs.GetInt("flyNumber", 0); }
	public static void setFlyNumber (int v) { PlayerPrefs.SetInt("flyNumber", v); }
	public static float readFlyTime () { return PlayerPrefs.GetFloat("flyTime", 0); }
	public static void setFlyTime (float v) { PlayerPrefs.SetFloat("flyTime", v); }
	public static int readSucessNumber () { return PlayerPrefs.GetInt("sucessNumber", 0); }
	public static void setSucessNumber (int v) { PlayerPrefs.SetInt("sucessNumber", v); }
	/// <summary>
	/// A new game owns one plane of each kind.
	/// </summary>
	public static int readOwnPassengerPlaneNumber () { return PlayerPrefs.GetInt("ownPassengerPlaneNumber", 1); }
	public static int readOwnBattlePlaneNumber () { return PlayerPrefs.GetInt("ownBattlePlaneNumber", 1); }

	/// <summary>
	/// Ids start at 1, so a new game selects the first name in each list.
	/// </summary>
	public static int readPassengerPlaneId () { return PlayerPrefs.GetInt("currentPassengerPlane", 1); }
	public static int readBattlePlaneId () { return PlayerPrefs.GetInt("currentBattlePlane", 1); }

	public static int readPassengerPlaneLevelId (int id) { return PlayerPrefs.GetInt("passengerPlaneLevel" + id, 1); }
	public static void setPassengerPlaneLevelId (int id, int v) { PlayerPrefs.SetInt("passengerPlaneLevel" + id, v); }
	public static int readPassengerPlaneDurability (int id) {
		// An unsaved durability defaults to the maximum for the plane's current level, worked out
		// anew on each read until a value is saved.
		return PlayerPrefs.GetInt("passengerPlaneDurability" + id, PlaneData.GetPassengerMaxDurability(id, readPassengerPlaneLevelId(id)));
	}
	public static void setPassengerPlaneDurability (int id, int v) { PlayerPrefs.SetInt("passengerPlaneDurability" + id, v); }
	public static void setPassengerPlaneUpgradeNum (int id, int v) { PlayerPrefs.SetInt("passengerPlaneUpgradeNum" + id, v); }
	public static bool readIsPassengerPlaneMaintaining (int id) { return B("isPassengerPlaneMaintaining" + id, false); }
	public static void setIsPassengerPlaneMaintaining (int id, bool v) { SetB("isPassengerPlaneMaintaining" + id, v); }

	public static int readBattlePlaneLevelId (int id) { return PlayerPrefs.GetInt("battlePlaneLevel" + id, 1); }
	/// <summary>
	/// Setting a level does not change a durability that is already saved.
	/// </summary>
	public static void setBattlePlaneLevelId (int id, int v) { PlayerPrefs.SetInt("battlePlaneLevel" + id, v); }
	public static int readBattlePlaneDurability (int id) {
		return PlayerPrefs.GetInt("battlePlaneDurability" + id, PlaneData.GetBattleMaxDurability(id, readBattlePlaneLevelId(id)));
	}
	public static void setBattlePlaneDurability (int id, int v) { PlayerPrefs.SetInt("battlePlaneDurability" + id, v); }
	public static void setBattlePlaneUpgradeNum (int id, int v) { PlayerPrefs.SetInt("battlePlaneUpgradeNum" + id, v); }
	public static bool readIsBattlePlaneMaintaining (int id) { return B("isBattlePlaneMaintaining" + id, false); }
	public static void setIsBattlePlaneMaintaining (int id, bool v) { SetB("isBattlePlaneMaintaining" + id, v); }
}
