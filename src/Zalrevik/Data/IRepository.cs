namespace Zalrevik.Data {
    /// <summary>
    /// Marker of a repository of entities T with ids TT; the factories read T and TT from it.
    /// </summary>
    public interface IRepository<T, TT> {
    }

    public interface IKeyValueRepository<T, TT> : IPagingAndSortingRepository<T, TT> {
    }

    public interface IPage<T> {
    }
}
