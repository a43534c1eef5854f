/*
 * Holds a copy of one page of content, its request, and a total element count.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Zalrevik.Util;

namespace Zalrevik.Data {
    public class Page<T> : IPage<T> {
        private readonly long _totalElements;
        private readonly IPageable _pageable;

        private readonly IList<T> _content = new List<T>();

        public Page(IList<T> content, IPageable pageable, long total) {
            Assert.NotNull(content, "Content must not be null!");
            Assert.NotNull(pageable, "Pageable must not be null!");

            foreach (var item in content) {
                _content.Add(item);
            }

            _pageable = pageable;

            // Corrects the total on the last page. With offset 20, pageSize 10 and 5 items, a
            // total of 100 stays 100, because 30 is not greater than 100. A total of 25 becomes 20
            // + 5 = 25. Empty content keeps the given total.
            _totalElements = pageable.ToOptional()
                .Filter(p => content.Count != 0)
                .Filter(p => p.offset + p.pageSize > total)
                .Map(p => p.offset + content.Count)
                .OrElse(total);
        }
    }
}
