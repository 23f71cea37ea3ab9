/*
 * Maps keys to prefab game objects, taking each prefab's key from a component of type T on it.
 * Recreate rebuilds the whole map from a list. Get looks up a key, and InstantiatePrefab creates a
 * copy of the prefab found for that key. Dump logs every key.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace VisitFarmNs
{
    /// <summary>
    /// Cache of prefabs. Used to cache templete prefabs and definitions
    /// </summary>
    public class PrefabsCache<U>
    {
        Dictionary<U, GameObject> cache = new Dictionary<U, GameObject> ();
        #region public methods

        /// <summary>
        /// Recreates the cache of prefabs on base of input list
        /// </summary>
        /// <param name="source">Source.</param>
        public void Recreate<T>(List<GameObject> source) where T : MonoBehaviour, IHasKeyField<U>
        {
            // Cleared first, so a null or empty list leaves the cache empty instead of keeping old
            // entries.
            cache.Clear();
            if(source == null || source.Count == 0)
            {
                return;
            }
            int count = source.Count;
            GameObject curObject = null;
            T component = default(T);
            for(int i = 0; i < count; i++)
            {
                curObject = source[i];
                // Null entries and objects lacking T are logged and skipped, so the cache can hold
                // fewer entries than the list.
                if(curObject == null)
                {
                    Debug.LogError("Developer error! List of prefabs contains the reference to invalid gameobject");
                    continue;
                }
                component = curObject.GetComponent<T>();
                if(component == null)
                {
                    Debug.LogError("Developer error! List of prefabs contains the reference to object without component " + typeof(T));
                    continue;
                }
                // Indexer assignment means a later prefab with the same key replaces the earlier
                // one instead of throwing.
                cache[component.Key] = curObject;
            }
        }

        /// <summary>
        /// Contains the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        bool Contains(U key)
        {
            return cache.ContainsKey(key);
        }

        /// <summary>
        /// Get the prefab with the specified key.
        /// </summary>
        /// <param name="key">Key.</param>
        public GameObject Get(U key)
        {
            GameObject result = null;
            cache.TryGetValue(key, out result);
            return result;
        }

        protected GameObject InstantiatePrefab(U key)
        {
            // With no prefab for the key this logs an error and returns null; otherwise it returns
            // a fresh instance.
            GameObject prefab = Get(key);
            GameObject result = null;
            if(prefab == null)
            {
                Debug.LogError("No prefab for key " + key.ToString());
                return result;
            }
            result = GameObject.Instantiate(prefab) as GameObject;
            
            return result;
        }

        public void Dump()
        {
            var sb = new StringBuilder();
            sb.AppendFormat("------------------------------------------- PrefabsCache contains {0}: \n", cache.Count);
            foreach(var key in cache.Keys)
            {
                sb.AppendFormat("Key '{0}' \n", key);
            }
            sb.Append("---");
            Debug.Log(sb.ToString());
        }
        #endregion
    }
}
