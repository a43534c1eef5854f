/*
 * Class attribute that carries an optional string value; the parameterless constructor leaves it
 * null.
 */
using System;

namespace Zalrevik.Data {
    [AttributeUsage(AttributeTargets.Class)]
    public class PlayerPrefsKey:Attribute {
        private readonly string _value;

        public string value => _value;

        public PlayerPrefsKey() {
        }

        public PlayerPrefsKey(string value) {
            _value = value;
        }
    }
}
