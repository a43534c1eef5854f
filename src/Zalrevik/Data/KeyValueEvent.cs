/*
 * Immutable record of a key-value change: the event kind, key, keyspace, domain type, the entity
 * as payload and an optional existing value. EnumerableValueTemplate builds one event before
 * adding an entity to its list and one after.
 */
namespace Zalrevik.Data {
    public enum KeyValueEventType {
        BeforeInsert,
        AfterInsert,
    }

    public class KeyValueEvent {
        /// <summary>
        /// Every field is readonly and set only in the constructor, so an event never changes after
        /// it is built.
        /// </summary>
        private readonly KeyValueEventType _eventType;
        private readonly object _key;
        private readonly string _keyspace;
        private readonly System.Type _domainType;
        private readonly object _payload;
        /// <summary>
        /// Null for both insert events, because neither factory passes a value for it.
        /// </summary>
        private readonly object _existing;

        public KeyValueEvent(KeyValueEventType eventType, object key, string keyspace, System.Type domainType,
            object payload = null, object existing = null) {
            _eventType = eventType;
            _key = key;
            _keyspace = keyspace;
            _domainType = domainType;
            _payload = payload;
            _existing = existing;
        }

        /// <summary>
        /// T only types the entity argument; the entity is stored as object.
        /// </summary>
        public static KeyValueEvent BeforeInsert<T>(object key, string keyspace, System.Type domainType, T entity) {
            return new KeyValueEvent(KeyValueEventType.BeforeInsert, key, keyspace, domainType, entity);
        }

        public static KeyValueEvent AfterInsert<T>(object key, string keyspace, System.Type domainType, T entity) {
            return new KeyValueEvent(KeyValueEventType.AfterInsert, key, keyspace, domainType, entity);
        }

        public KeyValueEventType eventType => _eventType;

        public object key => _key;

        public string keyspace => _keyspace;

        public System.Type domainType => _domainType;

        public object payload => _payload;

        public object existing => _existing;
    }
}
