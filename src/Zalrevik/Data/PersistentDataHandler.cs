/*
 * Listener whose read hook only resolves entity information for the domain type and whose write
 * hook does nothing.
 */
using System;
using UnityEngine;

namespace Zalrevik.Data {
    public class PersistentDataHandler : IKeyValueOperationListener {
        public void OnBeforeRead(string keyspace, Type domainType, IKeyValueStore store) {
            var metadata = EntityInformation.From(domainType);
        }

        public void OnAfterWrite(string keyspace, Type domainType, IKeyValueStore store) {
        }
    }
}
