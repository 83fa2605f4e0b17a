/*
 * Gives each subclass T one shared instance through the static Instance property, and each closed
 * generic type has its own static fields. The getter first looks for an existing T in the scene.
 * If there is none, it builds a new GameObject, keeps it across scene loads and calls Init on it.
 * Once the application is quitting, the getter returns null instead of creating an object.
 */
using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
	static T _instance;
	private static object _lock = new object ();
	private static bool _applicationIsQuitting = false;
	
	public static T Instance {
		get {
			if (_applicationIsQuitting) {
				Debug.LogWarning ("[Singleton] Instance '" + typeof(T) +
                    "' already destroyed on application quit." +
                    " Won't create again - returning null.");
				return (T)(object)null;
			}
			
			lock (_lock) {
				if (_instance == null) {
					_instance = (T)(object)FindObjectOfType (typeof(T));
					
					// With more than one T in the scene, the first one found is cached and
					// returned after an error is logged, and Init is not called.
					if (FindObjectsOfType (typeof(T)).Length > 1) {
						Debug.LogError ("[Singleton] Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopenning the scene might fix it.");
						return _instance;
					}
					
					if (_instance == null) {
						GameObject singleton = new GameObject ();
						_instance = singleton.AddComponent<T> ();
						singleton.name = typeof(T).ToString ();

						DontDestroyOnLoad (singleton);

						_instance.Init ();
					}
				}
				
				return _instance;
			}
		}
	}

	protected virtual void Init ()
	{
	}

	protected virtual void Destroy ()
	{
	}

	void OnApplicationQuit ()
	{
		// Objects that read Instance while they are torn down at quit then get null rather than
		// spawning a new singleton.
		_applicationIsQuitting = true;
	}

	/// <summary>
	/// Unity calls this on teardown, and subclasses put their cleanup in Destroy.
	/// </summary>
	public void OnDestroy ()
	{
		Destroy ();
	}
}
