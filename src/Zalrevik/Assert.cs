/*
 * Guard helpers that throw ArgumentException carrying the given message when a value is null or a
 * condition is false.
 */
using System;

namespace Zalrevik {

    public static class Assert {

        public static void NotNull(object value, string message) {
            if (null == value) throw new ArgumentException(message);
        }

        public static void IsTrue(bool condition, string message) {
            if (!condition) throw new ArgumentException(message);
        }
    }

}
