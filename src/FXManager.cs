using UnityEngine;

// Plays particle effects: a copy of FX/<type> at the point.
public class FXManager : MonoBehaviour
{
	public enum ParticleType { Explode, Smoke }

	public static FXManager instance;

	void Awake()
	{
		instance = this;
	}

	void OnDestroy()
	{
		if (instance == this) instance = null;
	}

	public void play(ParticleType type, Vector3 position)
	{
		Instantiate(Resources.Load("FX/" + type), position, Quaternion.identity);
	}
}
