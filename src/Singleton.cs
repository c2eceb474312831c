/// <summary>
/// Creates a single T with new() the first time Instance is read, then returns that same object.
/// </summary>
public abstract class Singleton<T> where T : new() {
	static T instance;
	protected Singleton() {	}

	public static T Instance {
		get {
			if (instance == null) {
				instance = new T ();
			}
			return instance;
		}
	}
}
