/*
 * Gives each MonoBehaviour type T one shared instance through Instance. The first read reuses a T
 * found in the loaded scenes, or else builds a GameObject named after T that survives scene loads.
 * After any T's OnDestroy runs, Instance returns null for the rest of the run.
 */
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
                if (s_IsDestroyed)
                {
                    return null;
                }
                if (s_Instance == null)
                {
                    s_Instance = UnityEngine.Object.FindObjectOfType(typeof(T)) as T;
                    if (s_Instance == null)
                    {
                        GameObject singletonObject = new GameObject(typeof(T).Name);
                        UnityEngine.Object.DontDestroyOnLoad(singletonObject);
                        s_Instance = singletonObject.AddComponent(typeof(T)) as T;
                    }
                }
                return s_Instance;
            }
        }

        protected virtual void OnDestroy()
        {
            if (s_Instance)
            {
                UnityEngine.Object.Destroy(s_Instance);
            }
            s_Instance = null;
            // This flag is only ever set to true, so Instance never recreates T once one has been
            // destroyed.
            s_IsDestroyed = true;
        }
    }
}
