using System.Linq;
using UnityEngine;
using Xunit;

// Home page, hangar and the other menu screens, driven through the player's commands.
public class PanelTests
{
    public PanelTests()
    {
        PlaneShowCamera.isPassengerPlane = true;
    }

    // After Fresh.Start: the tutorial done, the menu scene loaded; popped: the home page's daily reward and sale already shown.
    static void Load(bool popped)
    {
        GameData.setTurtorialDone(true);
        UIPlanShowController.hasPopDailyReward = popped;
        UIPlanShowController.hasPopSale = popped;
        Application.LoadLevel("1.PlaneShow");
        Fresh.Frames(5);
    }

    // One command, then a frame for the panel to read its button.
    static void Do(string command)
    {
        Commands.Run(command);
        Fresh.Frames(2);
    }

    [Fact]
    public void HomePage_PopsRewardAndSaleOnce_StartsAndExits()
    {
        Fresh.Start();
        // The activity's record: two days in a row up to yesterday, so today is day 3.
        PlayerPrefs.SetString("activity.bonusDate", System.DateTime.Now.Date.AddDays(-1).ToString("yyyy-MM-dd"));
        PlayerPrefs.SetInt("activity.bonusDays", 2);
        Load(false);
        Assert.Equal("3", UIDailyReward.instance.dayValue.text);
        Do("click dailyClaim");
        Assert.Equal(600, GameData.money);
        Assert.False(Platform.canShowDailyBonus());
        GameData.Load();
        Assert.Equal(600, GameData.money);
        Assert.Contains("s\tactivity.bonusDate\t" + System.DateTime.Now.ToString("yyyy-MM-dd"),
            System.IO.File.ReadAllText(System.Environment.GetEnvironmentVariable("PLAYERPREFS")));

        Assert.NotNull(UISale.instance);
        Do("click saleClose");
        Assert.Null(UISale.instance);
        Assert.NotNull(UIHomePage.instance);

        // The exit dialog blocks the start button until no closes it.
        Do("key Escape");
        Assert.NotNull(UIExit.instance);
        Do("click homeStart");
        Assert.Equal(GameState.State.HomePage, GameState.state);
        Do("click exitNo");
        Assert.Null(UIExit.instance);
        Do("click homeStart");
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
        Assert.NotNull(UIPlaneShow.instance);

        // Back on the home page nothing pops again; yes quits.
        Do("key Escape");
        Assert.NotNull(UIHomePage.instance);
        Assert.Null(UIDailyReward.instance);
        Assert.Null(UISale.instance);
        Do("key Escape");
        Do("click exitYes");
        Assert.True(Application.isQuitRequested);
    }

    [Fact]
    public void Hangar_ShowsPlane_UpgradeInGoldRepairs_ShortGoldOpensCoinShop()
    {
        Fresh.Start();
        Load(true);
        GameData.gold = 35;
        GameData.setGold(35);
        GameData.passengerPlaneDurability[0] = 1;
        GameData.setPassengerPlaneDurability(1, 1);
        Do("click homeStart");
        Do("click hanger");
        UIMyPlane p = UIMyPlane.instance;
        Assert.True(p.isPassengerShow);
        Assert.Equal((int)(PlaneData.GetPassengerMaxSpeed(1, 1) * 3.6f) + "km/h", p.speedText.text);
        Assert.Equal("1", p.durText.text);
        Assert.Equal("35 gold", p.priceText.text);

        // The popup blocks the hangar's back button; yes pays 35 gold, levels up and repairs.
        Do("click myPlaneLevelUp");
        Assert.False(UIPlaneLevelUpPopWindow.instance == null);
        Do("click myPlaneBack");
        Assert.Equal(GameState.State.MyPlane, GameState.state);
        Do("click yes");
        Assert.True(UIPlaneLevelUpPopWindow.instance == null);
        Assert.Equal(2, GameData.readPassengerPlaneLevelId(1));
        Assert.Equal(0, GameData.readGold());
        Assert.Equal(PlaneData.GetPassengerMaxDurability(1, 2).ToString(), p.durText.text);
        Assert.Equal("Lv 2", p.levelText.text);

        // No gold for the next level: the coin shop, whose back returns to the hangar.
        Do("click myPlaneLevelUp");
        Do("click yes");
        Assert.Equal(2, GameData.readPassengerPlaneLevelId(1));
        Assert.True(UICoin.instance.gameObject.active);
        Assert.False(UIMoney.instance.gameObject.active);
        Do("click shopBack");
        Assert.Null(UIShop.instance);
        Assert.NotNull(UIMyPlane.instance);
        Do("click myPlaneBack");
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
    }

