/*
 * Keeps the first awakened component of type T in a static Instance and removes later duplicates.
 */
using UnityEngine;

public class SingletonMonobehaviour<T> : MonoBehaviour where T : SingletonMonobehaviour<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        if (Instance != null && Instance != this)
        {
            // Removes only this component, not its GameObject; its OnDestroy leaves Instance
            // alone.
            Destroy(this);
            return;
        }

        Instance = (T)this;
    }

    protected virtual void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
