using UnityEngine;

// The 3.Game scene as the editor saved it: its root objects and their inspector fields.
public static class GameScene
{
    public static void Build()
    {
        new GameObject("Platform").AddComponent<Platform>();
        GameObject go = new GameObject("GameManager");
        GameManager gm = go.AddComponent<GameManager>();
        gm.uiCtrl = go.AddComponent<UIController>();
        go.AddComponent<BattleSceneLoader>();
        go.AddComponent<RingController>();
        go.AddComponent<FXManager>();
        go.AddComponent<PlayAnimationWhenPause>();
        GameObject cam = new GameObject("BattleCamera");
        cam.AddComponent<Camera>();
        gm.battleCamera = cam.AddComponent<BattleCamera>();
        gm.uiCamera = new GameObject("UICamera").AddComponent<Camera>();
    }
}
