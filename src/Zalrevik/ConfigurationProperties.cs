/*
 * Attribute that carries an optional prefix string. When it is built with the parameterless
 * constructor, Prefix stays null.
 */
using System;

namespace Zalrevik {
    public class ConfigurationProperties : Attribute {
		
        private readonly string _prefix;
        public string Prefix { get { return this._prefix; } }
		
        public ConfigurationProperties() {
        }
		
        public ConfigurationProperties(string prefix) { this._prefix = prefix; }
    }
}
