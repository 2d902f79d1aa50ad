using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Fresh
{
    [ModuleInitializer]
    internal static void KeepSaveApart()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", Path.Combine(Path.GetTempPath(), "tests-" + Environment.ProcessId + ".prefs"));
    }

    // A new save and an empty world: every object destroyed (DontDestroyOnLoad ones too), prefs wiped, game data reloaded.
    public static void Start()
    {
        PlayerLoop.Clear(true);
        PlayerPrefs.DeleteAll();
        GameData.Load();
        GameState.state = GameState.State.HomePage;
        GameState.preState = GameState.State.HomePage;
        Scenes.Register();
    }

    public static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
            PlayerLoop.Frame();
    }

    public static void Seconds(float seconds)
    {
        Frames((int)Math.Ceiling(seconds * 30));
    }

    // Energy, the time still needed to full, and the refill clock started `passed` seconds ago.
    public static void SetEnergy(int energy, int needTime, long passed)
    {
        GameData.currentEnergy = energy;
        GameData.setEnergy(energy);
        GameData.energyNeedTime = needTime;
        GameData.setEnergyNeedTime(needTime);
        PlayerPrefs.SetString("energyStartTime", (EnergyTiming.Now() - passed).ToString());
    }

    // What run prints (the game's Debug.Log lines among it).
    public static string Logged(Action run)
    {
        TextWriter stdout = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            run();
        }
        finally
        {
            Console.SetOut(stdout);
        }
        return log.ToString();
    }
}
