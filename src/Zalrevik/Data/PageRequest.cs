/*
 * Immutable paging request built through the Of factories. The page number is zero-based, because
 * the offset is the page number times the page size.
 */
using System;

namespace Zalrevik.Data {
    [Serializable]
    public class PageRequest : IPageable {
        public static PageRequest Of(int pageNo, int pageSize) {
            return Of(pageNo, pageSize, Sort.Unsorted());
        }

        public static PageRequest Of(int pageNo, int pageSize, Sort sort) {
            return new PageRequest(pageNo, pageSize, sort);
        }

        /// <summary>
        /// Sort.By requires at least one property name.
        /// </summary>
        public static PageRequest Of(int pageNo, int pageSize, Direction direction,
            params string[] properties) {
            return Of(pageNo, pageSize, Sort.By(direction, properties));
        }

        private int _pageNo;
        private int _pageSize;
        private Sort _sort;

        public int pageNo => _pageNo;

        public int pageSize => _pageSize;

        /// <summary>
        /// Multiplies as long so large pages cannot overflow int; page 3 with size 20 gives offset
        /// 60.
        /// </summary>
        public long offset => pageNo * (long)pageSize;

        public Sort sort => _sort;

        protected PageRequest(int pageNo, int pageSize, Sort sort)
        {
            Assert.NotNull(sort, "Sort must not be null!");

            _pageNo = pageNo;
            _pageSize = pageSize;
            _sort = sort;
        }

        public Util.Optional<IPageable> ToOptional() {
            return isPaged ? Util.Optional<IPageable>.Of(this) : Util.Optional<IPageable>.Empty();
        }

        /// <summary>
        /// Always true, so ToOptional always returns an optional holding this request.
        /// </summary>
        public bool isPaged => true;
    }
}
