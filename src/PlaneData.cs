/*
 * Loads two comma-separated integer tables from Resources once, on first use of the class, and
 * answers every stat lookup by indexing straight into them by plane id and level.
 */
using System;
using UnityEngine;

// Plane stats per id and level 1..10, rows ordered by id then level.
// passengerPlane: id,level,speed(m/s),oil,durability,price; battlePlane: id,level,speed,durability,price.
// price is the cost of upgrading from that level.
public static class PlaneData {
	static int[][] passenger = Read("passengerPlane"), battle = Read("battlePlane");

	static int[][] Read (string name) {
		string[] lines = (Resources.Load("gameData/" + name) as TextAsset).text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
		// Blank lines are dropped before parsing, so each remaining line becomes one row; any
		// field that is not an integer makes int.Parse throw.
		return Array.ConvertAll(lines, l => Array.ConvertAll(l.Split(','), int.Parse));
	}

	/// <summary>
	/// There are ten rows per id, so id 2, level 3 gives index (2-1)*10+3-1 = 12; an index past
	/// either end of the table throws.
	/// </summary>
	static int[] Row (int[][] table, int id, int level) {
		return table[(id - 1) * 10 + level - 1];
	}

	public static float GetPassengerMaxSpeed (int id, int level) { return Row(passenger, id, level)[2]; }
	public static float GetPassengerMaxOil (int id, int level) { return Row(passenger, id, level)[3]; }
	public static int GetPassengerMaxDurability (int id, int level) { return Row(passenger, id, level)[4]; }
	public static int GetPassengerLevelUpPrice (int id, int level) { return Row(passenger, id, level)[5]; }
	public static float GetBattleMaxSpeed (int id, int level) { return Row(battle, id, level)[2]; }
	public static int GetBattleMaxDurability (int id, int level) { return Row(battle, id, level)[3]; }
	public static int GetBattleLevelUpPrice (int id, int level) { return Row(battle, id, level)[4]; }
}
