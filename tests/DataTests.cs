/*
 * Checks the level table behind PlayerLevel (thresholds, level-up checks, progress fraction,
 * titles and badge icons) and GameData's save. Each test first calls Fresh.Start for a new save,
 * then sets GameData's static fields or calls its setters and reads the results back. The second
 * test reads them after a saveData and Load round trip through PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DataTests
{
    [Fact]
    public void LevelTableDrivesLevelUpTitleIconAndRate()
    {
        Fresh.Start();
        PlayerLevel.Init();
        Assert.Equal(100, PlayerLevel.GetLevelUpExp(1));
        Assert.Equal(250, PlayerLevel.GetLevelUpExp(2));
        Assert.Equal(190001, PlayerLevel.GetLevelUpExp(30));

        GameData.exp = 99;
        Assert.False(PlayerLevel.IsLevelUp(1));
        GameData.exp = 100;
        Assert.True(PlayerLevel.IsLevelUp(1));
        GameData.exp = 1000000;
        // At level 30 even a million experience reports no level-up.
        Assert.False(PlayerLevel.IsLevelUp(30));

        // Reaching level 2 costs level 1's experience, and the rest is saved.
        GameData.exp = 300;
        // 300 − GetLevelUpExp(1) = 300 − 100 = 200 remains.
        PlayerLevel.ResetExpAfterLevelUp(2);
        Assert.Equal(200, GameData.exp);
        Assert.Equal(200, GameData.readExperence());

        GameData.exp = 125;
        // Progress toward level 2 is exp over level 2's threshold: 125 / 250 = 0.5.
        Assert.Equal(0.5f, PlayerLevel.GetLevelUpRate(2));
        // Level 31 lies past the table and uses level 30's threshold of 190001.
        Assert.Equal(125 / 190001f, PlayerLevel.GetLevelUpRate(31));

        Assert.Equal("", PlayerLevel.GetPlayerTitle(0));
        Assert.Equal("Cadet", PlayerLevel.GetPlayerTitle(1));
        // Levels past 30 keep level 30's title.
        Assert.Equal(PlayerLevel.GetPlayerTitle(30), PlayerLevel.GetPlayerTitle(40));
        Assert.All(Enumerable.Range(1, 30), l => Assert.InRange(PlayerLevel.GetPlayerTitle(l).Split(' ').Length, 1, 3));

        // Icon 0 keeps the stored badge; levels 1..30 reach every icon 1..18 (three badge tiers, 1-3 stars).
        Assert.Equal(0, PlayerLevel.GetPlayerIcon(0));
        Assert.Equal(18, PlayerLevel.GetPlayerIcon(99));
        Assert.Equal(Enumerable.Range(1, 18), Enumerable.Range(1, 30).Select(PlayerLevel.GetPlayerIcon).Distinct().OrderBy(i => i));
    }

    [Fact]
    public void SaveStartsNewAndSurvivesReload()
    {
        Fresh.Start();
        // A new save has 10 energy, level 1, passenger and battle plane 1, an empty title,
        // notifications on and gravity control off.
        Assert.Equal(new object[] { 10, 1, 0, 0, 0, 1, 1, "", 0, true, false },
            new object[] { GameData.currentEnergy, GameData.player_level, GameData.exp, GameData.money, GameData.gold,
                GameData.currentPassengerPlane, GameData.currentBattlePlane, GameData.playerTitle, GameData.playerIcon,
                GameData.isNotification, GameData.isGravityContrl });
        Assert.Equal(6, GameData.passengerLevelId.Length);
        Assert.Equal(12, GameData.battlePlaneDurability.Length);
        // The twelfth battle plane starts at its level-1 maximum durability.
        Assert.Equal(PlaneData.GetBattleMaxDurability(12, 1), GameData.battlePlaneDurability[11]);
        Assert.Equal(1, GameData.readOwnBattlePlaneNumber());

        GameData.setGold(50);
        GameData.setEnergy(3);
        GameData.setBattlePlaneLevelId(3, 4);
        GameData.setPassengerPlaneDurability(2, 7);
        GameData.setIsBattlePlaneMaintaining(12, true);
        GameData.setGravity(true);
        GameData.setFlyTime(3725.5f);
        // saveData writes the statics to PlayerPrefs and Load reads them back, so the values below
        // come through the save.
        GameData.saveData();
        GameData.Load();

        Assert.Equal(50, PlayerPrefs.GetInt("gold"));
        Assert.Equal(4, PlayerPrefs.GetInt("battlePlaneLevel3"));
        Assert.Equal(new object[] { 50, 3, 4, 7, true, true, 3725.5f },
            new object[] { GameData.gold, GameData.currentEnergy, GameData.battlePlaneLevelId[2], GameData.passengerPlaneDurability[1],
                GameData.isBattlePlaneMaintain[11], GameData.isGravityContrl, GameData.readFlyTime() });
        // With no saved durability a plane is at the maximum of its saved level.
        Assert.Equal(PlaneData.GetBattleMaxDurability(3, 4), GameData.battlePlaneDurability[2]);
        // Only plane 2's durability was set, so its level stays 1.
        Assert.Equal(1, GameData.passengerLevelId[1]);
    }
}
