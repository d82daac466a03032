using UnityEngine;

/// <summary>
/// Base of the managers: one instance of T, found in the scene or made on first use, and kept
/// across scene loads. DataManager.Instance and Singleton&lt;DataManager&gt;.Instance are the same object.
/// </summary>
public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = (T)Object.FindObjectOfType(typeof(T));
                if (instance == null)
                {
                    GameObject tObject = new GameObject(typeof(T).Name);
                    DontDestroyOnLoad(tObject);
                    instance = tObject.AddComponent<T>();
                }
            }
            return instance;
        }
    }
}
