/*
 * Builds a fresh EntityInformation for the given type on every call, with no caching.
 */
using System;


namespace Zalrevik.Data {
    public class MappingContext : IMappingContext {

        public IEntityInformation GetEntityInformation(Type entityClass) {
            return EntityInformation.From(entityClass);
        }
    }

}
