using UnityEngine;

// Gold and money shown in the shop; Platform.onPurcaseSuccess updates them when there is no header bar.
public class UIShopValue : MonoBehaviour
{
	public GUIText goldValue;
	public GUIText moneyValue;

	public static UIShopValue instance;

	void Awake ()
	{
		instance = this;
		goldValue.text = GameData.gold.ToString();
		moneyValue.text = GameData.money.ToString();
	}

	void OnDestroy ()
	{
		if (instance == this)
			instance = null;
	}
}
