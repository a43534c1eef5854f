/*
 * HasText is false for null, empty or whitespace-only strings.
 */
namespace Zalrevik {
    public static class StringUtils {
        public static bool HasText(string str) {
            return !string.IsNullOrWhiteSpace(str);
        }
    }
}
