using UnityEngine;

/// <summary>
/// Template version for a generic singletong class.
/// Put into C# script of its own!
/// </summary>
public class SingeltonBase<T> : MonoBehaviour where T : Component
{

    /// <summary>
    /// The instance.
    /// </summary>
    private static T _instance;

    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance
    {
        get
        {
            // An existing T in the scene is used first. Only if there is none is a hidden
            // GameObject created, and that object is never saved.
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject singleton = new GameObject();
                    singleton.hideFlags = HideFlags.HideAndDontSave;
                    _instance = singleton.AddComponent(typeof(T)) as T;
                }
            }

            return _instance;
        }
    }

    /// <summary>
    /// Keeps the instance across scene loads. If another instance is already registered, this whole
    /// GameObject is destroyed. Overrides must call base.Awake.
    /// </summary>
    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }


}
