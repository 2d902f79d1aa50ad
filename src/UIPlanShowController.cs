/*
 * Drives the menu scene's UI. Most screen methods hide a fixed set of singleton panels and null
 * their static instances. They then load the needed panel from Resources when no instance exists,
 * parent it under this object, show it, and unload unused assets. Start clears leftover panels,
 * refreshes the sale state and asks PlaneShowGameManager for the first state. While the state is
 * PlaneShow and no popup flag is set, Update calls currentUIPlaneShow every frame, which reads
 * button clicks before gestures so one touch is not handled twice. Popups lock input with
 * disableBtExcept, and several screen changes unlock it with enableBt.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

/// <summary>
/// Every panel shown here is parented to this transform. disableBtExcept and enableBt find buttons
/// by scanning this object's children, so only panels shown through these methods are reached by
/// the input lock and unlock.
/// </summary>
public class UIPlanShowController : MonoBehaviour {

    /// <summary>
    /// These references receive the object returned by Instantiate, but the methods below read each
    /// panel's static instance instead.
    /// </summary>
    public UIHomePage uihome;
    public UIPlaneShow uiplaneshow;
    /// <summary>
    /// leftBt and leftBt2 are always switched on and off together, as are rightBt and rightBt2. In
    /// ButtonResponse a click on either member of a pair is handled the same way.
    /// </summary>
    public Button leftBt;
    public Button leftBt2;
    public Button rightBt;
    public Button rightBt2;
    public Button back;
    public Button hanger;
    public Button task;
    /// <summary>
    /// Shared touch input. Its isHit and isMove flags drive SlideScreen, and ButtonResponse clears
    /// isHit for each button it handles so the press is not also taken as a tap on the plane.
    /// disableBtExcept turns it off and enableBt turns it back on.
    /// </summary>
    public GestureRecognition gesture;
    public UISetting uisetting;
    public UIPlanShowPublic uipublic;
    public UIMyPlane uimyplane;
    /// <summary>
    /// When true, currentUIPlaneShow drops the pending tap on the next plane-show frame and resets
    /// this flag. This class never sets it to true itself.
    /// </summary>
    public bool isClick;
    public UIPlaneManager planeManager;
    public UISettingPublic uisettingpublic;
    public UIEnergy uienergy;
    public UIShop uishop;
    public UIPersonalInfo uiperson;
    public UIRate uirate;
    public UIDailyReward uidailyreward;
    public UISale uisale;
    public UIExit uiexit;
    public UIHintOnTask uihint;
    /// <summary>
    /// isBuyEnergy, isSetting, isPersonalInfo and isRate are only read in this class. If any of
    /// them is true, Update stops the per-frame plane-show handling and hides UIPlaneShow.
    /// </summary>
    public bool isBuyEnergy = false;
    public bool isSetting = false;
    public bool isPersonalInfo = false;
    public bool isRate = false;
    public bool isSale = false;
    public bool isDailyReward = false;
    public bool isExit = false;
    public bool isPlaneLevelUp = false;
    /// <summary>
    /// Static, so the value is shared across instances and kept when the scene is loaded again.
    /// </summary>
    public static bool hasPopDailyReward = false;
    bool isShow = false;
    public static bool hasPopSale = false;
    /// <summary>
    /// energyOk and planeOK hold the results of the last StateDetect pass. planeOK is only
    /// recomputed while energyOk is true, but the scene load at the end needs both to be true.
    /// </summary>
    public bool energyOk = false;
    public bool planeOK = false;
    /// <summary>
    /// Armed by the task button. While true, every plane-show frame runs StateDetect, and nothing
    /// in this class sets it back to false.
    /// </summary>
    public bool stateDetect = false;
    public bool isShowPlaneLevelUp = false;
    public bool isHintStartNotification = false;
    public bool isShowRewardPopWindow = false;
    public bool saleCauseShop = false;
    public bool energyCauseShop = false;
    /// <summary>
    /// Set by HintDurability; this class never clears it.
    /// </summary>
    public bool isHint = false;
    public float minMoveDis;

    /// <summary>
    /// Filled by both disableBtExcept and enableBt. Each call appends every child button again and
    /// the list is not cleared here, so buttons gathered earlier stay listed. The null checks in
    /// the loops skip entries whose objects were destroyed, which Unity's equality reports as null.
    /// </summary>
    public List<Button> allBts = new List<Button>();

    //========== DISABLE BUTTON STATE ==========
    // 禁用所有按钮,只能点击某个按钮
    // 预留某个页面的按钮不被禁用
    public void disableBtExcept(Transform obj)
    {
        // Gestures go off first, so swipes behind the popup cannot move the plane-show camera.
        gesture.enabled = false;
        // The true argument also collects inactive buttons, so panels that are currently hidden
        // are locked too.
        foreach (Button bt in GetComponentsInChildren<Button>(true))
        {
            this.allBts.Add(bt);
        }
        // Locks every listed button, including those appended by earlier calls.
        for(int i = 0; i < this.allBts.Count; ++i)
        {
            Button bt = this.allBts[i];
            if (null != bt)
            {
                bt.isAccepetInput = false;
            }
        }

        // 使用参数界面的按钮
        if (null != obj)
        {
            // obj is normally already a child of this object, so its buttons were just locked by
            // the pass above. This pass must come after that one to unlock them again. With a null
            // obj, every button stays locked.
            foreach (Button bt in obj.GetComponentsInChildren<Button>(true))
            {
                if (null != bt)
                {
                    bt.isAccepetInput = true;
                }
            }
        }
    }

    // 启用所有按钮
    public void enableBt()
    {
        // Only the first open panel in the order energy, my plane, shop gets its reward-video
        // button refreshed. In the shop case the coin tab is checked before the money tab, so an
        // active coin tab wins.
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.refreshrewardVideoBt();
        }
        else if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.refreshrewardVideoBt();
        }
        else if (null != UIShop.instance)
        {
            if (UICoin.instance.gameObject.active)
            {
                UICoin.instance.refreshrewardVideoBt();
            }
            else if (UIMoney.instance.gameObject.active)
            {
                UIMoney.instance.refreshrewardVideoBt();
            }
        }
        // Turns gestures back on and unlocks every button under this object plus every button
        // listed in allBts. There is no exception for any panel here.
        gesture.enabled = true;
        foreach (Button bt in GetComponentsInChildren<Button>(true))
        {
            this.allBts.Add(bt);
        }
        for (int i = 0; i < this.allBts.Count; ++i)
        {
            Button bt = this.allBts[i];
            if (null != bt)
            {
                bt.isAccepetInput = true;
            }
        }
    }

    // Use this for initialization
    void Start () {
        // 初始化当前拥有
        planeManager.ShowPassengerPlane(GameData.readPassengerPlaneId());
        // Shows both saved planes, the passenger one and the battle one, before any panel is
        // touched.
        planeManager.ShowBattlePlane(GameData.readBattlePlaneId());

        // The state is set to HomePage up front; the state that is actually entered is chosen at
        // the end of Start.
        GameState.state = GameState.State.HomePage;

        //loading render 后销毁
        if (!Platform.hasWaitFakeLoadingOver)
        {
            // If the fake loading screen has already been waited out, the home page is kept.
            // Otherwise any leftover home page is hidden and its instance cleared, like the panels
            // below.
            if (null != UIHomePage.instance)
            {
                UIHomePage.instance.Hide();
                UIHomePage.instance = null;
            }
        }
        // Panels left over from an earlier visit are hidden and their static instances nulled, so
        // the screen methods load a fresh copy when they next need one.
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIExit.instance)
        {
            UIExit.instance.Hide();
            UIExit.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }

        // The sale countdown starts only once per save. The flag is written and saved at once so
        // later starts skip this block, and the notification is scheduled only when notifications
        // are enabled.
        if (!GameData.readIsStartSale())
        {
            SaleTiming.instance.StartCountTime();

            GameData.setIsStartSale(true);
            GameData.saveData();

            if (GameData.isNotification)
            {
                Platform.setNotification(4, false, 151200000L,
                    "Plane Simulator",
                    Platform.notification[4]);
            }
        }

        // The sale counts as running only while time is left and it has not been bought. Example:
        // 3600 left and not bought sets isOnSale to true; 0 or less, or a recorded purchase,
        // clamps t to 0 and sets it to false. The result is stored and saved on every start.
        float t = SaleTiming.instance.GetTimeLeft();
        if (t <= 0 || GameData.readHasBuySale())
        {
            t = 0;
            GameData.isOnSale = false;
        }
        else
        {
            GameData.isOnSale = true;
        }
        GameData.setIsOnSale(GameData.isOnSale);
        GameData.saveData();

        // Read from the platform once per scene start and kept in a static field on
        // PlaneShowGameManager.
        PlaneShowGameManager.canShowDailyBonus = Platform.canShowDailyBonus();

        // Coming back from task selection or the hangar screen resumes on the plane show; any
        // other previous state opens the home page.
        if (GameState.preState == GameState.State.SelectTask ||
           GameState.preState == GameState.State.MyPlane)
        {
            PlaneShowGameManager.instance.SetState(GameState.State.PlaneShow);
        }
        else
        {
            PlaneShowGameManager.instance.SetState(GameState.State.HomePage);
        }
    }

    // Update is called once per frame
    void Update ()
    {
        // Plane-show handling runs only in the PlaneShow state with none of the four popup flags
        // set.
        if (GameState.state == GameState.State.PlaneShow &&
            !isBuyEnergy &&
            !isRate &&
            !isPersonalInfo &&
            !isSetting
            )
        {
            // In the camera's close view the plane-show panels are deactivated rather than hidden,
            // so their instances stay set and can be shown again. isShow is cleared so that the
            // next branch notices when the close view ends.
            if (null != UIPlaneShow.instance && UIPlaneShow.instance.isShow &&
            PlaneShowGameManager.instance.planeShowCamera.isShowCurrent)
            {
                if (null != UIPlaneShow.instance)
                {
                    UIPlaneShow.instance.gameObject.SetActiveRecursively(false);
                    UIPlaneShow.instance.isShow = false;
                }
                if (null != UIPlanShowPublic.instance)
                {
                    UIPlanShowPublic.instance.gameObject.SetActiveRecursively(false);
                }
            }
            else if (null != UIPlaneShow.instance && !UIPlaneShow.instance.isShow &&
                 !PlaneShowGameManager.instance.planeShowCamera.isShowCurrent)
            {
                // Leaving the close view brings both panels back through Show.
                if (null != UIPlaneShow.instance)
                {
                    UIPlaneShow.instance.Show();
                }
                if (null != UIPlanShowPublic.instance)
                {
                    UIPlanShowPublic.instance.Show();
                }
            }

            // Runs every frame in this branch, after panel visibility has been synced with the
            // camera.
            currentUIPlaneShow();
        }
        else if (null != UIPlaneShow.instance && UIPlaneShow.instance.isShow &&
            (GameState.state != GameState.State.PlaneShow ||
            isBuyEnergy || isRate ||
            isPersonalInfo || isSetting))
        {

            // Reached while the plane show is still up but the state has changed or a popup flag
            // is set. UIPlaneShow is hidden and its instance cleared, while UIPlanShowPublic is
            // left as it is.
            if (null != UIPlaneShow.instance)
            {
                UIPlaneShow.instance.Hide();
                UIPlaneShow.instance = null;
            }
        }
    }

    //========== 5. 首页 ==========
    public void HomePage()
    {
        // Input is unlocked first, so a lock left by a popup does not carry over to the home page.
        enableBt();

        // homepage下不需要的UI控件先销毁，回到planeshow实例化
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            // Hides the open screens and popups and clears their static instances; a block is
            // skipped when its panel is not open.
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }

        // The prefab is loaded only when no instance exists. The show step checks the static
        // instance again, not the returned reference, so it relies on the loaded panel having set
        // its own instance.
        if (null == UIHomePage.instance)
        {
            uihome = Instantiate(Resources.Load("UI/Home/UIHomePage")) as UIHomePage;
        }
        if (null != UIHomePage.instance)
        {
            // Parenting under this object puts the panel's buttons in reach of disableBtExcept and
            // enableBt.
            UIHomePage.instance.transform.parent = base.transform;
            UIHomePage.instance.Show();
        }

        // After the old panels are released, unused assets are unloaded and a full garbage
        // collection is forced. Screen switches that hide panels end with the same pair of calls.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //========== 4. 退出 ==========
    public void Exit()
    {
        // Opens the exit dialog on top of the current screen without hiding anything.
        if (null == UIExit.instance)
        {
            uiexit = Instantiate(Resources.Load("UI/Home/UIexit")) as UIExit;
        }
        if (null != UIExit.instance)
        {
            UIExit.instance.transform.parent = base.transform;
            // Must come after the parenting line: disableBtExcept locks every child first and then
            // unlocks only the buttons under the transform it is given.
            disableBtExcept(UIExit.instance.transform);
            UIExit.instance.Show();
        }
    }

    //========== 3. 飞机展示 ==========
    public void PlaneShow()
    {
        // Same pattern as HomePage, except that UIPlanShowPublic and UIPlaneShow are left out of
        // the hide list and then shown.
        enableBt();

        // 需要的控件先销毁，回到planeshow界面实例化
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }

        //成为当前状态
        if (null == UIPlanShowPublic.instance)
        {
            // The shared public panel is shown before the plane-show panel; MyPlane uses the same
            // shared panel.
            uipublic = Instantiate(Resources.Load("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.transform.parent = base.transform;
            UIPlanShowPublic.instance.Show();
        }

        if (null == UIPlaneShow.instance)
        {
            uiplaneshow = Instantiate(Resources.Load("UI/Home/UIPlaneShow")) as UIPlaneShow;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.transform.parent = base.transform;
            UIPlaneShow.instance.Show();
        }

        // Unloads the assets of the panels just released.
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //========== 4. 我的飞机 ==========
    public void MyPlane()
    {
        // Keeps UIPlanShowPublic and swaps UIPlaneShow for UIMyPlane. UISettingPublic is hidden
        // here, since it is paired with the settings and energy screens.
        enableBt();

        // 需要的控件先销毁，回到planeshow界面实例化
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;

        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }

        //成为当前状态
        if (null == UIPlanShowPublic.instance)
        {
            uipublic = Instantiate(Resources.Load("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.transform.parent = base.transform;
            UIPlanShowPublic.instance.Show();
        }

        if (null == UIMyPlane.instance)
        {
            uimyplane = Instantiate(Resources.Load("UI/Home/UIMyPlane")) as UIMyPlane;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.transform.parent = base.transform;
            UIMyPlane.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //========== 5. 系统设置 ==========
    public void Setting()
    {
        // 需要的控件先销毁，回到planeshow界面实例化
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            // Input is not unlocked here, unlike in the three screens above. UISetting and
            // UISettingPublic are left out of the hide list and then shown together.
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }

        if (null == UISetting.instance)
        {
            uisetting = Instantiate(Resources.Load("UI/Home/UISetting")) as UISetting;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.transform.parent = base.transform;
            UISetting.instance.Show();
        }
        if (null == UISettingPublic.instance)
        {
            // Loaded from the UISettingpublic resource path; the same bar is also shown by
            // BuyEnergy.
            uisettingpublic = Instantiate(Resources.Load("UI/Home/UISettingpublic")) as UISettingPublic;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.transform.parent = base.transform;
            UISettingPublic.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //========== 6. 个人信息 ==========
    public void PersonalInfo()
    {
        // 需要的控件先销毁，回到planeshow界面实例化
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            // Hides the other screens, including the settings pair, before showing the personal
            // info panel.
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }

        if (null == UIPersonalInfo.instance)
        {
            uiperson = Instantiate(Resources.Load("UI/Home/UIPersonalInfo")) as UIPersonalInfo;
        }
        if(null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.transform.parent = base.transform;
            // Input is locked to the personal info panel's buttons only after it has been parented
            // here.
            disableBtExcept(UIPersonalInfo.instance.transform);
            UIPersonalInfo.instance.Show();
        }
    
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    //========== BUY POP WINDOW ==========
    public void BuyEnergy()
    {
        // 需要的控件先销毁，回到planeshow界面实例化
        if (null != UIPlaneShow.instance)
        {
            // Hides the plane show, the home page and the other screens, then shows UIEnergy
            // together with the UISettingPublic bar. Input is neither locked nor unlocked here.
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }

        //成为当前状态
        if (null == UIEnergy.instance)
        {
            uienergy = Instantiate(Resources.Load("UI/Home/UIEnergy")) as UIEnergy;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.transform.parent = base.transform;
            UIEnergy.instance.Show();
        }
        if (null == UISettingPublic.instance)
        {
            uisettingpublic = Instantiate(Resources.Load("UI/Home/UISettingpublic")) as UISettingPublic;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.transform.parent = base.transform;
            UISettingPublic.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    public void BuyCoin()
    {
        //AdUnionUnion广告
        Adunion4Unity.Instance.ShowFullScreenAd("18");

        // The full-screen ad is requested before anything else. enableBt runs before the panels
        // are switched, so its reward-button refresh applies to whatever was open before.
        enableBt();

        if (null == UIPlanShowPublic.instance)
        {
            uipublic = Instantiate(Resources.Load("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        //成为当前状态
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.transform.parent = base.transform;
            UIPlanShowPublic.instance.Show();
        }
        // Opens the shop with the coin tab active.
        if (null == UIShop.instance)
        {
            uishop = Instantiate(Resources.Load("UI/Home/UIShop")) as UIShop;
        }
        // With the shop shown, the coin tab's reward-video button is refreshed and the money tab
        // is hidden. Both tab singletons are used directly, so they must exist once the shop has
        // been shown.
        if (null != UIShop.instance)
        {
            UIShop.instance.transform.parent = base.transform;
            UIShop.instance.Show();
            UICoin.instance.refreshrewardVideoBt();
            UIMoney.instance.Hide();
        }

        // The other panels are hidden only after the shop is up, so the new panels appear before
        // the old ones go. UIShop and UIPlanShowPublic are not in this list.
        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }


        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    /// <summary>
    /// Mirror of BuyCoin with a different ad id: the money tab's reward button is refreshed and the
    /// coin tab is hidden.
    /// </summary>
    public void BuyMoney()
    {
        //AdUnionUnion广告
        Adunion4Unity.Instance.ShowFullScreenAd("16");

        enableBt();

        if (null == UIPlanShowPublic.instance)
        {
            uipublic = Instantiate(Resources.Load("UI/Home/UIPlanShowPublic")) as UIPlanShowPublic;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        //成为当前状态
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.transform.parent = base.transform;
            UIPlanShowPublic.instance.Show();
        }
        if (null == UIShop.instance)
        {
            uishop = Instantiate(Resources.Load("UI/Home/UIShop")) as UIShop;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.transform.parent = base.transform;
            UIShop.instance.Show();
            UIMoney.instance.refreshrewardVideoBt();
            UICoin.instance.Hide();
        }

        if (null != UIPlaneLevelUpPopWindow.instance)
        {
            UIPlaneLevelUpPopWindow.instance.hide();
            UIPlaneLevelUpPopWindow.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }

        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();

    }
    /// <summary>
    /// Hides the other screens, then loads UIDailyReward on every call and locks input to it.
    /// </summary>
    public void DailyReward()
    {
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UISale.instance)
        {
            UISale.instance.Hide();
            UISale.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }

        uidailyreward = Instantiate(Resources.Load("UI/Home/UIDailyReward")) as UIDailyReward;
        if (null != UIDailyReward.instance)
        {
            // The lock is applied here before parenting. Because the second pass in
            // disableBtExcept scans the panel's own transform, its buttons end up unlocked either
            // way.
            disableBtExcept(UIDailyReward.instance.transform);
            UIDailyReward.instance.transform.parent = base.transform;
            UIDailyReward.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
    public void Sale()
    {
        // Closes the daily reward popup first so the two popups are not stacked, then hides the
        // other screens.
        if (null != UIDailyReward.instance)
        {
            UIDailyReward.instance.Hide();
            UIDailyReward.instance = null;
        }
        if (null != UIRewrdPopWindow.instance)
        {
            UIRewrdPopWindow.instance.hide();
            UIRewrdPopWindow.instance = null;
        }
        if (null != UIRate.instance)
        {
            UIRate.instance.Hide();
            UIRate.instance = null;
        }
        if (null != UIEnergy.instance)
        {
            UIEnergy.instance.Hide();
            UIEnergy.instance = null;
        }
        if (null != UISettingPublic.instance)
        {
            UISettingPublic.instance.Hide();
            UISettingPublic.instance = null;
        }
        if (null != UIPlaneShow.instance)
        {
            UIPlaneShow.instance.Hide();
            UIPlaneShow.instance = null;
        }
        if (null != UIPlanShowPublic.instance)
        {
            UIPlanShowPublic.instance.Hide();
            UIPlanShowPublic.instance = null;
        }
        if (null != UIHomePage.instance)
        {
            UIHomePage.instance.Hide();
            UIHomePage.instance = null;
        }
        if (null != UIShop.instance)
        {
            UIShop.instance.Hide();
            UIShop.instance = null;
        }
        if (null != UIMyPlane.instance)
        {
            UIMyPlane.instance.Hide();
            UIMyPlane.instance = null;
        }
        if (null != UISetting.instance)
        {
            UISetting.instance.Hide();
            UISetting.instance = null;
        }
        if (null != UIPersonalInfo.instance)
        {
            UIPersonalInfo.instance.Hide();
            UIPersonalInfo.instance = null;
        }

        if (null == UISale.instance)
        {
            uisale = Instantiate(Resources.Load("UI/Home/UISale")) as UISale;
        }
        if (null != UISale.instance)
        {
            UISale.instance.transform.parent = base.transform;
            // Input is locked to the sale panel's buttons after it has been parented.
            disableBtExcept(UISale.instance.transform);
            UISale.instance.Show();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void HintDurability()
    {
        // Shown on top of the current screen without hiding other panels. Input is locked to the
        // hint window's buttons and gestures are turned off.
        isHint = true;
        if (null == UIHintOnTask.instance)
        {
            uihint = Instantiate(Resources.Load("UI/Home/HintWindow")) as UIHintOnTask;
        }
        if (null != UIHintOnTask.instance)
        {
            UIHintOnTask.instance.transform.parent = base.transform;
            disableBtExcept(UIHintOnTask.instance.transform);
            gesture.enabled = false;
            UIHintOnTask.instance.Show();
        }
    }

    //========== 0. 飞机展示形态下，执行update中执行 ==========
    public void currentUIPlaneShow()
    {
        // Clearing gesture.isHit here drops the tap before SlideScreen reads it later in this same
        // call.
        if (isClick)
        {
            gesture.isHit = false;
            isClick = false;
        }

        // Button handling comes before SlideScreen. Each handled button clears gesture.isHit, so
        // the touch that pressed it is not also taken as a tap on the plane.
        ButtonResponse();

        // StateDetect runs in the same frame the task button arms stateDetect, because
        // ButtonResponse has already run by this point.
        if (stateDetect)
        {
            StateDetect();
        }

        SlideScreen();

        // Arrow visibility is synced last, after the camera flags may have been changed above.
        LeftRightBt();
    }

    //=== 左移 | 右移 | 机库 | 任务 | 返回 三个按钮响应 ===
    void ButtonResponse()
    {
        // Nothing is handled while the plane-show panel is absent, and click flags stay set until
        // a frame in which it exists.
        if (null == UIPlaneShow.instance)
        {
            return;
        }

        // The branches form an else-if chain in the order left, right, hangar, task, back. At most
        // one click is handled per frame, and the others stay set for later frames.
        if (leftBt.isClick || leftBt2.isClick)
        {
            gesture.isHit = false;
            leftBt.isClick = false;
            leftBt2.isClick = false;

            // The arrows only raise isChangePlane on the camera. While that flag is up, the
            // hangar, task and back buttons are ignored.
            PlaneShowGameManager.instance.planeShowCamera.isChangePlane = true;

            if (null != UIPlaneShow.instance)
            {
                UIPlaneShow.instance.Show();
            }
        }
        else if (rightBt.isClick || rightBt2.isClick)
        {
            // The tutorial is notified for the right arrow and for the task button, not for the
            // left arrow.
            if (null != MonoInstance<TurtorialManager>.instance)
            {
                MonoInstance<TurtorialManager>.instance.onButtonClick();
            }
            gesture.isHit = false;

            rightBt2.isClick = false;
            rightBt.isClick = false;
            PlaneShowGameManager.instance.planeShowCamera.isChangePlane = true;

            if (null != UIPlaneShow.instance)
            {
                UIPlaneShow.instance.Show();
            }
        }
        else if (hanger.isClick)
        {
            //AdUnionUnion广告
            Adunion4Unity.Instance.ShowFullScreenAd("19");

            gesture.isHit = false;
            hanger.isClick = false;

            // The click flag was already cleared, so a hangar press during a plane change is
            // dropped, not queued.
            if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
            {
                PlaneShowGameManager.instance.SetState(GameState.State.MyPlane);
           
            }
        }
        else if (task.isClick)
        {
            //AdUnionUnion广告
            Adunion4Unity.Instance.ShowFullScreenAd("20");

            gesture.isHit = false;
            Platform.hideFeatureView();
            task.isClick = false;

            if (null != MonoInstance<TurtorialManager>.instance)
            {
                MonoInstance<TurtorialManager>.instance.onButtonClick();
            }

            // The task press only arms stateDetect. The energy and durability checks and the scene
            // load happen in StateDetect.
            if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
            {
                stateDetect = true;
            }
        }
        else if (back.isClick)
        {
            gesture.isHit = false;
            back.isClick = false;
            // The ad is shown and the state changed only when no plane change is running.
            // isPassengerPlane is set back to true before the state switches to the home page.
            if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
            {
                //AdUnionUnion广告
                Adunion4Unity.Instance.ShowFullScreenAd("15");

                PlaneShowCamera.isPassengerPlane = true;
                PlaneShowGameManager.instance.SetState(GameState.State.HomePage);
               
            }
        }
    }

    //检查各种条件，是否能够执行任务
    void StateDetect()
    {
        // With stateDetect left true, these checks run again on every frame in which Update
        // reaches currentUIPlaneShow. Energy at 0 or below fails, opens the energy purchase
        // through PlaneShowGameManager, and skips the plane checks.
        if (GameData.readEnergy() <= 0)
        {
            energyOk = false;
            PlaneShowGameManager.instance.BuyEnergy();
        }
        else
        {
            energyOk = true;
        }

        if (energyOk)
        {
            // A battle plane whose maintenance timer has run out is marked repaired. Its
            // maintaining flag is cleared in memory and in storage, and its durability is reset to
            // the maximum for its level. Arrays are 0-based while plane ids start at 1, so plane 3
            // uses index 2.
            if (GameData.readIsBattlePlaneMaintaining(GameData.readBattlePlaneId()))
            {
                if (PlaneMaintainTiming.instance.GetBattleTimeLeft(GameData.currentBattlePlane) <= 0)
                {
                    //"修好了"

                    GameData.isBattlePlaneMaintain[GameData.currentBattlePlane - 1] = false;
                    GameData.setIsBattlePlaneMaintaining(GameData.currentBattlePlane, false);

                    GameData.battlePlaneDurability[GameData.currentBattlePlane - 1] =
                    PlaneData.GetBattleMaxDurability(GameData.currentBattlePlane, GameData.readBattlePlaneLevelId(GameData.currentBattlePlane));
                    GameData.setBattlePlaneDurability(GameData.currentBattlePlane,
                                                      GameData.battlePlaneDurability[GameData.currentBattlePlane - 1]);

                    GameData.saveData();
                }
            }

            // Same repair step for the passenger plane, with its own timer and its own maximum
            // durability.
            if (GameData.readIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId()))
            {
                if (PlaneMaintainTiming.instance.GetPassengerTimeLeft(GameData.currentPassengerPlane) <= 0)
                {
                    //"修好了"

                    GameData.isPassengerPlaneMaintain[GameData.currentPassengerPlane - 1] = false;
                    GameData.setIsPassengerPlaneMaintaining(GameData.currentPassengerPlane, false);

                    GameData.passengerPlaneDurability[GameData.currentPassengerPlane - 1] =
                    PlaneData.GetPassengerMaxDurability(GameData.currentPassengerPlane, GameData.readPassengerPlaneLevelId(GameData.currentPassengerPlane));

                    GameData.setPassengerPlaneDurability(GameData.currentPassengerPlane,
                                                         GameData.passengerPlaneDurability[GameData.currentPassengerPlane - 1]);
                    GameData.saveData();
                }
            }

            // Runs after the repair steps, so a plane repaired just now passes. It fails when
            // either plane is still maintaining or has durability 0 or below, and then the
            // durability hint opens through PlaneShowGameManager.
            if (GameData.readPassengerPlaneDurability(GameData.readPassengerPlaneId()) <= 0 ||
                GameData.readIsPassengerPlaneMaintaining(GameData.readPassengerPlaneId()) ||
                GameData.readIsBattlePlaneMaintaining(GameData.readBattlePlaneId()) ||
                GameData.readBattlePlaneDurability(GameData.readBattlePlaneId()) <= 0)
            {
                planeOK = false;
                PlaneShowGameManager.instance.HintDurability();
            }
            else
            {
                planeOK = true;
            }
        }

        // Setting preState to SelectTask lets Start, when the scene loads again, resume on the
        // plane show rather than the home page. The order of the two assignments matters to that
        // check.
        if (energyOk && planeOK)
        {
            GameState.state = GameState.State.SelectTask;
            GameState.preState = GameState.state;

            // Data is saved before the task preview scene starts loading.
            GameData.saveData();
            Loading.LoadLevel("2.TaskPreview");
        }
    }

    //=== 滑屏动作转换 ===
    void SlideScreen()
    {
        // Escape in the close view leaves it: isShowCurrent goes off, showToFalse is raised, and
        // the drag delta is zeroed.
        if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent &&
            Input.GetKeyDown(KeyCode.Escape))
        {
            PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
            PlaneShowGameManager.instance.planeShowCamera.showToFalse = true;
            PlaneShowGameManager.instance.planeShowCamera.deltaMove = Vector2.zero;
        }

        // A tap toggles the close view, but only while no plane change is running. Leaving works
        // from anywhere on the screen; entering works only for taps that began between 20% and 85%
        // of the screen height. Example: on a screen 1000 pixels high, a tap at y 150 gives 0.15
        // and is ignored, while a tap at y 500 gives 0.5 and enters.
        if (gesture.isHit)
        {
            if (!PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
            {
                if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent)
                {
                    PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
                    PlaneShowGameManager.instance.planeShowCamera.showToFalse = true;
                }
                else
                {
                    if ((gesture.beganPos.y / Screen.height >= 0.2f) &&
                        (gesture.beganPos.y / Screen.height <= 0.85f))
                    {
                        PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = true;
                    }
                }
            }
        }
        else if (gesture.isMove)
        {
            // A drag in the close view switches the camera from auto rotation to hand rotation and
            // passes the drag delta on each frame.
            if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent)
            {
                if (PlaneShowGameManager.instance.planeShowCamera.isAutoRotate)
                {
                    PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = false;
                    PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = true;
                }

                PlaneShowGameManager.instance.planeShowCamera.deltaMove = gesture.deltaMove;
            }
            else
            {
                // Outside the close view, a drag that began inside the same 20% to 85% band clears
                // both rotation flags and hands its delta to the camera. Drags that began near the
                // top or bottom edge are ignored.
                if ((gesture.beganPos.y / Screen.height >= 0.2f) &&
                    (gesture.beganPos.y / Screen.height <= 0.85f))
                {
                    PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = false;
                    PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = false;
                    PlaneShowGameManager.instance.planeShowCamera.deltaMove = gesture.deltaMove;
                }
            }

        }
        else if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent)
        {
            // When there is no touch in the close view, hand rotation ends and auto rotation
            // resumes.
            if (PlaneShowGameManager.instance.planeShowCamera.isRotateByHand)
            {
                PlaneShowGameManager.instance.planeShowCamera.isRotateByHand = false;
            }
            PlaneShowGameManager.instance.planeShowCamera.isAutoRotate = true;
        }
    }

    //=== 左右移动按钮位置 ===
    void LeftRightBt()
    {
        // All four arrows are hidden in the close view or outside the PlaneShow state. leftBt's
        // active flag decides whether the four are switched off.
        if (PlaneShowGameManager.instance.planeShowCamera.isShowCurrent ||
           GameState.state != GameState.State.PlaneShow)
        {
            if (null == leftBt)
            {
                return;
            }

            if (leftBt.gameObject.active)
            {
                leftBt.gameObject.active = false;
                leftBt2.gameObject.active = false;
                rightBt2.gameObject.active = false;
                rightBt.gameObject.active = false;
            }
        }
        else
        {
            // The arrows are only managed while the plane-show panel exists.
            if (null == UIPlaneShow.instance)
            {
                return;
            }

            // Only one pair of arrows is shown at a time. At rest, the passenger plane gets the
            // right pair and the battle plane the left pair; while isChangePlane is up the choice
            // is reversed.
            if (PlaneShowGameManager.instance.planeShowCamera.isChangePlane)
            {
                //回到之前位置

                if (PlaneShowCamera.isPassengerPlane)
                {
                    // Each switch writes only when the wanted arrow is inactive, so the objects
                    // are not rewritten every frame.
                    if (!leftBt.gameObject.active)
                    {
                        rightBt.gameObject.active = false;
                        rightBt2.gameObject.active = false;

                        leftBt.gameObject.active = true;
                        leftBt2.gameObject.active = true;
                    }
                }
                else
                {
                    if (!rightBt.gameObject.active)
                    {
                        rightBt.gameObject.active = true;
                        rightBt2.gameObject.active = true;

                        leftBt2.gameObject.active = false;
                        leftBt.gameObject.active = false;
                    }
                }
            }
            else
            {
                // At rest, a passenger plane shows the right arrows and hides the left ones.
                if (PlaneShowCamera.isPassengerPlane)
                {
                    if (!rightBt.gameObject.active)
                    {
                        rightBt.gameObject.active = true;
                        rightBt2.gameObject.active = true;

                        leftBt2.gameObject.active = false;
                        leftBt.gameObject.active = false;
                    }
                }
                else
                {
                    // At rest, the battle plane shows the left arrows and hides the right ones.
                    if (!leftBt.gameObject.active)
                    {
                        rightBt.gameObject.active = false;
                        rightBt2.gameObject.active = false;

                        leftBt.gameObject.active = true;
                        leftBt2.gameObject.active = true;
                    }
                }
            }
        }
    }
}
