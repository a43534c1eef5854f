/*
 * Mutable query settings: sort, criteria, and paging by offset and row count. Offset and rows
 * default to -1 until they are assigned; sort and criteria default to null.
 */
namespace Zalrevik.Data {
    public class KeyValueQuery {
        private long _offset = -1L;
        private int _rows = -1;
        private Sort _sort;
        private object _criteria;

        public Sort sort {
            get => _sort;
            set => _sort = value;
        }

        public long offset {
            get => _offset;
            set => _offset = value;
        }

        public int rows {
            get => _rows;
            set => _rows = value;
        }

        public object criteria {
            get => _criteria;
            set => _criteria = value;
        }
    }
}
