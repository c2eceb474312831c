/*
 * Resolves a component singleton lazily. Instance returns the cached T; if there is none, it finds
 * one in the scene, and if that fails it creates a GameObject named "[@TypeName]" with a new T
 * attached.
 */
using UnityEngine;

public class SingletonMono<T> : MonoBehaviour where T : MonoBehaviour {
	
	static T singleton;

	public static bool IsInstanceValid() {
		return singleton != null;
	}

	void Reset() {
		gameObject.name = typeof(T).Name;
	}

	public static T Instance {
		get {
			if (singleton == null) {
				singleton = (T)FindObjectOfType (typeof(T));
				if (singleton == null) {
					GameObject obj = new GameObject ();
					obj.name = "[@" + typeof(T).Name + "]";
					singleton = obj.AddComponent<T> ();
				}
			}
			return singleton;
		}
	}
}
