/*
 * Energy popup made from a prefab: Show places it at the origin, Hide destroys it, and each click
 * on its video button starts a reward video.
 */
using UnityEngine;

// Energy screen: a reward video gives energy (Platform.videoReward).
public class UIEnergy : MonoBehaviour
{
	public Button energyVideo;

	public static UIEnergy instance;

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
		if (energyVideo.isClick) {
			energyVideo.isClick = false;
			Platform.playRewardVideo();
		}
	}

	public void refreshrewardVideoBt ()
	{
		// Reactivates the video button together with its children.
		energyVideo.gameObject.SetActiveRecursively(true);
	}

	public void Show ()
	{
		gameObject.SetActiveRecursively(true);
		transform.position = Vector3.zero;
	}

	public void Hide ()
	{
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
