/*
 * Bridges the game to the Android activity. Most static calls forward to a Java method on the
 * current activity when one is available, and otherwise return a fixed fallback. Ad calls go to
 * Adunion4Unity instead. init must run first: it caches the activity reference that every later
 * forwarder checks, and it seeds the limited-time offer clock. The single MonoBehaviour instance
 * is kept across scenes. It exposes public instance methods taking a string, such as purchase
 * results and video state, and its reward handlers update GameData and the visible UI. Purchases
 * map a product id onto parallel price and reward tables.
 */
using UnityEngine;

public class Platform : MonoBehaviour {
	/// <summary>
	/// Length of the start-up wait in seconds. init subtracts the activity's reported left time,
	/// divided by 1000, from this value.
	/// </summary>
	private const float FAKE_LOADING_TIME = 5.0f;

    /// <summary>
    /// 24 hours in seconds. startTimeLimitedOffer resets the offer countdown to this value, 86400.
    /// </summary>
    private const int LIMITED_TIME_OFFER_TIME = 24 * 60 * 60;
    
	public const int GOODS_COUNT = 12;

    /// <summary>
    /// GOODS_ID, GOODS_PRICE and COINS_ADD are parallel tables indexed together. In
    /// onPurcaseSuccess, indices 0 to 5 credit gold and indices 6 to 11 credit money. GOODS_COUNT
    /// matches their length of 12.
    /// </summary>
    public static string[] GOODS_ID = { "product_1", "product_2", "product_3", "product_4", "product_5", "product_6","product_7", "product_8", "product_9", "product_10","product_11", "product_12"};
	/// <summary>
	/// Message texts. cancleAllNotification cancels ids 0 to 4, which is as many ids as there are
	/// entries here.
	/// </summary>
	public static string[] notification = {
		"Your energy is full, don't waste it!",
		"Captain!Daily reward is here!",
		"Captain!Passengers are waiting to take off.",
		"Maintenance completed!",
		"Special promotion is near the end."
	};
	public static float[] GOODS_PRICE = { 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f, 1.99f, 4.99f, 9.99f, 19.99f, 49.99f, 99.99f };
	public static int[] COINS_ADD = { 40, 104, 240, 540, 1360, 2800, 10000, 26000, 60000, 130000, 340000, 700000 };
    public static AndroidJavaClass jc;
    /// <summary>
    /// currentActivity also serves as the availability flag. It is null after init in debug builds
    /// or when the connection check fails, and every forwarder then takes its fallback path.
    /// </summary>
    public static AndroidJavaObject currentActivity;
	/// <summary>
	/// Set by init, which never leaves it below 0.1.
	/// </summary>
	public static float lanuchWaitTime ;
	public static bool hasWaitFakeLoadingOver = false;

    public static bool hasShowDailyBonus = false;

    /// <summary>
    /// remainLimitedTime is the last computed number of remaining offer seconds.
    /// remainLimitedStartTime holds the remaining value at the moment limitedStartTime was sampled,
    /// so the current remaining time is that value minus the real time elapsed since then.
    /// </summary>
    private static int remainLimitedTime;
    private static float remainLimitedStartTime = 0;
    private static float limitedStartTime = 0;

