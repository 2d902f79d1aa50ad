using UnityEngine;

// The passenger mission's plane: its fuel, full at the start, burns one unit a second.
public class PassengerPlane : MonoBehaviour
{
	public static PassengerPlane instance;
	public float oil;

	void Awake()
	{
		instance = this;
		Refuel();
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public void Refuel()
	{
		oil = PlaneData.GetPassengerMaxOil(GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId(GameData.currentPassengerPlane));
	}

	void Update()
	{
		oil = Mathf.Max(0, oil - Time.deltaTime);
	}
}
