// Stand-in for the game's Android activity (the Java side Platform calls); its state is kept in PlayerPrefs keys "activity.*" (not Android)
using System;
using System.Globalization;
using UnityEngine;

class UnityPlayerActivity
{
    const string P = "activity.";
    static string Day(int daysAgo) => DateTime.Now.Date.AddDays(-daysAgo).ToString("yyyy-MM-dd");

    public bool isUnityAndroidConnectSuccess() => true;
    // How long the fake loading has been shown (ms): since this program started.
    public float internalGetLeftTime() => Time.realtimeSinceStartup * 1000;
    public void internalHideFakeLoading() => Debug.Log("activity: fake loading hidden");

    public void internalSetNotification(int id, int hasGetReward, long delay, string title, string message)
    {
        PlayerPrefs.SetString(P + "notification" + id, "delay " + delay + ": " + title + ": " + message);
        Debug.Log("activity: notification " + id + ", " + PlayerPrefs.GetString(P + "notification" + id));
    }

    public void internalCancelNotification(int id)
    {
        if (PlayerPrefs.HasKey(P + "notification" + id))
            Debug.Log("activity: notification " + id + " cancelled");
        PlayerPrefs.DeleteKey(P + "notification" + id);
    }

    public void internalSetAdFreeTrue() => PlayerPrefs.SetInt(P + "adFree", 1);
    public bool internalGetAdFree() => PlayerPrefs.GetInt(P + "adFree") == 1;
    public void internalSaveGoldAmounts(int n) => PlayerPrefs.SetInt(P + "gold", n);
    public int internalGetGoldAmounts() => PlayerPrefs.GetInt(P + "gold");
    public void internalSaveMoneyAmounts(int n) => PlayerPrefs.SetInt(P + "money", n);
    public int internalGetMoneyAmounts() => PlayerPrefs.GetInt(P + "money");

    // Daily bonus: the day it was last taken and the run of consecutive days.
    public bool internalReadHasGetTodayBonus() => PlayerPrefs.GetString(P + "bonusDate") == Day(0);
    public bool internalCanShowBonus() => !internalReadHasGetTodayBonus();

    public int internalGetDailyBonusDay()
    {
        string last = PlayerPrefs.GetString(P + "bonusDate");
        int days = PlayerPrefs.GetInt(P + "bonusDays");
        return last == Day(0) ? days : last == Day(1) ? days + 1 : 1;
    }

    public void internalSaveDailyBonus()
    {
        PlayerPrefs.SetInt(P + "bonusDays", internalGetDailyBonusDay());
        PlayerPrefs.SetString(P + "bonusDate", Day(0));
    }

    // Time-limited offer: 24 hours from its start (first use, or saved as not completed), over once completed.
    DateTime OfferStart()
    {
        if (!PlayerPrefs.HasKey(P + "offerStart"))
            PlayerPrefs.SetString(P + "offerStart", DateTime.Now.ToString("o"));
        return DateTime.Parse(PlayerPrefs.GetString(P + "offerStart"), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind);
    }

    public void internalSaveTimeLimitedOffer(int completed)
    {
        if (completed == 0)
            PlayerPrefs.SetString(P + "offerStart", DateTime.Now.ToString("o"));
        PlayerPrefs.SetInt(P + "offerCompleted", completed);
    }

    public int internalGetRemainLimitedTime() => PlayerPrefs.GetInt(P + "offerCompleted") == 1 ? 0
        : Math.Max(0, 86400 - (int)(DateTime.Now - OfferStart()).TotalSeconds);
}
