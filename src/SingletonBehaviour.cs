using UnityEngine;

public abstract class SingletonBehaviour<T> : MonoBehaviour where T : MonoBehaviour {
	/// <summary>
	/// Gets the instance. If the instance is not defined, returns null!
	/// </summary>
	protected static T instance {
		get {
			return Get ();
		}
	}

	protected static T currentInstance;
	static T toDestroy;

	/// <summary>
	/// Called when the object is awaken. Overrides <see cref="MonoBehaviour.Awake()"/>
	/// <b>Only called when this object instance is defined as the instance of <see cref="T"/></b>
	/// </summary>
	protected virtual void OnAwakening () { }

	bool initialized = false;

	/// <summary>
	/// Called when this object is initialized, when running <see cref="MonoBehaviour.OnEnable()"/> for the first time.
	/// </summary>
	protected abstract void OnInitialize ();
	/// <summary>
	/// Called <b>every</b> time an object is enabled. Overrides <see cref="MonoBehaviour.OnEnable()"/>.
	/// </summary>
	protected abstract void OnEnabling ();
	/// <summary>
	/// Called every time the object is destroyed. Overrides <see cref="MonoBehaviour.OnDestroy()"/>.
	/// </summary>
	protected abstract void OnDestroying ();

	void Awake () {
		// The newest awakened component wins and the older one is destroyed. The != this check
		// keeps this object alive if Get() had already cached it.
		if (currentInstance != null && currentInstance != this) {
			Debug.LogWarning ("Instance of " + typeof(T) + " already exists. Deleting it to make room for new instance...");
			Destroy (currentInstance);
		}
		currentInstance = this as T;
		OnAwakening ();
	}

	void OnEnable () {
		if (!initialized)
			Initialize ();
		OnEnabling ();
	}

	/// <summary>
	/// Subclasses may call this early. The guard makes OnInitialize run only once, before the first
	/// OnEnabling.
	/// </summary>
	protected void Initialize () {
		if (initialized)
			return;
		initialized = true;
		this.OnInitialize ();
	}

	void OnDestroy () {
		this.OnDestroying ();
		// Clear the field only when this is the registered instance, so destroying a replaced
		// instance leaves its successor in place.
		if (currentInstance == this) {
			currentInstance = null;
		}
	}

	/// <summary>
	/// Gets the instance of this singleton, using a couple different methods if not initialized.
	/// </summary>
	public static T Get () {
		// Unity's == treats destroyed objects as null, so a destroyed instance triggers a fresh
		// lookup.
		if (currentInstance == null) {
			currentInstance = SingletonManager.Get<T> ();
			if (currentInstance != null) {
				Debug.LogWarning ("Instance of " + typeof(T) + " was not yet set. Found it within the singleton manager, though!");
			} else {
				currentInstance = FindObjectOfType<T> ();
				if (currentInstance != null) {
					Debug.LogWarning ("Instance of " + typeof(T) + " was not yet set. Found it, though!");
				} else {
					Debug.LogError ("An instance for " + typeof(T) + " does not exist!");
					return null;
				}
			}
		}
		return currentInstance;
	}
}
