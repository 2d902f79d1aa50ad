/*
 * Parses the mission table once, on first use of the class, into passenger and battle arrays that
 * keep the file's order. The current-task indices and the passenger flag are shared fields with no
 * logic here.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

// Missions from gameData/task: kind,levelID,method,ringId,airports(;),timeLimit,maxTime,masterTime,exp
public static class TaskData {
	public static TaskInfo[] passengerTask, battleTask;
	public static int currentPassengerTask, currentBattleTask;
	public static bool isPassengerTask;

	static TaskData () {
		List<TaskInfo> p = new List<TaskInfo>(), b = new List<TaskInfo>();
		string text = (Resources.Load("gameData/task") as TextAsset).text;
		foreach (string line in text.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries)) {
			string[] s = line.Split(',');
			TaskInfo t = new TaskInfo();
			t.levelID = int.Parse(s[1]);
			// Enum.Parse throws on a name that is not in PlayingMethod.Method, and it is
			// case-sensitive.
			t.method = (PlayingMethod.Method)Enum.Parse(typeof(PlayingMethod.Method), s[2]);
			t.ringId = int.Parse(s[3]);
			t.airports = Array.ConvertAll(s[4].Split(';'), int.Parse);
			// Invariant culture parses a decimal point the same way on every device locale.
			t.timeLimit = float.Parse(s[5], CultureInfo.InvariantCulture);
			t.maxTime = float.Parse(s[6], CultureInfo.InvariantCulture);
			t.masterTime = float.Parse(s[7], CultureInfo.InvariantCulture);
			t.exp = int.Parse(s[8]);
			(s[0] == "battle" ? b : p).Add(t);
		}
		// Any row whose kind is not exactly "battle" was added to the passenger list.
		passengerTask = p.ToArray();
		battleTask = b.ToArray();
	}
}
