/*
 * Key-value template backed by a caller-supplied list, where each lookup scans every element and
 * compares ids read through the mapping context. Insert rejects an id that is already present,
 * Update replaces or appends, and deletes remove the element that was found. There is no listener
 * and PublishEvent has an empty body, so the list is the only state. FindAll<T> casts the list
 * itself to IEnumerable<T>, so the list passed in must already be a collection of T.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public class EnumerableValueTemplate : BasedKeyValueTemplate, IKeyValueOperations {

        IList _entityValues;

        public EnumerableValueTemplate(IList entityValues, IMappingContext mappingContext) {
            this._entityValues = entityValues;
            this.mappingContext = mappingContext;
        }

        public override T Insert<T>(object id, T entity) {
            // Existence is checked with a full scan, so each insert costs one pass over the list.
            if (ExistsById<T>(id)) {
                throw new Exception($"Cannot insert existing object with id {id}!. Please use update.");
            }

            var keyspace = ResolveKeySpace(entity.GetType());

            PublishEvent(KeyValueEvent.BeforeInsert<T>(id, keyspace, entity.GetType(), entity));

            _entityValues.Add(entity);

            PublishEvent(KeyValueEvent.AfterInsert<T>(id, keyspace, entity.GetType(), entity));

            return entity;
        }

        private bool ExistsById<T>(object id) {
            return FindById<T>(id) != null;
        }

        public T Update<T>(object id, T objectToUpdate) {
            // Replaces the stored copy with the same id in place; an unknown id is appended.
            var index = _entityValues.IndexOf(FindById<T>(id));
            if (index >= 0) {
                _entityValues[index] = objectToUpdate;
            } else {
                _entityValues.Add(objectToUpdate);
            }
            return objectToUpdate;
        }

        /// <summary>
        /// Returns the first element whose id equals the given one, or default when nothing
        /// matches; a null id throws because Equals is called on it.
        /// </summary>
        public T FindById<T>(object id) {
            var entityInformation = mappingContext.GetEntityInformation(typeof(T));
            var results = FindAll<T>();
            foreach (var result in results) {
                if (id.Equals(entityInformation.GetId(result))) {
                    return result;
                }
            }

            return default;
        }

        public IEnumerable FindAll() {
            return _entityValues;
        }

        public override IEnumerable<T> FindAll<T>() {
            // A direct cast, not a conversion, so it throws unless the list object itself
            // implements IEnumerable<T>.
            return (IEnumerable<T>)_entityValues;
        }

        /// <summary>
        /// Ignores type and empties the whole list.
        /// </summary>
        public void DeleteAll(Type type) {
            if (_entityValues is IList list) {
                list.Clear();
            } else if (_entityValues is IDictionary dic) {
                dic.Clear();
            }
        }

        /// <summary>
        /// Returns the removed element, or default when no element has the id.
        /// </summary>
        public T DeleteById<T>(object id, Type type) {
            var result = FindById<T>(id);
            if (result != null) {
                _entityValues.Remove(result);
            }

            return result;
        }

        protected override ICollection GetStore() {
            return _entityValues;
        }

        private void PublishEvent(KeyValueEvent evt) {
        }
    }
}