    public static bool hasMainMenuShowFullScreen = false;

	
	/// <summary>
	/// Makes init run only once; any later call returns immediately.
	/// </summary>
	private static bool isInit = false;
#region 初始化
	public static void init()
	{
		if( isInit )
			return;
		isInit = true;

		jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
		// Debug builds drop the activity, so every call below takes its non-Android fallback.
		if( Debug.isDebugBuild )
			currentActivity = null;
		// If the handshake call returns false, the reference is cleared as well, so nothing later
		// calls into that activity.
		if( currentActivity != null )
		{
			// 调到1趟试试
			if( !currentActivity.Call<bool>("isUnityAndroidConnectSuccess") )
				currentActivity = null;
		}
		// Example: if the activity reports 3200 left, the wait is 5 - 3.2 = 1.8 seconds.
		if( currentActivity != null )
			lanuchWaitTime = FAKE_LOADING_TIME - currentActivity.Call<float>("internalGetLeftTime")/1000f;
		else
			lanuchWaitTime = 0;
		Debug.Log("lanuchWaitTime:" + lanuchWaitTime);
        // The clamp keeps the wait short but positive. For example, 6000 left gives 5 - 6 = -1.0,
        // which is raised to 0.1, and having no activity gives 0, which is also raised to 0.1.
        if( lanuchWaitTime < 0.1f)
            lanuchWaitTime = 0.1f;

        // The offer clock restarts from whatever remaining time is stored, measured against real
        // time from this point.
        limitedStartTime = Time.realtimeSinceStartup;
        remainLimitedTime = internaleGetRemainLimitedTime();
        remainLimitedStartTime = remainLimitedTime;
        Debug.Log("remainLimitedTime:" + remainLimitedTime);

		Adunion4Unity.Instance.ShowFullScreenAd("11");
	}
	
	public static void disableFeatureScreen()
	{
	}

	public static void disableFakeLoading()
	{
        if (currentActivity != null)
			currentActivity.Call("internalHideFakeLoading");
	}
	
	public static void showFullScreenSmall()
	{
	}

	public static void showFullScreenSmallExit()
	{
	}

	public static void hideFullScreenSmall()
	{
	}

	public static bool isFullScreenSmallShowing()
	{
        return false;
	}

	public static bool willShowFullScreenSamll()
	{
		return true;
	}

	public static bool isFullScreenSmallReady()
	{
		return true;
	}


	public static void showFeatureView()
	{
	}
	
	public static void showFeatureView(FeatureViewPosType type)
	{
			Adunion4Unity.Instance.ShowBanner("8");
	}

	public static void setNotification(int id,bool hasGetReward,long delay,string title , string message)
	{
		if( currentActivity != null)
			currentActivity.Call("internalSetNotification",id , (hasGetReward ? 1 : 0),delay ,  title,  message);
	}

	public static void cancleNotification(int id)
	{
		if( currentActivity != null)
			currentActivity.Call("internalCancelNotification",id);
	}

	public static void cancleAllNotification()
	{
		if( currentActivity != null)
		{
			int size = 5;
			for( int i = 0 ; i < size; ++i)
				cancleNotification( i );
		}
	}


	public static void hideFeatureView()
	{
			Adunion4Unity.Instance.CloseBanner();
	}
#endregion 初始化
	
#region 功能接口
	// 显示更多游戏推荐
	public static void showMoreGames()
	{
		Adunion4Unity.Instance.MoreGame();
	}

	public static void rating()
	{
	}
	
	/// <summary>
	/// Stores the ad-free flag through the activity only when one is present, but hides the banner
	/// and the small full-screen ad in either case.
	/// </summary>
	public static void setAdFree()
	{
		if( currentActivity != null )
			currentActivity.Call("internalSetAdFreeTrue");
		hideFeatureView();
		hideFullScreenSmall();
	}
	
	public static bool getAdFree()
	{
		if( currentActivity != null )
			return currentActivity.Call<bool>("internalGetAdFree");
		return false;
	}
#endregion 功能接口

#region 储存
	/// <summary>
	/// Returns -1 when no activity is available, so a caller can tell that case apart from a stored
	/// balance of 0.
	/// </summary>
	public static int readCoins()
	{
		if( currentActivity != null )
			return currentActivity.Call<int>("internalGetGoldAmounts");
		return -1;
	}
	
	/// <summary>
	/// Returns true only if the value was handed to the activity. This method keeps no copy of its
	/// own.
	/// </summary>
	public static bool saveCoins(int coins)
	{
		if( currentActivity != null )
		{
			currentActivity.Call("internalSaveGoldAmounts",coins);
			return true;
		}
		return false;
	}

