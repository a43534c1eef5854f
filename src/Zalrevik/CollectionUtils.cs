/*
 * Static helpers over generic and non-generic collections: shuffling, bulk adding, conversion to
 * arrays and lists, searching, projecting into lists and dictionaries, and rendering as bracketed
 * text. Array conversion passes each element through ConvertUtils.ConvertTo, and IndexOf compares
 * with ObjectUtils.NullSafeEquals, so arrays match by content. Many methods return null or do
 * nothing on a null source, but the ToMap overloads, ToList<T>, FindIndex and the dictionary
 * ToString have no null check.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Zalrevik;
using Object = System.Object;
using Util = Zalrevik.Util;

namespace Zalrevik {


    public static class CollectionUtils {




        private const int INSERTIONSORT_THRESHOLD = 5;



        /// <summary>
        /// Fisher-Yates shuffle in place: i walks from Count down to 2 and swaps slot i-1 with a
        /// random slot in [0, i). For three items it swaps slot 2 with Next(3), then slot 1 with
        /// Next(2); lists of zero or one item are left unchanged.
        /// </summary>
        public static void Shuffle(IList list, System.Random random = null) {

            if (null == random) random = new System.Random();

            int count = list.Count;
            for (int i = count; i > 1; i--) {
                _Swap(list, i - 1, random.Next(i));
            }

        }

        static void _Swap(IList list, int i, int j) {
            System.Object temp = list[i];
            list[i] = list[j];
            list[j] = temp;
        }

        /// <summary>
        /// The T : T1 constraint lets an array of a derived type be added to a collection of its
        /// base type; returns false only when either argument is null.
        /// </summary>
        public static bool AddAll<T, T1>(ICollection<T1> list, T[] array) where T : T1 {

            if (null == list || null == array) return false;
            foreach (T item in array) {
                list.Add(item);
            }
            return true;
        }

        /// <summary>
        /// Same as the array overload, but a null argument is ignored silently instead of being
        /// reported through a return value.
        /// </summary>
        public static void AddAll<T1, T2>(ICollection<T2> list, IEnumerable<T1> enumerables) where T1 : T2 {

            if (null == list || null == enumerables) return;
            foreach (T1 item in enumerables) {
                list.Add(item);
            }
        }

        /// <summary>
        /// The array length is fixed from Count before enumeration, and each item is run through
        /// ConvertUtils.ConvertTo for T before being stored by index.
        /// </summary>
        public static T[] ToArray<T>(ICollection<T> collection) {
            if (null == collection) return null;
            Type type = typeof(T);
            Array array = Array.CreateInstance(type, collection.Count);
            int i = 0;
            foreach (T item in collection) {
                array.SetValue(ConvertUtils.ConvertTo(item, type), i++);
            }
            return (T[])array;
        }

        /// <summary>
        /// Returns the array as object; the caller casts it to an array of the given element type.
        /// </summary>
        public static object ToArray(ICollection collection, Type type) {
            if (null == collection) return null;
            Array array = Array.CreateInstance(type, collection.Count);
            int i = 0;
            foreach (object item in collection) {
                array.SetValue(ConvertUtils.ConvertTo(item, type), i++);
            }
            return array;
        }

        /// <summary>
        /// 在enumerable中找到第一个满足条件的项
        /// </summary>
        /// <param name="enumerable"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static T Find<T>(IEnumerable<T> enumerable, Predicate<T> predicate) {
            // A null enumerable returns default(T) before the predicate is checked, so a null
            // predicate throws only when there is something to search. A miss also returns
            // default(T), which cannot be told apart from a matching default item.
            if (null == enumerable) return default(T);
            if (null == predicate) throw new ArgumentNullException("predicate");

            foreach (var item in enumerable) {
                if (predicate(item)) return item;
            }
            return default(T);
        }

        /// <summary>
        /// 在enumerable中找到所有满足条件的项
        /// </summary>
        /// <param name="enumerable"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static List<T> FindAll<T>(IEnumerable<T> enumerable, Predicate<T> predicate) {
            // Unlike Find, a null enumerable yields null while a search with no matches yields an
            // empty list, and a null predicate throws a plain Exception.
            if (null == enumerable) return null;
            if (null == predicate) throw new Exception("predicate null");

            List<T> found = new List<T>();
            foreach (var item in enumerable) {
                if (predicate(item)) {
                    found.Add(item);
                }
            }
            return found;
        }

        public static IList<T2> Collect<T1, T2>(IEnumerable enumerable, TransformerFunc<T1, T2> transformer) {

            if (null == enumerable) return null;

            IList<T2> result = new List<T2>();
            // The foreach casts each element to T1, so a source element of another type throws
            // InvalidCastException.
            foreach (T1 item in enumerable) result.Add(transformer(item));
            return result;
        }



        /// <summary>
        /// Example 结果: [a,b,c]
        /// </summary>
        /// <param name="d"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string ToString(IDictionary d, string separator = ","){
            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            foreach(var item in d) {
                // A length above 1 means something follows the opening bracket, so the separator
                // goes before every item but the first; items a, b, c give [a,b,c].
                if (sb.Length > 1) sb.Append(separator);
                sb.Append(item);
            }
            sb.Append("]");
            return sb.ToString();
        }

        /// <summary>
        /// Example 结果: [a,b,c]
        /// </summary>
        /// <param name="enumerable"></param>
        /// <param name="separator"></param>
        /// <returns></returns>
        public static string ToString(IEnumerable enumerable, string separator = ",") {
            // A null enumerable renders as the literal null, an empty one as [].
            if (null == enumerable) return "null";

            StringBuilder sb = new StringBuilder();
            sb.Append("[");
            foreach (var item in enumerable) {
                if (sb.Length > 1) sb.Append(separator);
                sb.Append(item);
            }
            sb.Append("]");
            return sb.ToString();
        }

        public static IDictionary<T2, T1> ToMap<T1, T2>(IEnumerable<T1> array, TransformerFunc<T1, T2> keyTransformer) {
            IDictionary<T2, T1> res = new Dictionary<T2, T1>();
            foreach (T1 item in array) {
                T2 k = keyTransformer(item);
                // The indexer overwrites, so when two items map to the same key the later item is
                // kept.
                res[k] = item;
            }
            return res;
        }

        /// <summary>
        /// Builds a dictionary closed over keyType and valueType by reflection, and stores keys and
        /// values through the non-generic IDictionary indexer.
        /// </summary>
        public static IDictionary ToMap(System.Collections.IEnumerable array, Func<object, object> keyTransformer, Func<object, object> valueTransformer, Type keyType, Type valueType) {
            System.Type dictType;
            // A SortedDictionary is chosen only when keyType is System.Collections.Comparer or
            // derives from it; every other key type gets a Dictionary.
            if (typeof (Comparer).IsAssignableFrom(keyType)) {
                dictType = typeof (SortedDictionary<,>);
            } else {
                dictType = typeof (Dictionary<,>);
            }
            IDictionary dict = (IDictionary)Activator.CreateInstance(dictType.MakeGenericType(keyType, valueType));
            foreach (object item in array) {
                object k = keyTransformer(item);
                dict[k] = valueTransformer(item);
            }
            return dict;
        }

        public static IDictionary<T2, T3> ToMap<T1, T2, T3>(IEnumerable<T1> array, TransformerFunc<T1, T2> keyTransformer, TransformerFunc<T1, T3> valueTransformer) {
            IDictionary<T2, T3> res = new Dictionary<T2, T3>();
            foreach (T1 item in array) {
                T2 k = keyTransformer(item);
                // Duplicate keys keep the value of the last item that produced them.
                res[k] = valueTransformer(item);
            }
            return res;
        }

        /// <summary>
        /// Searches an IEnumerable for a matching element, returning its index
        /// or -1 if no element matches.
        /// </summary>
        public static int FindIndex<T1>(IEnumerable<T1> enumerable, Predicate<T1> predicate) {
            // Copies the whole enumerable into a list first, so it is fully enumerated even when
            // the match is the first item; a null enumerable throws from the List constructor.
            return new List<T1>(enumerable).FindIndex(predicate);
        }


        /// <summary>
        /// Copies all entries of src into target, overwriting existing keys.
        /// </summary>
        /// <param name="target">the target dictionary</param>
        /// <param name="src">the source dictionary</param>
        public static void AddAll<K, V>(IDictionary<K, V> target, IDictionary<K, V> src) {

            if (null == target || null == src) return;
            foreach (var kv in src) {
                // Keys already in target are overwritten with the src value; a null target or src
                // is ignored.
                target[kv.Key] = kv.Value;
            }
        }

        /// <summary>
        /// Return the index of the first occurrence of the specified element in
        /// the specified array, or -1 if this array does not contain the element.
        /// </summary>
        /// <param name="enumerable">the array to search for the element</param>
        /// <param name="element">the element to search for</param>
        /// <returns>the index of the first occurrence of the element in
        /// the array; -1 if the element is not found</returns>
        public static int IndexOf(IEnumerable enumerable, object element) {
            int index = -1;
            foreach (var item in enumerable) {
                // Starts at -1 and increments before comparing, so the first item is index 0; a
                // null element matches a null item, and arrays match by content.
                index++;
                if (ObjectUtils.NullSafeEquals(item, element)) {
                    return index;
                }
            }
            return -1;
        }

        public static IList ToList(IEnumerable enumerable) {

            if (null == enumerable) return null;
            // Copies into an ArrayList, so later changes to the source do not show in the result.
            ArrayList list = new ArrayList();
            foreach (var item in enumerable) {
                list.Add(item);
            }
            return list;
        }

        public static IList<T> ToList<T>(IEnumerable<T> enumerable) {
            List<T> list = new List<T>();
            foreach (var item in enumerable) {
                list.Add(item);
            }
            return list;
        }
    }

}
