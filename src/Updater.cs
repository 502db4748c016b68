/*
 * A lazily created singleton whose Update, FixedUpdate and LateUpdate raise static events, so any
 * code can get per-frame callbacks without its own component. The instance is recorded in Awake
 * and cleared when it is destroyed.
 */
using UnityEngine;

public class Updater : MonoBehaviour
{
	private static Updater _instance;

	/// <summary>
	/// OnUpdate Delegate
	/// </summary>
	public delegate void OnUpdate();
	/// <summary>
	/// OnFixedUpdate Delegate
	/// </summary>
	public delegate void OnFixedUpdate();
	/// <summary>
	/// OnLateUpdate Delegate
	/// </summary>
	public delegate void OnLateUpdate();
	/// <summary>
	/// Update Event
	/// </summary>
	public static event OnUpdate onUpdate;
	/// <summary>
	/// FixedUpdate event
	/// </summary>
	public static event OnFixedUpdate onFixedUpdate;
	/// <summary>
	/// LateUpdate event
	/// </summary>
	public static event OnLateUpdate onLateUpdate;

	/// <summary>
	/// Updater Instance
	/// </summary>
	public static Updater Instance 
	{
		get
		{
			if (_instance == null) 
			{
                // AddComponent runs Awake at once, which sets _instance before the return below.
                GameObject go = new GameObject("Updater");
				go.AddComponent<Updater> ();
			}

			return _instance;
		}
	}

	void Awake()
	{
		_instance = this; 
	}

	void Update()
	{ 
		if (onUpdate != null)
			onUpdate ();
	}

	void FixedUpdate()
	{ 
		if (onFixedUpdate != null)
			onFixedUpdate ();
	}

	void LateUpdate()
	{  
		if (onLateUpdate != null)
			onLateUpdate ();
	}

	void OnDestroy()
	{
		// Clearing the instance lets the next Instance access build a new hub after this one is
		// destroyed.
		_instance = null;
	} 

}
