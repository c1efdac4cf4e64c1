using UnityEngine;

/// <summary>
/// Gives the one T in the scene through Instance; it is looked up again once the one found is gone.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : MonoBehaviour
{
	static T instance;

	public static T Instance {
		get {
			if (!instance) {
				instance = (T)FindObjectOfType (typeof(T));
			}
			return instance;
		}
	}
}
