/*
 * Storage operations a repository calls on a template: insert, update, find, count, and delete by
 * id or type, plus sorted FindAll. Both templates in this code implement it.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public interface IKeyValueOperations {
        T Insert<T>(T entity);
        T Insert<T>(object id, T entity);
        T Update<T>(object id, T entity);
        T FindById<T>(object id);
        IEnumerable<T> FindAll<T>();
        void DeleteAll(Type type);
        IEnumerable<T> FindAll<T>(Sort sort, Type type);
        long Count(Type type);
        T DeleteById<T>(object id, Type type);
    }
}
