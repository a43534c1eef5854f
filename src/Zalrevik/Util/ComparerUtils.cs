/*
 * Non-generic comparers. ThenComparer asks the second comparer only when the first reports a tie,
 * and ComparableComparator casts its first argument to IComparable and compares it to the second.
 */
using System;
using System.Collections;
using Zalrevik;

namespace Zalrevik.Util {

    public static class ComparerUtils {
        public static IComparer ThenComparing(IComparer first, IComparer second) {
            return new ThenComparer(first, second);
        }
    }

    public class ThenComparer : IComparer {
        private IComparer first;
        private IComparer second;

        public ThenComparer(IComparer first, IComparer second) {
            this.first = first;
            this.second = second;
        }

        public int Compare(object o1, object o2) {
            int compare = this.first.Compare(o1, o2);
            // Sorting by length then alphabetically, "ab" against "cd" ties on length, so the
            // second comparer decides.
            if (compare == 0) {
                return this.second.Compare(o1, o2);
            }
            return compare;
        }
    }

    public class ComparableComparator : IComparer {
        public int Compare(object x, object y) {
            // A null x or one that does not implement IComparable throws; wrap this in
            // NullSafeComparator when nulls can occur.
            return ((IComparable)x).CompareTo(y);
        }
    }
}
