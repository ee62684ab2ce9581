using UnityEngine;

namespace meldefen
{
    /// <summary>
    /// Finds a game system in the scene, or creates it on a new GameObject when the scene holds none.
    /// </summary>
    public static class SystemLocator
    {
        public static T Get<T>(ref T cache) where T : Component
        {
            if (cache == null) cache = Object.FindObjectOfType<T>();
            if (cache == null) cache = new GameObject(typeof(T).Name).AddComponent<T>();
            return cache;
        }
    }
}
