/*
 * Bridges LitJson and plain objects in two ways. RegisterCustomImporter adds conversions from the
 * number types LitJson reads (int, long, double) to long, float and double members, and from
 * strings to DateTime. CopyProperties sets each key of a JSON object on a public property with the
 * same name, using ToValue to turn the value into that property's type.
 */
using System;
using System.Globalization;
using System.Reflection;
using LitJson;

namespace Zalrevik {
    public static class LitJsonUtils {
        /// <summary>
        /// Lets JSON numbers fill long, float and double members and JSON strings fill DateTime members.
        /// </summary>
        public static void RegisterCustomImporter() {
            JsonMapper.RegisterImporter<int, long>(value => value);
            JsonMapper.RegisterImporter<int, float>(value => value);
            JsonMapper.RegisterImporter<int, double>(value => value);
            JsonMapper.RegisterImporter<long, float>(value => value);
            JsonMapper.RegisterImporter<long, double>(value => value);
            JsonMapper.RegisterImporter<double, float>(value => (float)value);
            // Parsing uses the invariant culture, so the result does not depend on the device's
            // regional settings. A string that cannot be parsed throws FormatException.
            JsonMapper.RegisterImporter<string, DateTime>(value => DateTime.Parse(value, CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// Copies each member of a JSON object onto the target's writable property of the same name.
        /// </summary>
        public static void CopyProperties(JsonData source, object target, bool ignoreCase) {
            var flags = BindingFlags.Instance | BindingFlags.Public | (ignoreCase ? BindingFlags.IgnoreCase : 0);
            foreach (var key in source.Keys) {
                var property = target.GetType().GetProperty(key, flags);
                // A key with no matching property, or one whose property is read-only, is skipped
                // without error.
                if (property == null || !property.CanWrite) {
                    continue;
                }

                property.SetValue(target, ToValue(source[key], property.PropertyType));
            }
        }

        private static object ToValue(JsonData value, Type type) {
            if (value == null) {
                return ConvertUtils.ConvertTo(null, type);
            }

            // Nested objects and arrays are written back to JSON text and mapped again by LitJson
            // into the property's type.
            if (value.IsObject || value.IsArray) {
                return JsonMapper.ToObject(value.ToJson(), type);
            }

            // A primitive is unboxed according to its JSON kind, with bool as the remaining case,
            // and ConvertUtils then converts it to the property type.
            object primitive = value.IsString ? (string)value : value.IsInt ? (int)value
                : value.IsLong ? (long)value : value.IsDouble ? (double)value : (object)(bool)value;
            return ConvertUtils.ConvertTo(primitive, type);
        }
    }
}
