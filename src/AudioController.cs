/*
 * Awake adds one AudioSource per AudioType value. play indexes them by the enum's integer value,
 * and the other methods act on all of them.
 */
using UnityEngine;

// One AudioSource per AudioType.
public class AudioController : MonoBehaviour
{
	public AudioSource[] audioSources;
	public bool isPlayBattleScene;
	public bool isPlayEngine;
	public bool isPlayFlyUp;

	void Awake()
	{
		audioSources = new AudioSource[System.Enum.GetValues(typeof(AudioType)).Length];
		for (int i = 0; i < audioSources.Length; i++)
			audioSources[i] = gameObject.AddComponent<AudioSource>();
	}

	public void play(AudioType type)
	{
		// The cast works because AudioType values run 0 to 6, matching the array's length.
		audioSources[(int)type].Play();
	}

	public void stopAll()
	{
		foreach (AudioSource a in audioSources)
			a.Stop();
	}

	public void pause()
	{
		foreach (AudioSource a in audioSources)
			a.Pause();
	}

	public void resume()
	{
		foreach (AudioSource a in audioSources)
			a.UnPause();
	}
}
