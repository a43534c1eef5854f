/*
 * Repository contracts, plus the metadata and listener interfaces the key-value layer relies on.
 * It covers a read-only repository, a CRUD repository, a repository factory, per-type entity
 * information, and a listener called around reads and writes.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public interface IReadonlyRepository<T,TID>:IRepository<T,TID> {
        
        bool ExistsById(TID id);

        IEnumerable<T> FindAll();

        T FindById(TID id);
        
    }

    public interface ICrudRepository<T,TID>:IRepository<T,TID> {
        
        //Save a entity.
        S Save<S>(S entity) where S : T;  

        
        IEnumerable<S> SaveAll<S>(IEnumerable<S> entities) where S : T;

        bool ExistsById(TID id);

        T FindById(TID id);

        IEnumerable<T> FindAll();

        void Delete(T entity);

        void DeleteAll();

        void DeleteAll<S>(IEnumerable<S> entities) where S:T;
        
        long Count();

    }
    
    public interface IRepositoryFactory {
        T GetRepository<T>();
    }
    
    /// <summary>
    /// Metadata for one entity type: templates and repositories key inserts and deletes with
    /// GetRequiredId, and list lookups compare ids from GetId.
    /// </summary>
    public interface IEntityInformation {
        
        System.Type GetJavaType();
        
        bool IsNew(object value);
        
        object GetId(object value);
        
        object GetRequiredId(object value);

        System.Type GetIdType();

        string GetKeySpace();
    }

    /// <summary>
    /// MapKeyValueTemplate calls this before each read and after each write, passing a store view
    /// over its entries.
    /// </summary>
    public interface IKeyValueOperationListener {
        
        void OnBeforeRead(string keyspace, System.Type domainType, IKeyValueStore store);
        
        void OnAfterWrite(string keyspace,System.Type domainType, IKeyValueStore store);
    }
}
