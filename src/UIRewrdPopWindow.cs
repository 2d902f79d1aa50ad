using UnityEngine;

// Reward video popup: shows what the video paid and blocks the other buttons until ok.
public class UIRewrdPopWindow : MonoBehaviour
{
	public Button rewardOk;
	public GUIText rewardText;

	public static UIRewrdPopWindow instance;

	// PlaneShowGameManager.showRewardVideoPopWindow only instantiates it: it shows itself here.
	void Awake ()
	{
		instance = this;
		PlaneShowGameManager.instance.uicontroller.disableBtExcept(transform);
		// The same order as Platform.videoReward chooses the reward.
		if (UIMoney.instance != null && UIMoney.instance.gameObject.active)
			rewardText.text = "+200 money";
		else if (UIEnergy.instance != null)
			rewardText.text = "+1 energy";
		else
			rewardText.text = "+2 gold";
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}

	void Update ()
	{
		if (rewardOk.isClick) {
			rewardOk.isClick = false;
			PlaneShowGameManager.instance.uicontroller.isShowRewardPopWindow = false;
			hide();
		}
	}

	public void hide ()
	{
		PlaneShowGameManager.instance.uicontroller.enableBt();
		gameObject.SetActiveRecursively(false);
		Destroy(gameObject);
	}
}
