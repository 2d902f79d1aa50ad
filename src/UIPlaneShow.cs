/*
 * Runs the plane display screen. Awake registers the object as the static instance and collects
 * every child Button. It gives the arrow and menu buttons the game manager's main camera and hands
 * them to the shared UI controller, so PlaneShowGameManager.instance must already exist. Show
 * fills the speed, oil and durability texts for either the current passenger plane or the current
 * battle plane, sizes the background strip and may open a low-energy notification. Update handles
 * Escape and the reward-video button each frame, and Hide destroys the object.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPlaneShow : MonoBehaviour {
    public Button rightBt;
    public Button leftBt;
    public Button rightBt2;
    public Button leftBt2;
    public Button back;
    public Button hanger;
    public Button shop;
    public Button task;
    public GUIText speedValue;
    public GUIText oilValue;
    public GUIText durabilityValue;
    public GUITexture background;
    public GameObject oil_picture;
    public bool isShow;
    public Button btRewardVideo;
    public GameObject rewardNotPress;
    public static UIPlaneShow instance;
    public UIHintStartNotification uihintStartNotification;
    /// <summary>
    /// Filled once in Awake; DisableButton and EnableButton walk this list to switch input for
    /// every collected button together.
    /// </summary>
    public List<Button> allBts = new List<Button> ();
    void Awake () {
        instance = this;
        // Passing true includes inactive children, so buttons that Show hides are still switched
        // by DisableButton and EnableButton.
        Button[] localButtons = GetComponentsInChildren<Button> (true);
        for (int i = 0; i < localButtons.Length; i++) {
            allBts.Add (localButtons [i]);
        }

        rightBt.BtCamera = PlaneShowGameManager.instance.mainCamera;
        leftBt.BtCamera = PlaneShowGameManager.instance.mainCamera;
        rightBt2.BtCamera = PlaneShowGameManager.instance.mainCamera;
        leftBt2.BtCamera = PlaneShowGameManager.instance.mainCamera;
        back.BtCamera = PlaneShowGameManager.instance.mainCamera;
        hanger.BtCamera = PlaneShowGameManager.instance.mainCamera;
        task.BtCamera = PlaneShowGameManager.instance.mainCamera;

        // The UI controller keeps its own references to these buttons, so they are copied over
        // after the camera is set.
        PlaneShowGameManager.instance.uicontroller.leftBt = leftBt;
        PlaneShowGameManager.instance.uicontroller.leftBt2 = leftBt2;
        PlaneShowGameManager.instance.uicontroller.rightBt = rightBt;
        PlaneShowGameManager.instance.uicontroller.rightBt2 = rightBt2;
        PlaneShowGameManager.instance.uicontroller.back = back;
        PlaneShowGameManager.instance.uicontroller.hanger = hanger;
        PlaneShowGameManager.instance.uicontroller.task = task;

    }
    void OnDestroy()
    {
        // Clears the static reference so nothing keeps using a destroyed screen.
        instance = null;
    }
    public void DisableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            Button button = allBts[i];
            // Entries can become null if a collected button is destroyed later, so those are
            // skipped.
            if (button != null)
            {
                button.isAccepetInput = false;
            }
        }
    }
    public void EnableButton()
    {
        for (int i = 0; i < allBts.Count; i++)
        {
            Button button = allBts[i];
            if (button != null)
            {
                button.isAccepetInput = true;
            }
        }
    }
    void Update () {
        // Escape is ignored during the tutorial and while either hint is open.
        if(Input.GetKeyDown(KeyCode.Escape) && !(MonoInstance<TurtorialManager>.instance.isInTurtorial) && !PlaneShowGameManager.instance.uicontroller.isHint && !PlaneShowGameManager.instance.uicontroller.isHintStartNotification)
        {
            if (PlaneShowGameManager.instance.uicontroller.isShowRewardPopWindow)
                return;
            // While a plane change is in progress, Escape does nothing.
            if(!PlaneShowGameManager.instance.planeShowCamera.isChangePlane )
                PlaneShowGameManager.instance.SetState(GameState.State.HomePage);
        }
        if (btRewardVideo.isClick)
        {
            // The flag is reset first so that one click requests only one reward video.
            btRewardVideo.isClick = false;
            PlaneShowGameManager.instance.uicontroller.isClick = true;
            Platform.playRewardVideo();
           
        }
    }

    public void Show () {
        isShow = true;
        gameObject.SetActiveRecursively(true);
        transform.position = Vector3.zero;
        bool isShowPassenger = PlaneShowCamera.isPassengerPlane;
        // During a plane change, the screen shows the type opposite to
        // PlaneShowCamera.isPassengerPlane.
        if (PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
        {
            if (PlaneShowCamera.isPassengerPlane)
                isShowPassenger = false;
            else
                isShowPassenger = true;
        }
        // Passenger planes show the right arrows and the oil entry. Battle planes show the left
        // arrows and hide oil.
        if (isShowPassenger) {
            rightBt.gameObject.active = true;
            rightBt2.gameObject.active = true;
            leftBt.gameObject.active = false;
            leftBt2.gameObject.active = false;
            oilValue.gameObject.active = true;
            oil_picture.gameObject.active = true;
            int id = GameData.currentPassengerPlane;
            int passengerLevelID = GameData.readPassengerPlaneLevelId(id);
            float currentOil = PlaneData.GetPassengerMaxOil(id, passengerLevelID);
            oilValue.text = currentOil.ToString();

            // Multiplying by 3.6 turns m/s into km/h, and the cast truncates. For example, 50.5
            // gives 181.8, which is shown as "181km/h".
            int currentSpeed =(int)( PlaneData.GetPassengerMaxSpeed(id, passengerLevelID) * 3.6f);
            speedValue.text = currentSpeed.ToString() + "km/h";

            int currentDurability = PlaneData.GetPassengerMaxDurability(id, passengerLevelID);
            durabilityValue.text = currentDurability.ToString();

            // The strip is 546 reference pixels wide, scaled to the screen; with screenScale.x of
            // 2 it becomes 1092. The battle branch uses the narrower 313.
            float x = UIadjustScreen.screenScale.x * 546;
            float y = UIadjustScreen.screenScale.y * 40;
            background.pixelInset = new Rect(0, 0, x, y);
        }
        else {
            rightBt.gameObject.active = false;
            rightBt2.gameObject.active = false;
            leftBt.gameObject.active = true;
            leftBt2.gameObject.active = true;
            oilValue.gameObject.active = false;
            oil_picture.gameObject.active = false;
            int battleID = GameData.currentBattlePlane;
            int battleLevelID = GameData.readBattlePlaneLevelId(battleID);
            int currentSpeed = (int)(PlaneData.GetBattleMaxSpeed(battleID, battleLevelID) * 3.6f);
            speedValue.text = currentSpeed.ToString() + "km/h";
            int currentDurability = PlaneData.GetBattleMaxDurability(battleID, battleLevelID);
            durabilityValue.text = currentDurability.ToString();

            float x = UIadjustScreen.screenScale.x * 313;
            float y = UIadjustScreen.screenScale.y * 40;
            background.pixelInset = new Rect(0, 0, x, y);
        }

        // The notification appears only when energy is below 5 and hasHintNotification is false.
        // If no instance exists yet, the prefab is loaded from Resources.
        if (GameData.currentEnergy< 5 && !GameData.hasHintNotification) {
            if(UIHintStartNotification.instance == null){
                uihintStartNotification = (Instantiate( Resources.Load("UI/Home/UIHintStartNotification")) as GameObject).GetComponent<UIHintStartNotification>();
                
            }
            // Rechecked so that reparenting under the UI controller and show() run only when an
            // instance exists.
            if(UIHintStartNotification.instance != null){
                UIHintStartNotification.instance.transform.parent = PlaneShowGameManager.instance.uicontroller.transform;
                UIHintStartNotification.instance.show();
            }
        }

        refreshrewardVideoBt();
	}

    public void refreshrewardVideoBt()
    {
        // Each Show makes the reward button active again and hides its not-pressed overlay.
        btRewardVideo.gameObject.SetActiveRecursively(true);
       
        rewardNotPress.SetActiveRecursively(false);
    }

	public void Hide() {
        isShow = false;
        gameObject.SetActiveRecursively(false);
        // After deactivating, the object is destroyed, which triggers OnDestroy and clears
        // instance, so a later Show needs a new object.
        GameObject.Destroy(gameObject);
	
	}
}
