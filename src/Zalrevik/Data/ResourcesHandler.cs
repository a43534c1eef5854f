/*
 * Listener with empty read and write hooks, so nothing is loaded before reads or saved after
 * writes.
 */
using System;
using UnityEngine;

namespace Zalrevik.Data {
    public class ResourcesHandler : IKeyValueOperationListener {
        public void OnBeforeRead(string keyspace, Type domainType, IKeyValueStore store) {
        }

        public void OnAfterWrite(string keyspace, Type domainType, IKeyValueStore store) {
        }
    }
}
