/*
 * Gives each subclass a single static instance. The constructor records the newest object; if none
 * exists, Instance adds a component of type T to a shared GameObject, which DontDestroyOnLoad
 * keeps across scene loads. ExecuteAfterCoroutine runs an action after a coroutine finishes.
 */
using UnityEngine;
using System.Collections;

public class Singleton<T> : MonoBehaviour where T : class
{	
	protected static T _instance;
	public Singleton ()
	{
		_instance = this as T;  
	}
		
	public static T Instance
	{
		get
		{
			if (_instance == null)
                _instance = SingletonManager.gameObject.AddComponent(typeof(T)) as T;

			return _instance;
		}
	}

	public static void Instantiate() {
		_instance = Instance;
	}

	public void ExecuteAfterCoroutine(IEnumerator coroutine, System.Action action)
	{	
		StartCoroutine(ExecuteAfterCoroutineActual(coroutine,action));
	}

	public IEnumerator ExecuteAfterCoroutineActual(IEnumerator coroutine, System.Action action)
	{
		// Waiting on the nested coroutine means the action runs only after that coroutine has
		// completed.
		yield return StartCoroutine(coroutine);
		action();
	}
}

public class SingletonManager
{	
	static GameObject _gameObject = null;
	public static GameObject gameObject {
		get {
			if (_gameObject == null) {
				_gameObject = new GameObject("-SingletonManager");
				GameObject.DontDestroyOnLoad(_gameObject);
			}

			return _gameObject;
		}
	}
}
