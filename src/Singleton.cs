using UnityEngine;

/// <summary>
/// Gives access to the live T of the scene through Singleton<T>.Instance.
/// The instance is looked up when it is not set yet or was destroyed.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			// a destroyed object compares equal to null
			if (instance == null)
				instance = FindObjectOfType (typeof(T)) as T;
			return instance;
		}
	}

	public virtual void OnDestroy ()
	{
		if ((object)instance == (object)this)
			instance = null;
	}
}
