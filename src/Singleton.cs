using UnityEngine;

/// <summary>
/// One T for the whole game: the scene's T, or a new object holding one. The first instance is kept
/// across scene loads and a later copy destroys itself.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour {

	static T instance;

	public static T Instance {
		get {
			if (!instance) {
				instance = FindObjectOfType<T>();
				if (!instance) {
					instance = new GameObject(typeof(T).Name).AddComponent<T>();
				}
			}
			return instance;
		}
	}

	protected virtual void Awake () {
		if (instance && (object)instance != this) {
			Destroy(gameObject);
			return;
		}
		instance = this as T;
		DontDestroyOnLoad(gameObject);
	}
}
