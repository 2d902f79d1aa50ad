using UnityEngine;

// Shop page for gold; its reward video pays gold (Platform.videoReward). Hide only deactivates: the shop owns it.
public class UICoin : MonoBehaviour
{
	public Button coinVideo;

	public static UICoin instance;

	void Awake ()
	{
		instance = this;
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Update ()
	{
		if (coinVideo.isClick) {
			coinVideo.isClick = false;
			Platform.playRewardVideo();
		}
	}

	public void refreshrewardVideoBt ()
	{
		coinVideo.gameObject.SetActiveRecursively(true);
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
	}
}
