using System;
using UnityEngine;

// The start: dotnet run --project player -- [SCENE [passenger|battle N]], then player commands on standard input.
static class Program
{
    static void Main(string[] args)
    {
        Scenes.Register();
        Commands.Run("scene " + (args.Length > 0 ? string.Join(" ", args) : "1.PlaneShow"));
        string line;
        while (!Application.isQuitRequested && (line = Console.ReadLine()) != null)
            Commands.Run(line);
    }
}
