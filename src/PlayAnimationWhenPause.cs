/*
 * Advances Unity AnimationStates by real elapsed time rather than scaled game time, so registered
 * animations keep moving while Time.timeScale is zero. Three parallel lists hold each state, its
 * optional end callback and its remaining seconds. playAnimation appends to all three lists,
 * Update moves time forward and retires finished one-shot entries, and stopAnimation retires a
 * single entry at once. One scene instance is reached through the static property.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayAnimationWhenPause : MonoBehaviour 
{
	public delegate void AnimtionEndMethod(AnimationState anim);
	public static PlayAnimationWhenPause instance
	{
		get
		{
			if (_instance == null)
				Debug.LogError("PlayAnimationWhenPause instance is null, please assgin it to a gameobject");
			return _instance;
		}
	}
	
	private static PlayAnimationWhenPause _instance;
	private List<AnimationState> animList = new List<AnimationState>();
	private List<AnimtionEndMethod> animEndDelegateList = new List<AnimtionEndMethod>();
	private List<float> animTimeFlagList = new List<float>();
	private float lastRealTime;
	
	void Awake()
	{
		// A second copy only logs an error and leaves the registered instance unchanged.
		if (_instance != null)
		{
			Debug.LogError("PlayAnimationWhenPause should be singleton");
			return;
		}
		_instance = this;
	}
	
	void OnDestroy()
	{
		if (_instance == this)
			_instance = null;
	}
	
	public void playAnimation(AnimationState anim)
	{
		if (playAnimImp(anim))
		{
			// Remaining time is counted from the state's current position. For example, a state at
			// time 0.5 of a 2.0 clip ends after 1.5 real seconds.
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(null);
		}
	}
	
	public void playAnimation(AnimationState anim, AnimtionEndMethod method)
	{
		if (playAnimImp(anim))
		{
			animTimeFlagList.Add(anim.length - anim.time);
			animEndDelegateList.Add(method);
		}
	}
	
	public void stopAnimation(AnimationState anim)
	{
		for (int i = 0; i < animList.Count; i++)
		{
			if (animList[i] == anim)
			{
				onAnimEnd(animList[i], animEndDelegateList[i]);
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);
				return;
			}
		}
	}
	
	private bool playAnimImp(AnimationState anim)
	{
		// Playing a state that is already listed is ignored, so its timer and callback are not
		// replaced.
		if (animList.Contains(anim))
			return false;
		
		anim.enabled = true;
		anim.weight = 1.0f;
		animList.Add(anim);
		return true;
	}
	
	void Update()
	{
		float realDeltaTime = Time.realtimeSinceStartup - lastRealTime;
		lastRealTime = Time.realtimeSinceStartup;

		// Walking backwards lets RemoveAt drop entries without skipping the next one. Loop and
		// PingPong states never end here; they stay until stopAnimation removes them.
		for (int i = animList.Count-1; i >= 0; i--)
		{
			if (animTimeFlagList[i] < 0 && !isContinuousAnim(animList[i]))
			{
				onAnimEnd(animList[i], animEndDelegateList[i]);
				animList.RemoveAt(i);
				animEndDelegateList.RemoveAt(i);
				animTimeFlagList.RemoveAt(i);
			}
			else
			{
				animList[i].time += realDeltaTime;
				animTimeFlagList[i] -= realDeltaTime;
			}
		}
	}
	
	private bool isContinuousAnim(AnimationState anim)
	{
		return (anim.wrapMode == WrapMode.Loop || anim.wrapMode == WrapMode.PingPong);
	}
	
	private void onAnimEnd(AnimationState anim, AnimtionEndMethod endMetod)
	{
		// The state is rewound and disabled before the callback runs.
		anim.time = 0;
		anim.enabled = false;
		anim.weight = 0;
		if (endMetod != null)
			endMetod(anim);
	}
	
}
