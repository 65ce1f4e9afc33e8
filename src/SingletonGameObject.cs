using UnityEngine;

/// <summary>
/// A component of which the game keeps one instance, reached through Instance. The first access
/// takes the one already in the scene or makes a GameObject of its own for it; either way the
/// object survives scene loads and Init runs once. DeInit runs when that instance is destroyed.
/// </summary>
public abstract class SingletonGameObject<T> : MonoBehaviour where T : SingletonGameObject<T>
{
    protected static T s_instance;

    public static T Instance
    {
        get
        {
            if (s_instance == null)
            {
                T instance = FindObjectOfType<T>();
                if (instance == null)
                {
                    // Awake runs inside AddComponent and may already register the new instance.
                    instance = new GameObject(typeof(T).Name).AddComponent<T>();
                }
                if (s_instance == null)
                {
                    s_instance = instance;
                    DontDestroyOnLoad(instance.gameObject);
                    instance.Init();
                }
            }
            return s_instance;
        }
    }

    /// <summary>
    /// A subclass that declares its own Awake replaces this one, as the engine calls only the
    /// most derived Awake; Instance then registers it on first access instead. A scene loaded
    /// again brings a copy of a scene's singleton: the copy removes itself at once, before it
    /// starts, and the instance kept from before goes on.
    /// </summary>
    private void Awake()
    {
        if (s_instance == null)
        {
            s_instance = (T)this;
            DontDestroyOnLoad(gameObject);
            Init();
        }
        else if (s_instance != this)
        {
            DestroyImmediate(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (s_instance == this)
        {
            DeInit();
            s_instance = null;
        }
    }

    protected virtual void Init()
    {
    }

    protected virtual void DeInit()
    {
    }
}
