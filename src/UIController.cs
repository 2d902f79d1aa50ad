using UnityEngine;

// The mission scene's UI hub: the battle HUD registers itself here.
public class UIController : MonoBehaviour
{
	public UIPlayBattle uiplayBattle;
}
