namespace Zalrevik.Data {
    /// <summary>
    /// Marker of a repository of entities T with ids TID; the factories read T and TID from it.
    /// </summary>
    public interface IRepository<T, TID> {
    }

    public interface IKeyValueRepository<T, TID> : IPagingAndSortingRepository<T, TID> {
    }

    public interface IPage<T> {
    }
}
