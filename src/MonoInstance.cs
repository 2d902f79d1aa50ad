using UnityEngine;

// Singleton accessor: made on first use on its own object, kept across scenes.
public class MonoInstance<T> where T : Component
{
	static T _instance;

	public static T instance {
		get {
			if (_instance == null) {
				GameObject go = new GameObject(typeof(T).Name);
				Object.DontDestroyOnLoad(go);
				_instance = go.AddComponent<T>();
			}
			return _instance;
		}
	}
}
