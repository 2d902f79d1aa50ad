using UnityEngine;

// The scenes this program can load: Application.LoadLevel(name) calls their builders.
public static class Scenes
{
    public static void Register()
    {
        Application.RegisterLevel("1.PlaneShow", PlaneShowScene.Build);
        Application.RegisterLevel("3.Game", GameScene.Build);
    }
}
