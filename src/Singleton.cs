using UnityEngine;

/// <summary>
/// The scene's one T; when the scene holds none, the first use makes it on a new object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null)
				instance = FindObjectOfType<T>();
			if (instance == null)
				instance = new GameObject(typeof(T).Name).AddComponent<T>();
			return instance;
		}
	}

	public static bool Instantiated()
	{
		return instance != null || FindObjectOfType<T>() != null;
	}
}
