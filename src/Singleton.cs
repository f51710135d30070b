/*
 * Two generic MonoBehaviour base classes that each keep one static instance per concrete type T.
 * Awake stores the first instance and destroys the GameObject of any later one. OnDestroy clears
 * the slot only when the registered instance goes away. The second variant also marks its object
 * DontDestroyOnLoad, so it survives scene loads.
 */
using UnityEngine;

//不能同时挂载两个相同的脚本
public abstract class Singleton<T> : MonoBehaviour
where T : Singleton<T>
{
	#region Members

	protected static Singleton<T> _instance;

	#endregion

	#region Constructors

	/// <summary>
	/// Protected constructor.
	/// </summary>
	protected Singleton()
	{
	}

	#endregion

	#region Singleton

	public static T Instance
	{
		get
		{
			// Instance returns null until some Awake has registered an object, so code that runs
			// during earlier Awakes can see null.
			if (object.ReferenceEquals(Singleton<T>._instance, null))
			{
				Singleton<T>._instance = null;
			}
			return (T)Singleton<T>._instance;
		}
	}

	protected virtual void Awake()
	{
		if (Singleton<T>._instance == null)
		{
			Singleton<T>._instance = this;
		}
		else if (Singleton<T>._instance != this)
		{
			Debug.LogWarning("one instance already created :" + _instance.name + " destroy this new one!");
			// Destroy removes the whole GameObject, not just this component. The return skips
			// InitOnAwake for the duplicate, so setup placed in InitOnAwake runs only for the
			// instance that is kept.
			Destroy(gameObject);
			return;
		}

		InitOnAwake();
	}

	protected virtual void InitOnAwake()
	{
	}

	#endregion

	#region Methods

	/// <summary>
	/// Called when the object are destroyed
	/// </summary>
	protected virtual void OnDestroy()
	{
		// Clear instance when destroyed
		if (Singleton<T>._instance == this)
		{
			Singleton<T>._instance = null;
		}
	}

	#endregion
}

public abstract class SingletonDontDestroy<T> : MonoBehaviour where T : SingletonDontDestroy<T>
{
	#region Members

	protected static SingletonDontDestroy<T> _instance;

	#endregion

	#region Constructors

	/// <summary>
	/// Protected constructor.
	/// </summary>
	protected SingletonDontDestroy()
	{
	}

	#endregion

	#region Singleton

	public static T Instance
	{
		get
		{
			if (object.ReferenceEquals(SingletonDontDestroy<T>._instance, null))
			{
				SingletonDontDestroy<T>._instance = null;
			}
			return (T)SingletonDontDestroy<T>._instance;
		}
	}

	protected virtual void Awake()
	{
		if (SingletonDontDestroy<T>._instance == null)
		{
			SingletonDontDestroy<T>._instance = this;
		}
		else if (SingletonDontDestroy<T>._instance != this)
		{
			Debug.LogWarning("one instance already created :" + _instance.name + " destroy this new one!");
			Destroy(gameObject);
			return;
		}

		// Only the kept instance reaches this point, so a duplicate never becomes persistent.
		DontDestroyOnLoad(gameObject);

		InitAwake();
	}

	protected virtual void InitAwake()
	{
	}

	#endregion

	#region Methods

	/// <summary>
	/// Called when the object are destroyed
	/// </summary>
	protected virtual void OnDestroy()
	{
		// Clear instance when destroyed
		if (SingletonDontDestroy<T>._instance == this)
		{
			SingletonDontDestroy<T>._instance = null;
		}
	}

	#endregion
}
