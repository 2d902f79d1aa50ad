using UnityEngine;

// Plane names (index = id - 1) and airports: runway i runs from runwayStart[i] along +z, x within ±runwayWidth/2.
public static class AirportAndPlaneData {
	public static string[] PassengerplaneName = { "Liner1", "Liner2", "Liner3", "Liner4", "Liner5", "Liner6" };
	public static string[] BattlePlaneName = { "Fighter1", "Fighter2", "A400M", "Fighter3", "Fighter4", "Fighter5",
		"Fighter6", "Fighter7", "Fighter8", "Fighter9", "B2", "blackswift" };
	public static Vector3[] runwayStart = { new Vector3(0, 20, 0), new Vector3(0, 20, 3400), new Vector3(2000, 20, 1500) };
	public static float runwayLength = 400;
	public static float runwayWidth = 40;
}
