/*
 * Orders objects by one public property found by name at construction. Compare reads that property
 * from both objects, puts null before any value, and negates the result once Desc() has run on the
 * same instance.
 */
using System;
using System.Collections;
using System.Reflection;

namespace Zalrevik.Data {
    /// <summary>
    /// Compares entities by a named property, nulls first; Desc() reverses the order.
    /// </summary>
    public class SpelSort : IComparer {
        private readonly PropertyInfo _property;
        private bool _asc = true;

        public SpelSort(Type type, string property) {
            _property = type.GetProperty(property);
            if (_property == null) {
                throw new ArgumentException(string.Format("No property {0} found on {1}!", property, type));
            }
        }

        public SpelSort Desc() {
            _asc = false;
            return this;
        }

        public int Compare(object x, object y) {
            // Only x's value is cast, so it must implement IComparable and must accept y's value
            // in CompareTo.
            var a = (IComparable)_property.GetValue(x);
            var b = _property.GetValue(y);
            int result = a == null ? (b == null ? 0 : -1) : (b == null ? 1 : a.CompareTo(b));
            return _asc ? result : -result;
        }
    }
}
