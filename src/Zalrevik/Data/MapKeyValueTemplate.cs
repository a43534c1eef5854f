/*
 * Key-value template backed by a dictionary keyed by entity id, with an optional listener notified
 * around each access. Before FindById, FindAll or Count, the listener can load data into the map
 * through a nested store view. After each write or delete, it receives the same view so it can
 * persist the map. Insert is an upsert, the same as Update. The view shares the template's
 * dictionary: SetAll writes entries keyed by each item's required id, and GetAll returns the map's
 * Values.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Zalrevik.Data {
    public class MapKeyValueTemplate : BasedKeyValueTemplate, IKeyValueOperations {
        /// <summary>
        /// Shared with DefaultMapKeyValueStore; entities of every type this template handles go
        /// into this one map.
        /// </summary>
        IDictionary _entityMap;
        private IKeyValueStore mapKeyValueStore;

        public MapKeyValueTemplate(IDictionary entityMap, IMappingContext mappingContext,
            IKeyValueOperationListener listener) {
            _entityMap = entityMap;
            this.mappingContext = mappingContext;
            this.listener = listener;

            // Created once, so the listener always receives this same view.
            mapKeyValueStore = new DefaultMapKeyValueStore(this);
        }

        /// <summary>
        /// No duplicate check is made, so an existing id is overwritten.
        /// </summary>
        public override T Insert<T>(object id, T entity) {
            return Update(id, entity);
        }

        public T Update<T>(object id, T entity) {
            // The map is written before the listener call, so OnAfterWrite already sees the new
            // entity.
            _entityMap[id] = entity;

            var keyspace = ResolveKeySpace(entity.GetType());

            listener?.OnAfterWrite(keyspace, entity.GetType(), mapKeyValueStore);

            return entity;
        }

        public T FindById<T>(object id) {
            var domainType = typeof(T);
            var keyspace = ResolveKeySpace(domainType);

            listener?.OnBeforeRead(keyspace, domainType, mapKeyValueStore);

            // An absent id gives null.
            return (T)(_entityMap.Contains(id) ? _entityMap[id] : null);
        }

        protected override ICollection GetStore() {
            return _entityMap;
        }

        public override IEnumerable<T> FindAll<T>() {
            var domainType = typeof(T);
            var keyspace = ResolveKeySpace(domainType);

            listener?.OnBeforeRead(keyspace, domainType, mapKeyValueStore);

            // Cast<T> is lazy, so values are converted only when the caller enumerates them.
            return _entityMap.Values.Cast<T>();
        }

        /// <summary>
        /// Declared with new, so a call made through a BasedKeyValueTemplate reference runs the
        /// base Count and skips the listener.
        /// </summary>
        public new long Count(Type domainType) {
            // Like the reads, lets the listener load the stored entries first.
            listener?.OnBeforeRead(ResolveKeySpace(domainType), domainType, mapKeyValueStore);
            return base.Count(domainType);
        }

        public void DeleteAll(Type type) {
            // Clears every entry whatever the type, and notifies the listener so the store is saved.
            _entityMap.Clear();
            listener?.OnAfterWrite(ResolveKeySpace(type), type, mapKeyValueStore);
        }

        /// <summary>
        /// Returns the removed value; when the id is absent it returns default and does not notify
        /// the listener.
        /// </summary>
        public T DeleteById<T>(object id, Type type) {
            if (_entityMap.Contains(id)) {
                var value = (T)_entityMap[id];
                _entityMap.Remove(id);
                var keyspace = ResolveKeySpace(type);
                listener?.OnAfterWrite(keyspace, type, mapKeyValueStore);
                return value;
            }

            return default;
        }
        
        /// <summary>
        /// Gives the listener bulk access to the outer map without exposing the template itself.
        /// </summary>
        private class DefaultMapKeyValueStore : IKeyValueStore {
            private readonly MapKeyValueTemplate _mapKeyValueTemplate;

            public DefaultMapKeyValueStore(MapKeyValueTemplate mapKeyValueTemplate) {
                _mapKeyValueTemplate = mapKeyValueTemplate;
            }

            /// <summary>
            /// Adds or overwrites entries; keys that are already in the map but not in data stay.
            /// </summary>
            public void SetAll(IEnumerable data) {
                foreach (var item in data) {
                    var id = _mapKeyValueTemplate.mappingContext.GetEntityInformation(item.GetType())
                        .GetRequiredId(item);
                    _mapKeyValueTemplate._entityMap[id] = item;
                }
            }

            public IEnumerable GetAll() {
                return _mapKeyValueTemplate._entityMap.Values;
            }
        }
    }
}
