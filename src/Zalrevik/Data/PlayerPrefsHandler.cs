/*
 * Listener that stores each keyspace as one JSON array string in Unity PlayerPrefs. Before a read,
 * it parses the stored string into a list of the domain type and pushes the items into the
 * template's store. After a write, it serializes every entry the store holds and saves the result
 * under the keyspace. Errors are logged and rethrown on both paths.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrevik.Data {
    public class PlayerPrefsHandler : IKeyValueOperationListener {
        private static readonly string LOG_TAG = typeof(PlayerPrefsHandler).Name;

        public void OnBeforeRead(string keyspace, Type domainType, IKeyValueStore store) {
            // Builds a List of domainType at run time so LitJson can deserialize into the concrete
            // element type.
            Type type = typeof(List<>).MakeGenericType(domainType);
            
            var list = (IList)Activator.CreateInstance(type);

            try {
                // PlayerPrefs.GetString returns an empty string for a missing key, so the first
                // load finds nothing and logs the empty case.
                var storeValue = PlayerPrefs.GetString(keyspace);
                if (!string.IsNullOrWhiteSpace(storeValue)) {
                    var data = (IList)LitJson.JsonMapper.ToObject(storeValue, type);

                    foreach (var item in data) {
                        list.Add(item);
                    }

                    Debug.Log($"[{LOG_TAG}] load keySpace:{keyspace} domainType:{domainType} storeValue:{storeValue} count:{data.Count}");
                } else {
                    Debug.Log($"[{LOG_TAG}] load keySpace:{keyspace} domainType:{domainType} storeValue {storeValue} Empty.");
                }
            }
            catch (Exception e) {
                Debug.LogError($"[{LOG_TAG}] Load Error keySpace:{keyspace} domainType:{domainType}");
                Debug.LogException(e);
                // Rethrown like save errors, so no later write replaces the stored data that could
                // not be read.
                throw;
            }

            // With the map template's store, SetAll only adds or overwrites, so an empty list
            // leaves the map unchanged.
            store.SetAll(list);
        }

        public void OnAfterWrite(string keyspace, Type domainType, IKeyValueStore store) {
            try {
                // The whole store is rewritten on every write, not just the changed entity.
                var data = CollectionUtils.ToList(store.GetAll());
                var encodedData = LitJson.JsonMapper.ToJson(data);
                PlayerPrefs.SetString(keyspace, encodedData);
                Debug.Log($"[{LOG_TAG}] save keySpace:{keyspace}, count:{data.Count}, encodedData:{encodedData}");
            }
            catch (Exception e) {
                Debug.LogError($"[{LOG_TAG}] save Error keySpace:{keyspace} domainType:{domainType}");
                Debug.LogException(e);
                // Rethrown so a failed save reaches the caller.
                throw;
            }
        }
    }
}