	public static int readMoney()
	{
		if( currentActivity != null )
			return currentActivity.Call<int>("internalGetMoneyAmounts");
		return -1;
	}
	
	public static bool saveMoney(int count)
	{
		if( currentActivity != null )
		{
			currentActivity.Call("internalSaveMoneyAmounts",count);
			return true;
		}
		return false;
	}


	public static void quitGame()
	{
	}
#endregion 购买，储存

#region 每日奖励
	public static bool canShowDailyBonus()
	{
		if( currentActivity != null )
			return currentActivity.Call<bool>("internalCanShowBonus");
		return false;
	}
	
	public static void setDailyBonusDay()
	{
		if( currentActivity != null )
			currentActivity.Call("internalSaveDailyBonus");
	}
	
	public static int getDailyBonusDay()
	{
		if( currentActivity != null )
			return currentActivity.Call<int>("internalGetDailyBonusDay");
		return 0;
	}
	
	/// <summary>
	/// Without an activity, the bonus is reported as already taken, which agrees with
	/// canShowDailyBonus returning false there.
	/// </summary>
	public static bool hasGetTodayBonus()
	{
		if( currentActivity != null )
			return currentActivity.Call<bool>("internalReadHasGetTodayBonus");
		return true;
	}
#endregion 每日奖励

#region  限时优惠 
	/// <summary>
	/// Tells the activity whether the current offer was finished (1) or a new one started (0). The
	/// log line runs even without an activity.
	/// </summary>
	private static void internalSaveTimeLimitedOffer(bool isCompleteCurrent)
	{
        if (currentActivity != null)
			currentActivity.Call("internalSaveTimeLimitedOffer", isCompleteCurrent ? 1 : 0);
		Debug.Log("save LTD");
	}

    /// <summary>
    /// The activity supplies the remaining offer time. With no activity, the fixed value 5 is used.
    /// </summary>
    private static int internaleGetRemainLimitedTime()
	{
        if (currentActivity != null)
			return currentActivity.Call<int>("internalGetRemainLimitedTime");
		return 5;
	}

    /// <summary>
    /// Persists the start, then resets the remaining time and the real-time reference together, so
    /// getRemainLimitedTime counts down from 86400.
    /// </summary>
    public static void startTimeLimitedOffer()
    {
        internalSaveTimeLimitedOffer(false);
        remainLimitedTime = LIMITED_TIME_OFFER_TIME;
        remainLimitedStartTime = remainLimitedTime;
        limitedStartTime = Time.realtimeSinceStartup;
    }

    /// <summary>
    /// Recomputes the remaining seconds from the real time since the last start. Once a stored
    /// result is zero or negative, later calls return -1 without recomputing. Example: 100.4
    /// seconds after a start, the result is (int)86299.6 = 86299. The first call that lands at -3
    /// returns -3, and every call after it returns -1.
    /// </summary>
    public static int getRemainLimitedTime()
    {
        if (remainLimitedTime <= 0)
            return -1;

        remainLimitedTime = (int)(remainLimitedStartTime - (Time.realtimeSinceStartup - limitedStartTime));
        return remainLimitedTime;
    }

    /// <summary>
    /// Forcing -1 makes getRemainLimitedTime keep returning -1 until startTimeLimitedOffer resets
    /// the clock.
    /// </summary>
    public static void completeCurrentTimeLimitedOffer()
    {
        internalSaveTimeLimitedOffer(true);
        remainLimitedTime = -1;
    }
#endregion 限时优惠 
	
#region 视频奖励
	public static bool canShowVideoBt()
	{
		return true;
	}
	
