using UnityEngine;

// Gold and money for a shop shown without the header bar, set when it wakes; Platform.onPurcaseSuccess updates them.
// UI/Home/UIShop holds none: the shop always opens under the header bar, whose figures stay in step.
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
