using System.Collections.Generic;

namespace Zalrevik.Data {
    /// <summary>
    /// Adds sorting and paging to the CRUD repository.
    /// </summary>
    public interface IPagingAndSortingRepository<T,TID>:ICrudRepository<T,TID>,IRepository<T,TID> {
        /**
     * Returns all entities sorted by the given options.
     * 
     * @param sort
     * @return all entities sorted by the given options
     */
        IEnumerable<T> FindAll(Sort sort);

        /**
         * Returns a {@link Page} of entities.
         *
         * @param pageable
         * @return a page of entities
         */
        IPage<T> findAll(IPageable pageable);
    }
}