	public static void playRewardVideo()
	{
		// The video ad is shown first; videoReward is then registered as its completion callback.
		Adunion4Unity.Instance.ShowVideoAd("31");
		AdVedioCallBack.Instance.SetCallback(new Platform().videoReward);
	}
#endregion 视频奖励
	
#region 生命周期
	private static Platform instance = null;
	/// <summary>
	/// Keeps a single instance. A later copy destroys its own GameObject. The first copy renames
	/// its object to the class name, so lookups by object name find it, and it survives scene
	/// loads.
	/// </summary>
	void Awake()
	{
		if( instance != null)
		{
			GameObject.Destroy(gameObject);
			return;
		}
		
		instance = this;
		gameObject.name = GetType().ToString();
		DontDestroyOnLoad(this);
	}
	
	void OnDestroy()
	{
		// Clears the static only when the registered instance is destroyed, so a destroyed
		// duplicate does not unset it.
		if( this == instance )
			instance = null;
	}
	
#endregion 生命周期
#region 回调

	public void onAndroidCreate(string message)
	{
        // Acts only once hasWaitFakeLoadingOver is set. It re-reads the activity through jc, which
        // init creates, then hides the fake loading screen and the banner.
        if (hasWaitFakeLoadingOver) 
		{
			currentActivity = jc.GetStatic<AndroidJavaObject>("currentActivity");
			createBilling();
            disableFakeLoading();
			hideFeatureView();
		}
	}
	
	public void setVideoButton(string state)
	{
        // 满足这个条件。不用播放视频二创建“+”状态
        if ( MonoInstance<TurtorialManager>.instance.isInTurtorial  )
        {
            GameData.canPressVedioReward = true;
        }
        else
        {
		if( state.Equals("1") )
			GameData.canPressVedioReward = true;
		else
			GameData.canPressVedioReward = true;
	}
    }
	
	/// <summary>
	/// Picks one reward based on which UI is present: a visible UIMoney panel gives 200 money,
	/// otherwise an existing UIEnergy gives energy, otherwise the player gets 2 gold. Every branch
	/// then saves the data and shows the reward pop window.
	/// </summary>
	public void videoReward()
	{
        if (UIMoney.instance != null && UIMoney.instance.gameObject.active)
		{
            GameData.money += 200;
            GameData.setMoney(GameData.money);
            if (MonoInstance<AudioController>.instance != null)
                MonoInstance<AudioController>.instance.play(AudioType.GetCoin);
            if (UIPlanShowPublic.instance != null)
                UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
        }
        else if (UIEnergy.instance != null)
		{
            int newEnergy = GameData.currentEnergy + 1;
            // Energy is capped at 10. For example, 7 becomes 8 while 10 stays 10.
            if (newEnergy > 10)
                newEnergy = 10;
            GameData.currentEnergy = newEnergy;

            GameData.setEnergy(GameData.currentEnergy);
			GameData.energyNeedTime = GameData.readEnergyNeedTime() - 1200;//  减少 20 分钟

            // When the reduced wait reaches zero, energy is refilled to 10. For example, a
            // remaining 900 minus 1200 gives -300, which is clamped to 0.
            if (GameData.energyNeedTime <= 0)
            {
                GameData.energyNeedTime = 0;

                // save
                GameData.currentEnergy = 10;
                GameData.setEnergy(GameData.currentEnergy);
            }

            GameData.setEnergyNeedTime(GameData.energyNeedTime);
            // The time already passed toward the next point stays on the clock.
            EnergyTiming.instance.StartCountTime(EnergyTiming.instance.GetPassedTime());
        }
        else
        {
            GameData.gold += 2;
            GameData.setGold(GameData.gold);
            if (MonoInstance<AudioController>.instance != null)
                MonoInstance<AudioController>.instance.play(AudioType.GetCoin);
            if (UIPlanShowPublic.instance != null)
                UIPlanShowPublic.instance.goldValue.text = GameData.gold.ToString();
            if (UIPlaneShow.instance != null)
            {
                PlaneShowGameManager.instance.planeShowCamera.isShowCurrent = false;
                PlaneShowGameManager.instance.planeShowCamera.showToFalse = true;
            }
        }
		GameData.saveData();
		PlaneShowGameManager.instance.uicontroller.isShowRewardPopWindow = true;
		PlaneShowGameManager.instance.showRewardVideoPopWindow();
		
	}
#endregion 回调

#region 内购
	public static void createBilling()
	{
	}
	
