/*
 * Awake publishes the instance and clears gameOver. Update copies the frame time into deltaTime,
 * opens the pause menu on Escape and counts down to Finish after Complete. Pause sets timeScale to
 * 0, and Resume, Menu and Retry each set it back to 1. Finish adds the flight to the saved
 * statistics and experience and logs the outcome.
 */
using UnityEngine;

// The mission scene's manager: pause menu, retry, timers and the mission result.
public class GameManager : MonoBehaviour
{
	public enum FailReason { None, NoTime, PlaneDestroy, TimeNotEnough }

	public static GameManager instance;
	public static bool gameOver;
	/// <summary>
	/// Time.deltaTime is scaled, so while paused this is 0 and the planes stand still.
	/// </summary>
	public static float deltaTime;

	public Camera uiCamera;
	public BattleCamera battleCamera;
	public UIController uiCtrl;
	public AnimationCurve curveCtrlX = AnimationCurve.Linear(0, 0, 1, 1);
	public FailReason failReason;
	public bool isOriginComplete;
	private bool isComplete;
	private float completeDelay;

	void Awake()
	{
		instance = this;
		gameOver = false;
		Platform.init();
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	void Update()
	{
		deltaTime = Time.deltaTime;
		if (Input.GetKeyDown(KeyCode.Escape)) Pause();
		// The countdown runs only after Complete and before Finish, so Complete(2) finishes about
		// 2 seconds later, and paused time does not count. isOriginComplete blocks a second
		// Finish.
		if (isComplete && !isOriginComplete && (completeDelay -= Time.deltaTime) <= 0) Finish();
	}

	public void Pause()
	{
		// A second Escape does not open a second menu.
		if (UIPause.instance != null) return;
		Time.timeScale = 0;
		Instantiate(Resources.Load("UI/UIPause"));
		UIPause.instance.Show();
	}

	public void Resume()
	{
		UIPause.instance.Hide();
		Time.timeScale = 1;
	}

	public void Menu()
	{
		UIPause.instance.Hide();
		Time.timeScale = 1;
		Loading.LoadLevel("1.PlaneShow");
	}

	public void Retry()
	{
		// Resume first brings timeScale back to 1.
		Resume();
		if (BattlePlane.instance != null) BattlePlane.instance.Reset();
		if (PassengerPlane.instance != null)
		{
			PassengerPlane.instance.Refuel();
			foreach (UIOil oil in FindObjectsOfType<UIOil>()) oil.Reset();
		}
		StartCountTime();
		GetComponent<RingController>().Reset();
		// Clearing these lets the next Complete run again.
		isComplete = isOriginComplete = gameOver = false;
		failReason = FailReason.None;
	}

	public void StartCountTime()
	{
		UITimeLeft.timeLeft = BattleSceneLoader.task.timeLimit;
		// The time-left clock does not count down in ring missions.
		UITimeLeft.isCounting = PlayingMethod.method != PlayingMethod.Method.BattlePassRing;
		UITimeCount.hasPassedTime = 0;
		UITimeCount.second = 0;
		UITimeCount.isCounting = true;
	}

	public void StopCountTime()
	{
		UITimeLeft.isCounting = UITimeCount.isCounting = false;
	}

	// The mission ends: both clocks stop, and the result is recorded once, delay seconds after the first call.
	public void Complete(float delay)
	{
		if (isComplete) return;
		isComplete = true;
		StopCountTime();
		completeDelay = delay;
	}

	void Finish()
	{
		isOriginComplete = true;
		// Without a battle plane, the mission counts as failed.
		bool win = BattlePlane.instance != null && BattlePlane.instance.isSuccess;
		TaskInfo task = BattleSceneLoader.task;
		GameData.setFlyNumber(GameData.readFlyNumber() + 1);
		GameData.setFlyTime(GameData.readFlyTime() + UITimeCount.hasPassedTime);
		if (win)
		{
			GameData.setSucessNumber(GameData.readSucessNumber() + 1);
			// The field and the saved value both change, keeping them in step.
			GameData.exp += task.exp;
			GameData.setExperence(GameData.exp);
			Platform.flurryEvent_onGameVictory(task.levelID);
		}
		else
			Platform.flurryEvent_onGameFail(task.levelID);
		GameData.saveData();
		// In ring missions BattlePlane.instance must exist here.
		string ring = PlayingMethod.method != PlayingMethod.Method.BattlePassRing ? ""
			: (BattlePlane.instance.isMasterLevel ? ", master level" : "") + ", hit rate " + RingController.hit_rate.ToString("0.00");
		Debug.Log((win ? "Mission success" : "Mission failed: " + failReason) + ring + ", " + UITimeCount.hasPassedTime + " s");
	}
}
