using System.Collections.Generic;

namespace Zalrevik {
    public static class Locale {
        public const string SIMPLIFIED_CHINESE = "zh_CN";
        public const string ENGLISH = "en";
    }

    /// <summary>
    /// Messages held in memory by code and locale.
    /// </summary>
    public class StaticMessageSource {
        private readonly IDictionary<string, string> _messages = new Dictionary<string, string>();

        public void AddMessage(string code, string locale, string message) {
            _messages[code + "_" + locale] = message;
        }

        public string GetMessage(string code, string locale) {
            string message;
            return _messages.TryGetValue(code + "_" + locale, out message) ? message : null;
        }
    }

    /// <summary>
    /// Reads messages in the default locale, Simplified Chinese when none is given; an unknown
    /// code gives the code itself.
    /// </summary>
    public class MessageSourceAccessor {
        private readonly StaticMessageSource _messageSource;
        private readonly string _defaultLocale;

        public MessageSourceAccessor(StaticMessageSource messageSource, string defaultLocale) {
            _messageSource = messageSource;
            _defaultLocale = defaultLocale ?? Locale.SIMPLIFIED_CHINESE;
        }

        public string GetMessage(string code) {
            return _messageSource.GetMessage(code, _defaultLocale) ?? code;
        }
    }
}