	/// <summary>
	/// Matches the sku against GOODS_ID and stops at the first hit. Every product except indices 0
	/// and 6, the two 1.99 items, also turns on ad-free. Example: product_8 is index 7, so money
	/// grows by COINS_ADD[7] = 26000 and ads are removed. An unknown sku changes nothing except
	/// logging an error.
	/// </summary>
	public void onPurcaseSuccess(string purchaseSku)
	{
		Debug.Log("unity: onPurcaseSuccess " + purchaseSku);
		for( int i = 0; i < GOODS_ID.Length ; ++i)
		{
			if( purchaseSku.Equals(GOODS_ID[i]) )
			{
				if ( i != 0 && i != 6)
					setAdFree();

                if (i < 6)
                {
                    GameData.gold += COINS_ADD[i];
                    GameData.setGold(GameData.gold);
                    GameData.saveData();
                    // The UI refresh prefers the shared header text and falls back to the shop
                    // panel. If neither exists, only the saved value changes.
                    if (UIPlanShowPublic.instance != null)
                        UIPlanShowPublic.instance.goldValue.text = GameData.gold.ToString();
                    else if (UIShopValue.instance != null)
                        UIShopValue.instance.goldValue.text = GameData.gold.ToString();
                }

                if (i >= 6 && i < GOODS_ID.Length)
                {
                    GameData.money += COINS_ADD[i];
                    GameData.setMoney(GameData.money);
                    GameData.saveData();
                    if (UIPlanShowPublic.instance != null)
                        UIPlanShowPublic.instance.moneyValue.text = GameData.money.ToString();
                    else if (UIShopValue.instance != null)
                        UIShopValue.instance.moneyValue.text = GameData.money.ToString();
                }

				return;
			}
		}
		Debug.LogError("onPurcaseSuccess, but goods id return error");
	}

	public void onFullScreenSmallClosed()
	{
	}
#endregion 内购

#region flurry流量统计
	/// <summary>
	/// Each analytics call forwards its arguments to the activity method of the same name and is
	/// dropped when there is no activity. Booleans are sent as 1 or 0.
	/// </summary>
	public static void flurryEvent_onTutorial(int tutorialType)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onTutorial",tutorialType);
	}
	
	public static void flurryEvent_onEnterGame(int level)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onEnterGame",level);
	}
	
	public static void flurryEvent_onGameVictory(int level)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onGameVictory",level);
	}
	
	public static void flurryEvent_onGameFail(int level)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onGameFail",level);
	}
	
	public static void flurryEvent_onRetry(int level)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onRetry",level);
	}
	
	public static void flurryEvent_onExit(int level)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onExit",level);
	}
	
	
	public static void flurryEvent_onIterm(int itermID)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onIterm",itermID);
	}
	
	
	public static void flurryEvent_onGetDailyReward(int day)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onGetDailyReward",day);
	}


	public static void flurryEvent_onSale()
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onSale");
	}


	public static void flurryEvent_onPlayerLevel(int playerLevel)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onPlayerLevel",playerLevel);
	}

	public static void flurryEvent_onMaintenance(bool isPassenger , int planeID)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onMaintenance" , (isPassenger ? 1 : 0) , planeID );
	}

	public static void flurryEvent_onBuyPlane(bool isPassenger , int planeID)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onBuyPlane" , (isPassenger ? 1 : 0) , planeID );
	}

	public static void flurryEvent_onPlaneLevel(bool isPassenger , int planeID , int planeLevel)
	{
		if( currentActivity != null )
			currentActivity.Call("flurryEvent_onPlaneLevel" , (isPassenger ? 1 : 0) , planeID ,planeLevel );
	}
#endregion flurry流量统计

}