    [Fact]
    public void LevelUp_From200_PaysMoneyNotGold_ShortMoneyOpensMoneyShop()
    {
        Fresh.Start();
        Load(true);
        GameData.passengerLevelId[0] = 5;
        GameData.setPassengerPlaneLevelId(1, 5);
        GameData.gold = 1000;
        GameData.setGold(1000);
        Do("click homeStart");
        Do("click hanger");
        Assert.Equal("250 money", UIMyPlane.instance.priceText.text);
        Do("click myPlaneLevelUp");
        Do("click yes");
        Assert.Equal(5, GameData.readPassengerPlaneLevelId(1));
        Assert.True(UIMoney.instance.gameObject.active);
        Assert.False(UICoin.instance.gameObject.active);

        GameData.money = 250;
        GameData.setMoney(250);
        Do("click shopBack");
        Do("click myPlaneLevelUp");
        Do("click yes");
        Assert.Equal(6, GameData.readPassengerPlaneLevelId(1));
        Assert.Equal(0, GameData.readMoney());
        Assert.Equal(1000, GameData.readGold());
    }

    [Fact]
    public void OtherScreens_Settings_EnergyVideo_ShopPages_PopupBlocks()
    {
        Fresh.Start();
        Load(true);
        Do("click homeStart");
        Do("click setting");
        Assert.Equal("ON", UISetting.instance.notifyText.text);
        Assert.True(PlayerPrefs.HasKey("activity.notification4"));
        Do("click notifyToggle");
        Assert.False(PlayerPrefs.HasKey("activity.notification4"));
        Do("click steerToggle");
        Assert.Equal("OFF", UISetting.instance.notifyText.text);
        Assert.Equal("Tilt", UISetting.instance.steerText.text);
        GameData.Load();
        Assert.False(GameData.isNotification);
        Assert.True(GameData.isGravityContrl);
        Do("click settingBack");
        Assert.Null(UISetting.instance);
        Assert.NotNull(UIPlaneShow.instance);

        // Energy video: +1 energy, 20 minutes off the time left (500 s passed already); its popup blocks back until ok.
        Fresh.SetEnergy(6, 5000, 500);
        Do("click energy");
        Do("click energyVideo");
        Assert.Equal(7, GameData.readEnergy());
        Assert.InRange(EnergyTiming.instance.GetTimeLeft(), 3298, 3300);
        Assert.Equal("+1 energy", UIRewrdPopWindow.instance.rewardText.text);
        Do("click settingBack");
        Assert.NotNull(UIEnergy.instance);
        Do("click rewardOk");
        Assert.Null(UIRewrdPopWindow.instance);
        Do("click settingBack");
        Assert.Null(UIEnergy.instance);
        Assert.NotNull(UIPlaneShow.instance);

        // The header opens the shop's money page, then its coin page; back returns to the plane show.
        Do("click money");
        Assert.True(UIMoney.instance.gameObject.active);
        Assert.False(UICoin.instance.gameObject.active);
        Do("click moneyVideo");
        Assert.Equal(200, GameData.readMoney());
        Do("click rewardOk");
        Do("click gold");
        Assert.True(UICoin.instance.gameObject.active);
        Assert.False(UIMoney.instance.gameObject.active);
        Do("click coinVideo");
        Do("click rewardOk");
        // Every figure on screen agrees with the save.
        Assert.All(Object.FindObjectsOfType<GUIText>().Where(t => t.name == "goldValue"), t => Assert.Equal("2", t.text));
        Assert.All(Object.FindObjectsOfType<GUIText>().Where(t => t.name == "moneyValue"), t => Assert.Equal("200", t.text));
        Do("click shopBack");
        Assert.Null(UIShop.instance);
        Assert.Equal(GameState.State.PlaneShow, GameState.state);
    }
}
