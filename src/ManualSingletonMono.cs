/*
 * A singleton base where each component registers itself: the first instance to Awake becomes
 * Instance, later ones leave it unchanged, and destroying the registered one clears it.
 */
using UnityEngine;

public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour {

	public static T Instance { get; private set; }

	void Reset() {
		gameObject.name = typeof(T).Name;
	}

	protected virtual void Awake() {
		if (Instance == null)
			Instance = (T)(object)this;
	}

	protected void OnDestroy() {
		if (Instance == this)
			Instance = null;

	}
}
