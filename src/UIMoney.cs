using UnityEngine;

// Shop page for money; while it is active a reward video pays money (Platform.videoReward). Hide only deactivates.
public class UIMoney : MonoBehaviour
{
	public Button moneyVideo;

	public static UIMoney instance;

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
		if (moneyVideo.isClick) {
			moneyVideo.isClick = false;
			Platform.playRewardVideo();
		}
	}

	public void refreshrewardVideoBt ()
	{
		moneyVideo.gameObject.SetActiveRecursively(true);
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
	}
}
