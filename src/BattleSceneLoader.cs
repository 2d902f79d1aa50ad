/*
 * Start takes the selected task from TaskData, puts its method, ring and airports in statics,
 * starts the clocks, spawns the plane at runway 0 and points the battle camera at it. Update then
 * sets the battle plane's take-off flags only while it moves on its own.
 */
using UnityEngine;

// Sets the mission up from the current task and drives the battle plane's take-off run.
public class BattleSceneLoader : MonoBehaviour
{
	public static int ringId;
	public static int[] airportsId;
	public static TaskInfo task;

	void Start()
	{
		bool passenger = TaskData.isPassengerTask;
		task = passenger ? TaskData.passengerTask[TaskData.currentPassengerTask] : TaskData.battleTask[TaskData.currentBattleTask];
		PlayingMethod.method = task.method;
		ringId = task.ringId;
		airportsId = task.airports;
		// StartCountTime reads task, so task must be set first.
		GameManager.instance.StartCountTime();
		GameObject plane = Instantiate(Resources.Load(passenger ? "gameResource/PassengerPlane" : "gameResource/BattlePlane"),
			AirportAndPlaneData.runwayStart[0], Quaternion.identity) as GameObject;
		GameManager.instance.battleCamera.target = plane.transform;
		GameObject ui = Instantiate(Resources.Load(passenger ? "UI/UIPlayPassenger" : "UI/UIPlayBattle")) as GameObject;
		if (passenger) ui.GetComponent<UIOil>().Loader();
	}

	void Update()
	{
		BattlePlane plane = BattlePlane.instance;
		if (plane == null || !plane.isAutoMove) return;
		if (plane.fly_speed > 0 && plane.fly_speed < plane.minUpSpeed) plane.isAutoTurn = true;
		// The plane leaves runway 0 once z passes 400, its start plus runwayLength.
		plane.isExitRunway = plane.transform.position.z > AirportAndPlaneData.runwayStart[0].z + AirportAndPlaneData.runwayLength;
		// The plane may lift off at minUpSpeed while still on the runway.
		plane.isWillFly = plane.fly_speed >= plane.minUpSpeed && !plane.isExitRunway;
	}
}
