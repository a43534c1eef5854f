/*
 * Describes a page request: number, size, offset, sort, and whether paging applies.
 */
namespace Zalrevik.Data {
    public interface IPageable {
        int pageNo { get; }

        int pageSize { get; }

        long offset { get; }

        Sort sort { get; }

        Util.Optional<IPageable> ToOptional();

        bool isPaged { get; }
    }
}
