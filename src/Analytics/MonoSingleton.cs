using System;
using UnityEngine;

namespace Analytics
{
    public class MonoSingleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T s_Instance;

        private static bool s_IsDestroyed;

        public static T Instance
        {
            get
            {
                // Once any instance has been destroyed, the getter returns null from then on
                // instead of finding or creating one.
                if (MonoSingleton<T>.s_IsDestroyed)
                {
                    return (T)((object)null);
                }
                if (MonoSingleton<T>.s_Instance == null)
                {
                    MonoSingleton<T>.s_Instance = (UnityEngine.Object.FindObjectOfType(typeof(T)) as T);
                    if (MonoSingleton<T>.s_Instance == null)
                    {
                        // No instance in the scene, so one is created on a new object that
                        // survives scene loads.
                        GameObject gameObject = new GameObject(typeof(T).Name);
                        UnityEngine.Object.DontDestroyOnLoad(gameObject);
                        MonoSingleton<T>.s_Instance = (gameObject.AddComponent(typeof(T)) as T);
                    }
                }
                return MonoSingleton<T>.s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if (MonoSingleton<T>.s_Instance)
            {
                // Destroys the stored component, which is not necessarily the one whose OnDestroy
                // is running.
                UnityEngine.Object.Destroy(MonoSingleton<T>.s_Instance);
            }
            MonoSingleton<T>.s_Instance = (T)((object)null);
            MonoSingleton<T>.s_IsDestroyed = true;
        }
    }
}
