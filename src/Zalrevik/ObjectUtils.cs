/*
 * Equality and string helpers that tolerate null. NullSafeEquals treats two nulls as equal and
 * compares two arrays through EqualsArray, which calls back into NullSafeEquals for each element,
 * so nested arrays compare by content. NullSafeToString returns strings and primitives as they
 * are, other enumerables in bracketed form via CollectionUtils.ToString, and anything else through
 * ToString.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrevik {

    public static class ObjectUtils {


        public static bool NullSafeEquals(object o1, object o2) {
            if (o1 == null && o2 == null) {
                return true;
            }
            if (o1 == null || o2 == null) {
                return false;
            }
            // Element-wise comparison happens only when both are arrays. An int[] {1} and an
            // object[] {1} are equal here, since both elements box to the int 1.
            if (o1.GetType().IsArray && o2.GetType().IsArray) {
                return EqualsArray((Array)o1, (Array)o2);
            } else {
                return o1.Equals(o2);
            }
        }

        public static bool EqualsArray(Array first, Array second) {
            if (first == null && second == null) {
                return true;
            }
            if (first == null || second == null) {
                return false;
            }
            // Arrays of different lengths are unequal without comparing any elements.
            if (first.Length != second.Length) {
                return false;
            }

            for (int i = 0; i < first.Length; i++) {
                if (!NullSafeEquals(first.GetValue(i), second.GetValue(i))) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Text returned for a null object when defaultIfNull is true; otherwise null is returned.
        /// </summary>
        private static string NULL_STR = "null";

        public static string NullSafeToString(this object obj, bool defaultIfNull = true) {

            if (obj == null) {
                return defaultIfNull ? NULL_STR : null;
            }
            string str;
            // Strings are checked before IEnumerable because a string is enumerable and would
            // otherwise render as its characters, for example [a,b].
            if ((str = obj as string) != null) {
                return str;
            }

            if (obj.GetType().IsPrimitive) {
                return obj.ToString();
            }

            IEnumerable ie;
            if ((ie = obj as IEnumerable) != null) {

                return CollectionUtils.ToString(ie);
            }

            return obj.ToString();
        }

        public static string ToStringReflection(this object obj) {
            ReflectionToStringBuilder builder = new ReflectionToStringBuilder(obj);
            builder.Build();
            return builder.ToString();
        }

    }

}
