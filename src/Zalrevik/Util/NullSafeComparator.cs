/*
 * Wraps a comparer so that nulls sort at one end: before every other value when nullsLow is true,
 * after them otherwise. Non-null pairs go to the wrapped comparer, which the constructor requires.
 */
using System.Collections;
using Zalrevik;

namespace Zalrevik.Util {
    public class NullSafeComparator : IComparer {
        private IComparer nonNullComparator;
        private bool nullsLow;

        public NullSafeComparator(IComparer nonNullComparator, bool nullsLow = false) {
            Assert.NotNull(nonNullComparator, "Non-null Comparator is required");
            this.nonNullComparator = nonNullComparator;
            this.nullsLow = nullsLow;
        }

        public int Compare(object o1, object o2) {
            // A reference check, so two nulls or the same instance give 0 without calling the
            // wrapped comparer.
            if (o1 == o2) {
                return 0;
            }
            if (o1 == null) {
                // With the default nullsLow false, Compare(null, "a") returns 1, placing null
                // after "a".
                return (this.nullsLow ? -1 : 1);
            } else if (o2 == null) {
                return (this.nullsLow ? 1 : -1);
            }
            return this.nonNullComparator.Compare(o1, o2);
        }

        public override string ToString() {
            return "NullSafeComparator: non-null comparator [" + this.nonNullComparator + "]; " +
                   (this.nullsLow ? "nulls low" : "nulls high");
        }
    }
}
