/*
 * Holds the current game mode in a static field shared across the game, with a previous mode kept
 * alongside. The modes fall into a passenger group and a battle group.
 */
using UnityEngine;

public class PlayingMethod : MonoBehaviour {

    public enum Method
    {
		NULL,
        PassengerFlyingLand,
        PassengerCollectMedal,	
		PassengerSavePerson, 
		PassengerFlyToGoal, 
		PassengerTransportGoods,  
		PassengerForceLanding,

		BattleFlyingLand,
		BattlePassRing,
		BattleCollectMedal,
		BattleFighting,
    }; // 全局用于存放当前处于哪种模式的状态

    public static Method method = Method.NULL;
	public static Method previousMethod;
}
