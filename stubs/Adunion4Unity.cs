// Stand-in for the Adunion4Unity ad SDK (Adunion4Unity, AdVedioCallBack, FeatureViewPosType): ads are only logged (not the SDK)
using System;
using UnityEngine;

public class Adunion4Unity
{
    public static Adunion4Unity Instance { get; } = new Adunion4Unity();
    public bool isBannerShowing;
    public void ShowFullScreenAd(string id) => Debug.Log("ad: fullscreen " + id);
    public void MoreGame() => Debug.Log("ad: more games");

    // The video counts as watched to the end: the callback registered next is called.
    public void ShowVideoAd(string id)
    {
        Debug.Log("ad: video " + id);
        AdVedioCallBack.Instance.watched = true;
    }

    public void ShowBanner(string id)
    {
        Debug.Log("ad: banner " + id);
        isBannerShowing = true;
    }

    public void CloseBanner()
    {
        if (isBannerShowing)
            Debug.Log("ad: banner closed");
        isBannerShowing = false;
    }
}

public class AdVedioCallBack
{
    public static AdVedioCallBack Instance { get; } = new AdVedioCallBack();
    internal bool watched;

    public void SetCallback(Action callback)
    {
        if (!watched)
            return;
        watched = false;
        callback();
    }
}

public enum FeatureViewPosType { MIDDLE }
