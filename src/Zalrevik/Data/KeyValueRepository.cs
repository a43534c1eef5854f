/*
 * Generic repository that turns entity-level calls into IKeyValueOperations calls, using
 * IEntityInformation to get ids and the domain type. Both properties must be set before any other
 * call, and AfterPropertiesSet asserts this. Save picks update or insert from IsNew, deletes
 * resolve the id and pass it on, predicate queries load every entity and filter in memory, and
 * paging sorts everything before skipping and taking.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalrevik.Data {
    public class KeyValueRepository<T, TID> : IKeyValueRepository<T, TID> {
        private IEntityInformation _entityInformation;
        private IKeyValueOperations _operations;

        public IEntityInformation entityInformation {
            get => _entityInformation;
            set => _entityInformation = value;
        }

        public IKeyValueOperations operations {
            get => _operations;
            set => _operations = value;
        }

        /// <summary>
        /// Asserts that both collaborators are assigned; call it after setting the properties.
        /// </summary>
        public void AfterPropertiesSet() {
            Assert.NotNull(_entityInformation, "EntityInformation must not be null!");
            Assert.NotNull(_operations, "KeyValueOperations must not be null!");
        }

        /// <summary>
        /// Entities that are not new go to Update and new ones to Insert; MapKeyValueTemplate
        /// writes the map in both cases, while EnumerableValueTemplate throws on Insert when the id
        /// already exists.
        /// </summary>
        public S Save<S>(S entity) where S : T {
            Assert.NotNull(entity, $"Entity must not be null!{entityInformation.GetJavaType()}");

            // Unboxing to TID throws InvalidCastException when the returned id is not of type TID.
            var id = (TID)_entityInformation.GetRequiredId(entity);

            if (!_entityInformation.IsNew(entity)) {
                return _operations.Update(id, entity);
            }

            return _operations.Insert(id, entity);
        }

        /// <summary>
        /// Saves one entity at a time, so an exception partway through leaves the earlier entities
        /// saved.
        /// </summary>
        public IEnumerable<S> SaveAll<S>(IEnumerable<S> entities) where S : T {
            var ret = new List<S>();
            foreach (var entity in entities) {
                ret.Add(Save(entity));
            }

            return ret;
        }

        public bool ExistsById(TID id) {
            return FindById(id) != null;
        }

        public IEnumerable<T> FindAll() {
            return operations.FindAll<T>();
        }

        public T FindById(TID id) {
            // For a non-nullable value-type TID this comparison is always false, so only reference
            // or nullable ids can hit the throw.
            if (id == null) {
                throw new ArgumentException("The given id must not be null!");
            }

            return _operations.FindById<T>(id);
        }

        public void Delete(T entity) {
            DeleteById((TID)entityInformation.GetRequiredId(entity));
        }

        public void DeleteById(TID id) {
            operations.DeleteById<T>(id, entityInformation.GetJavaType());
        }

        public void DeleteAll() {
            operations.DeleteAll(entityInformation.GetJavaType());
        }

        public void DeleteAll<S>(IEnumerable<S> entities) where S : T {
            foreach (var entity in entities) {
                Delete(entity);
            }
        }

        public long Count() {
            return operations.Count(entityInformation.GetJavaType());
        }

        /// <summary>
        /// Scans in store order and returns the first match, or default when none matches.
        /// </summary>
        public T FindOne(Predicate<T> criteria) {
            foreach (var item in FindAll()) {
                if (criteria(item)) {
                    return item;
                }
            }

            return default;
        }

        public IEnumerable<T> FindAll(Predicate<T> criteria) {
            var list = new List<T>();
            foreach (var item in FindAll()) {
                if (criteria(item)) {
                    list.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Filters after sorting, so the matches keep the sort order.
        /// </summary>
        public IEnumerable<T> FindAll(Predicate<T> criteria, Sort sort) {
            var list = new List<T>();
            foreach (var item in FindAll(sort)) {
                if (criteria(item)) {
                    list.Add(item);
                }
            }

            return list;
        }

        public IEnumerable<T> FindAll(Sort sort) {
            return operations.FindAll<T>(sort, entityInformation.GetJavaType());
        }

        /// <summary>
        /// Returns the requested slice of the sorted store as the page content, with the store count
        /// as total.
        /// </summary>
        public IPage<T> findAll(IPageable pageable) {
            // Example: pageNo 2 with pageSize 10 gives offset 20, so items 20 to 29 of the sorted
            // list form the content. The total passed in is the count of the whole store.
            return new Page<T>(FindAll(pageable.sort).Skip((int)pageable.offset).Take(pageable.pageSize).ToList(), pageable,
                operations.Count(entityInformation.GetJavaType()));
        }
    }
}
