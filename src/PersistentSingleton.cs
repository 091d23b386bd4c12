/*
 * Keeps one shared instance per component type T. Instance returns the cached object, else finds
 * one in the scene, else creates a hidden new GameObject carrying T. Awake claims the empty slot,
 * or destroys the duplicate's GameObject.
 */
using UnityEngine;
/// <summary>Singleton that finds or creates its instance</summary>
public class PersistentSingleton<T> : MonoBehaviour where T : Component
{
    static T _instance;
    /// <summary>get current instance</summary>
    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<T>();
                if (_instance == null)
                {
                    // With HideAndDontSave, the created object stays out of the hierarchy and is
                    // not saved with the scene.
                    _instance = new GameObject().AddComponent<T>();
                    _instance.gameObject.hideFlags = HideFlags.HideAndDontSave;
                }
            }
            return _instance;
        }
    }
    /// <summary>game start</summary>
    public virtual void Awake()
    {
        if (_instance == null)
            _instance = this as T;
        else if (_instance != this) DestroyImmediate(gameObject);
    }
}
