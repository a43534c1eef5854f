using System;

namespace Zalrevik {
    /// <summary>
    /// Utility class to work with Enums
    /// </summary>
    public class EnumUtils {
        /// <summary>
        /// Parses a string value to a given Enum type. When an invalid string is
        /// given it will return the provided default value instead of throwing an exception.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="s">The s.</param>
        /// <param name="enumDefault">The enum default.</param>
        /// <returns>The enum value based on the given string.</returns>
        public static TEnum Parse<TEnum>(object s, TEnum enumDefault = default(TEnum)) where TEnum : struct {
            TEnum value;
            if (TryParse(s, out value))
                return value;
            return enumDefault;
        }

        /// <summary>
        /// Converts the string representation of an enum to its enum equivalent value.
        /// Name matching is case-insensitive.
        /// The return value indicates whether the conversion succeeded or failed.
        /// </summary>
        /// <typeparam name="TEnum">The type of the enum.</typeparam>
        /// <param name="s">A string containing the name or value to convert.</param>
        /// <param name="enumValue">The enum value.</param>
        /// <returns><c>true</c> if the conversion succeeded; otherwise <c>false</c></returns>
        public static bool TryParse<TEnum>(object s, out TEnum enumValue) where TEnum : struct {
            string str = s == null ? null : s.ToString();
            enumValue = default(TEnum);
            if (str == null)
                return false;
            int iEnumVal;
            if (Int32.TryParse(str, out iEnumVal)) {
                if (Enum.IsDefined(typeof(TEnum), iEnumVal)) {
                    enumValue = (TEnum)Enum.ToObject(typeof(TEnum), iEnumVal);
                    return true;
                }
            } else {
                TEnum parsed;
                if (Enum.TryParse(str, true, out parsed)) {
                    enumValue = parsed;
                    return true;
                }
            }
            return false;
        }
    }
}
