using UnityEngine;

/// <summary>Circle Leap's name for the singleton that finds or creates its instance.</summary>
public class CLSingleton<T> : PersistentSingleton<T> where T : Component
{
}
