/*
 * Serves player level data from a text resource in which each line is a level row of
 * comma-separated fields. Field 1 is the experience needed to level up, field 2 is the title and
 * field 3 is the icon number. Init must run first; it keeps the text and unloads the asset. Every
 * lookup splits the whole text again and uses the level as the row index.
 */
using System;
using UnityEngine;
public class PlayerLevel : MonoBehaviour {

    public const int maxLevel = 30;
	public static TextAsset levelOriginData = null;
	public static string levelData = null;
	// Use this for initialization
	public static void Init () {
		levelOriginData = Resources.Load("gameData/lv") as TextAsset;
		levelData = levelOriginData.text;
		Resources.UnloadAsset(levelOriginData);
		levelOriginData = null;
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}

	public static int GetLevelUpExp(int playerLevel)
	{
        // At or above maxLevel, a fixed threshold is returned instead of reading a row.
        if (playerLevel >= maxLevel)
            return 190001;
        string[] str = levelData.Split(new char[] { '\n' });
		string[] tempStr = str[playerLevel].Split(new char[] { ',' });
		return int.Parse( tempStr[1] );
	}

	// 判断玩家是否有升级
	public static bool IsLevelUp(int playerLevel)
	{
        if (playerLevel >= maxLevel)
            return false;
		int levelUpExp = GetLevelUpExp(playerLevel);
		int playerExp = GameData.exp;
		
		if(playerExp >= levelUpExp)
			return true;
		
		return false;
	}

	// 升级之后，玩家的经验就被减少了，playerLevel是玩家净升级前的等级
	public static void ResetExpAfterLevelUp(int playerLevel)
	{
        // Subtracts the threshold from row playerLevel - 1, then saves. For example, with
        // playerLevel 5, the row 4 value is removed from exp.
        int exp = GetLevelUpExp(playerLevel - 1);
        GameData.exp -= exp;
        GameData.setExperence(GameData.exp);
        GameData.saveData();
    }

	public static string GetPlayerTitle(int playerLevel)
	{
        if (playerLevel > maxLevel)
            playerLevel = maxLevel;
		string[] str = levelData.Split(new char[] { '\n' });
		string[] tempStr = str[playerLevel].Split(new char[] { ',' });
		return tempStr[2];
	}

	public static int GetPlayerIcon(int playerLevel)
	{
        if (playerLevel > maxLevel)
            playerLevel = maxLevel;
        string[] str = levelData.Split(new char[] { '\n' });
		string[] tempStr = str[playerLevel].Split(new char[] { ',' });
		string playerIconStr = tempStr[3];
		// An empty icon field yields 0.
		if(playerIconStr.CompareTo(string.Empty) == 0)
			return 0;
		return int.Parse(playerIconStr);
	}

    public static float GetLevelUpRate(int playerLevel)
    {
        if (playerLevel > maxLevel)
            playerLevel = maxLevel;
        int levelMaxExp = GetLevelUpExp(playerLevel);
        float currentExp = GameData.exp;
        // Fraction of the current threshold already earned. For example, 50 exp against a
        // threshold of 200 gives 0.25.
        return currentExp / levelMaxExp;
    }
}
