/*
 * Resolves entity metadata, such as id and keyspace, for a domain type.
 */
namespace Zalrevik.Data {
    public interface IMappingContext {

        IEntityInformation GetEntityInformation(System.Type domainType);
    }
}
