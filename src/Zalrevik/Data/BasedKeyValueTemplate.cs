/*
 * Abstract base for key-value templates. Subclasses supply the backing collection, insert by id
 * and typed FindAll, while this class derives ids and keyspaces through the mapping context,
 * counts the store and sorts FindAll results. A Sort becomes one comparer: each order gets a
 * SpelSort, reversed for DESC, and the comparers are chained with ComparerUtils.ThenComparing.
 * mappingContext must be set before any Insert or keyspace lookup.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Zalrevik.Util;

namespace Zalrevik.Data {
    public abstract class BasedKeyValueTemplate {
        protected IMappingContext mappingContext { get; set; }
        protected IKeyValueOperationListener listener { get; set; }

        protected abstract ICollection GetStore();

        public abstract T Insert<T>(object id, T entity);

        /// <summary>
        /// Ignores domainType and counts every element in the store, whatever its type.
        /// </summary>
        public long Count(Type domainType) {
            return GetStore().Count;
        }

        /// <summary>
        /// Takes the id from the entity's runtime type through the mapping context, then hands off
        /// to the subclass Insert.
        /// </summary>
        public T Insert<T>(T entity) {
            var id = mappingContext.GetEntityInformation(entity.GetType()).GetRequiredId(entity);
            return Insert(id, entity);
        }

        public abstract IEnumerable<T> FindAll<T>();

        /// <summary>
        /// Copies the results into a new list before sorting; with an unsorted Sort the subclass
        /// order is kept.
        /// </summary>
        public IEnumerable<T> FindAll<T>(Sort sort, Type type) {
            var comparer = ResolveSortComparator(sort, type);
            
            var results = FindAll<T>().ToList();

            if (comparer != null) {
                results.Sort(new GenericComparer<T>(comparer));
            }

            return results;
        }
        
        protected string ResolveKeySpace(Type type) {
            return mappingContext.GetEntityInformation(type).GetKeySpace();
        }
        
        protected IComparer ResolveSortComparator(Sort sort, Type type) {
            // Null tells FindAll to skip sorting.
            if (sort.IsUnsorted()) {
                return null;
            }

            var spelSortOptional = Optional<IComparer>.Empty();

            foreach (var order in sort) {
                var spelSort = new SpelSort(type, order.property);

                if (Direction.DESC.Equals(order.direction)) {
                    spelSort.Desc();
                }

                if (!spelSortOptional.IsPresent()) {
                    spelSortOptional = Optional<IComparer>.Of(spelSort);
                } else {
                    spelSortOptional = spelSortOptional.Map<IComparer>(it => ComparerUtils.ThenComparing(it, spelSort));
                }
            }

            // A sorted Sort has at least one order, so by this point the optional has been filled
            // and this throw does not occur.
            return spelSortOptional.OrElseThrow(() =>
                new ArgumentException("No sort definitions have been added to this CompoundComparator to compare"));
        }
    }
}
