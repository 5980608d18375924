using UnityEngine;

namespace Scripts.Utilities
{
    /// <summary>
    /// Gives the live instance of T: the active one in the scene, else a new GameObject named after
    /// T with T added. Nothing is cached, so a scene loaded anew is always the one reached.
    /// </summary>
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        public static T Instance
        {
            get
            {
                T instance = FindObjectOfType<T>();
                return instance != null ? instance : new GameObject(typeof(T).Name).AddComponent<T>();
            }
        }
    }
}
