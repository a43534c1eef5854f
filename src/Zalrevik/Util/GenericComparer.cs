/*
 * Adapts a non-generic IComparer to IComparer<T> by passing both arguments, boxed when T is a
 * value type, to the wrapped comparer.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Util {
    public class GenericComparer<T> : IComparer<T> {

        private IComparer _comparer;

        public GenericComparer(IComparer comparer) {
            _comparer = comparer;
        }

        public int Compare(T x, T y) {
            return _comparer.Compare(x, y);
        }
    }
}
