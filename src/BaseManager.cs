using System;
using UnityEngine;

public class BaseManager<T> : MonoBehaviour where T : BaseManager<T>
{
	/// <summary>
	/// Lookup order is cached, then any instance in the scene, then a prefab in Resources named
	/// after the type. It returns null after a warning if none is found.
	/// </summary>
	public static T instance
	{
		get
		{
			if (BaseManager<T>._instance == null)
			{
				BaseManager<T>._instance = (UnityEngine.Object.FindObjectOfType(typeof(T)) as T);
				if (BaseManager<T>._instance == null)
				{
					T prefab = Resources.Load<T>(typeof(T).Name);
					if (prefab == null)
					{
						Debug.LogWarning("Cannot find manager instance of " + typeof(T).Name + " in scene or resources");
					}
					else
					{
						BaseManager<T>._instance = UnityEngine.Object.Instantiate<T>(prefab);
						// Drop the "(Clone)" suffix that Instantiate adds, keeping the prefab's
						// name.
						BaseManager<T>._instance.name = prefab.name;
					}
				}
			}
			return BaseManager<T>._instance;
		}
	}

	/// <summary>
	/// The first instance (also one that instance found before its Awake) becomes the singleton,
	/// survives scene loads and runs Initialize once.
	/// Later copies destroy themselves.
	/// </summary>
	private void Awake()
	{
		if (BaseManager<T>._instance == null || BaseManager<T>._instance == this)
		{
			BaseManager<T>._instance = (this as T);
			UnityEngine.Object.DontDestroyOnLoad(base.gameObject);
			this.Initialize();
		}
		else if (BaseManager<T>._instance != this)
		{
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	protected virtual void Initialize()
	{
	}

	private static T _instance;
}
