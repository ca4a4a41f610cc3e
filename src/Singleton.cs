using UnityEngine;

/// <summary>
/// One live instance per type, kept across scene loads. The newest instance wins: when a scene
/// brings its own (with the scene's settings), the older one's object is destroyed at once, so it
/// saves its state in OnDestroy before the new one loads it in Start. A type the new scene does not
/// place keeps its surviving instance.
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
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                instance = new GameObject(typeof(T).Name).AddComponent<T>();
            }

            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (instance != null && instance != this)
        {
            DestroyImmediate(instance.gameObject);
        }

        instance = this as T;
        DontDestroyOnLoad(gameObject);
    }
}
