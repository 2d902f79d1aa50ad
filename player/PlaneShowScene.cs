using UnityEngine;

// Builds the 1.PlaneShow scene's root objects with the inspector values a Unity scene holds.
public static class PlaneShowScene
{
    public static void Build()
    {
        new GameObject("Platform").AddComponent<Platform>();

        GameObject main = new GameObject("Main Camera");
        Camera mainCamera = main.AddComponent<Camera>();
        PlaneShowCamera showCamera = main.AddComponent<PlaneShowCamera>();
        Camera hintCamera = new GameObject("Hint Camera").AddComponent<Camera>();

        GameObject timing = new GameObject("Timing");
        timing.AddComponent<EnergyTiming>();
        timing.AddComponent<SaleTiming>();
        timing.AddComponent<PlaneMaintainTiming>();
        _ = MonoInstance<TurtorialManager>.instance; // the tutorial manager lives from the first scene on

        PlaneShowGameManager manager = new GameObject("PlaneShowGameManager").AddComponent<PlaneShowGameManager>();

        // The controller before its gesture, so it reads the gesture of the frame before, as buttons are.
        GameObject ui = new GameObject("UIPlanShowController");
        UIPlanShowController controller = ui.AddComponent<UIPlanShowController>();
        controller.gesture = ui.AddComponent<GestureRecognition>();
        controller.minMoveDis = 10;
        UIPlaneManager planes = ui.AddComponent<UIPlaneManager>();
        planes.passengerPlanePos = new Vector3(0, 10, 0);
        planes.passengerPlaneAngle = new Vector3(0, 90, 0);
        planes.battlePlanePos = new Vector3(60, 10, 0);
        planes.battlePlaneAngle = new Vector3(0, 270, 0);
        planes.planeColorOnMorning = Color.white;
        controller.planeManager = planes;

        manager.mainCamera = mainCamera;
        manager.hintCamera = hintCamera;
        manager.uicontroller = controller;
        manager.planeShowCamera = showCamera;
    }
}
