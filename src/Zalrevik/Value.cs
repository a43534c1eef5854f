/*
 * Attribute naming the property key that a field should receive. Env.GetProperties skips fields
 * whose Key is null.
 */
using System;

namespace Zalrevik {
    public class Value : Attribute {
        private readonly string _key;
        public string Key { get { return this._key; } }
        public Value() {
        }

        public Value(string key) { this._key = key; }
    }
}
