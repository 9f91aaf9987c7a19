// Stand-in for the games-services plugin's singleton base: one instance of T on its own object,
// made on first use and kept across scene loads.
using UnityEngine;

public class SA_Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	static T own_instance;

	public static T instance
	{
		get
		{
			if (own_instance == null)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				own_instance = go.AddComponent<T>();
			}
			return own_instance;
		}
	}
}
