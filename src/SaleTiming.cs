using UnityEngine;

// The sale lasts 151200 s from its saved start (wall-clock seconds).
public class SaleTiming : MonoBehaviour
{
	public static SaleTiming instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this)
			instance = null;
	}

	public void StartCountTime()
	{
		PlayerPrefs.SetString("saleStartTime", EnergyTiming.Now().ToString());
	}

	public long GetTimeLeft()
	{
		return 151200 - (EnergyTiming.Now() - long.Parse(PlayerPrefs.GetString("saleStartTime", "0")));
	}
}
