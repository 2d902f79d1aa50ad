// The game's sound list; shadows UnityEngine.AudioType.
public enum AudioType { BattleScene, BattleEngine, SuccessLand, PlaneDestroy, PassRing, GetCoin, Get }
