/*
 * Stores the refill start in PlayerPrefs as whole seconds of local time and reports elapsed and
 * remaining seconds against energyNeedTime.
 */
using System;
using UnityEngine;

// Energy refill clock: start time saved as wall-clock seconds.
public class EnergyTiming : MonoBehaviour
{
	public static EnergyTiming instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public static long Now()
	{
		return DateTime.Now.Ticks / TimeSpan.TicksPerSecond;
	}

	public void StartCountTime(float passed = 0)
	{
		// passed resumes a running clock: 120 stores now minus 120, so elapsed reads 120 at once.
		PlayerPrefs.SetString("energyStartTime", (Now() - (long)passed).ToString());
	}

	public float GetPassedTime()
	{
		// With no saved start, "0" makes elapsed the whole of Now().
		return Now() - long.Parse(PlayerPrefs.GetString("energyStartTime", "0"));
	}

	public float GetTimeLeft()
	{
		return GameData.readEnergyNeedTime() - GetPassedTime();
	}
}
