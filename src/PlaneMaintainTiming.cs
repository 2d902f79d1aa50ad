using System;
using UnityEngine;

// Seconds left until a plane's saved maintenance end time (wall-clock seconds); 0 when none.
public class PlaneMaintainTiming : MonoBehaviour
{
	public static PlaneMaintainTiming instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public long GetPassengerTimeLeft(int id)
	{
		return TimeLeft("passengerMaintainEnd" + id);
	}

	public long GetBattleTimeLeft(int id)
	{
		return TimeLeft("battleMaintainEnd" + id);
	}

	long TimeLeft(string key)
	{
		return Math.Max(0, long.Parse(PlayerPrefs.GetString(key, "0")) - EnergyTiming.Now());
	}
}
