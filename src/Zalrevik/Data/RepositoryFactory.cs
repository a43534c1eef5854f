/*
 * Creates repositories from their type: FindMetadata reads the entity and id types from the
 * IRepository<,> interface the type implements, and GetRepository instantiates it with its
 * parameterless constructor. When the type is assignable to KeyValueRepository<entity, id>, it
 * receives, through its operations and entityInformation properties, a MapKeyValueTemplate over a
 * new Dictionary<id, entity> and the entity's information. A PlayerPrefsHandler listener is
 * attached when the type carries PlayerPrefsRepositoryBean; other repository types are returned as
 * constructed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;



namespace Zalrevik.Data {

    public class RepositoryMetadata {
        public Type idType;
        public Type domainType;
        public Type repositoryInterface;
    }

    public class DefaultRepositoryFactory : IRepositoryFactory {

        private IMappingContext mappingContext = new MappingContext();

        #region IRepositoryFactory

        public T GetRepository<T>() {
            Type repositoryInterface = typeof(T);
            RepositoryMetadata metadata = FindMetadata(repositoryInterface);
            // T must be a concrete type with a public parameterless constructor.
            T repository = (T)Activator.CreateInstance(repositoryInterface);

            // If T implements no IRepository<,>, the metadata types are null and MakeGenericType
            // throws here.
            var keyValueRepositoryType = typeof(KeyValueRepository<,>).MakeGenericType(metadata.domainType, metadata.idType);
            var entityInformation = mappingContext.GetEntityInformation(metadata.domainType);
            var isKeyValueRepository = keyValueRepositoryType.IsAssignableFrom(repositoryInterface);

            if (isKeyValueRepository) {

                bool isPlayerPrefsRepositoryBean = repositoryInterface.GetCustomAttribute<PlayerPrefsRepositoryBean>() != null;

                // Stays null when the attribute is absent, so the template gets no listener.
                IKeyValueOperationListener playerPrefsHandler = null;
                if (isPlayerPrefsRepositoryBean) {
                    playerPrefsHandler = new PlayerPrefsHandler();
                }

                var typeOfDict = typeof(Dictionary<,>).MakeGenericType(metadata.idType, metadata.domainType);
                // Each call creates its own dictionary, so two repositories obtained separately do
                // not share in-memory entities.
                var mapOperations = new MapKeyValueTemplate((IDictionary)Activator.CreateInstance(typeOfDict), mappingContext, playerPrefsHandler);


                // Both properties are found by name, so the repository type must declare public,
                // settable properties named operations and entityInformation.
                repositoryInterface.GetProperty("operations").SetValue(repository, mapOperations);
                repositoryInterface.GetProperty("entityInformation").SetValue(repository, entityInformation);

            }

            return repository;
        }

        #endregion

        // Find MetaData from repo interface, 
        // ex: Repo extends KeyValueRepository<Stage,int>, 
        // KeyValueRepository extends IRepo<Stage,int>
        private RepositoryMetadata FindMetadata(Type repoInterface) {
            Type irepoIF = typeof(IRepository<,>);

            Type refEntity = null;
            Type refID = null;
            // Namespace plus Name includes the arity suffix but not the type arguments, so any
            // closed IRepository<X, Y> matches. Entity is argument 0 and id is argument 1; with
            // several matches the last one found wins.
            foreach (Type item in repoInterface.GetInterfaces()) {

                // 使用 Full Qualified 方式，来比较两个 Type 是否同一
                if (item.Namespace + item.Name != irepoIF.Namespace + irepoIF.Name) continue;

                var genericArgs = item.GetGenericArguments();
                refEntity = genericArgs[0];
                refID = genericArgs[1];
            }
            var repositoryMetadata = new RepositoryMetadata();
            repositoryMetadata.idType = refID;
            repositoryMetadata.domainType = refEntity;
            repositoryMetadata.repositoryInterface = repoInterface;
            return repositoryMetadata;
        }
    }
}
