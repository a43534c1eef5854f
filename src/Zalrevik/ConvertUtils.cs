using System;
using System.Globalization;

namespace Zalrevik {
    /// <summary>
    /// Converts values, mostly strings from settings and JSON, into the requested type.
    /// </summary>
    public static class ConvertUtils {
        public static T ConvertTo<T>(object value) {
            return (T)ConvertTo(value, typeof(T));
        }

        /// <summary>
        /// Gives default(T) instead of throwing when the value cannot be converted.
        /// </summary>
        public static T SafeConvertTo<T>(object value) {
            try {
                return ConvertTo<T>(value);
            }
            catch (Exception) {
                return default(T);
            }
        }

        public static object ConvertTo(object value, Type type) {
            if (value == null) {
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }

            if (type.IsInstanceOfType(value)) {
                return value;
            }

            var target = Nullable.GetUnderlyingType(type) ?? type;
            if (target.IsEnum) {
                return value is string s ? Enum.Parse(target, s, true) : Enum.ToObject(target, value);
            }

            if (target == typeof(bool) && value is string text && int.TryParse(text, out var number)) {
                return number != 0;
            }

            return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
        }
    }
}
