/*
 * Queries entities with a predicate: the first match, all matches, or all matches in sort order.
 */
using System;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public interface IQuerydslPredicateExecutor<T> {
        T FindOne(Predicate<T> criteria);

        IEnumerable<T> FindAll(Predicate<T> criteria);

        IEnumerable<T> FindAll(Predicate<T> criteria, Sort sort);
    }
}
