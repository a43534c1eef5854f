/*
 * Named wrapper around any backing object, with lookup defined by subclasses. A null result from
 * GetProperty means the property is absent, so ContainsProperty cannot tell a missing key from a
 * key that holds null.
 */
namespace Zalrevik {
    public abstract class PropertySource {
        private readonly string _name;
        private readonly object _source;
        public abstract object GetProperty(string name);

        public PropertySource(string name, object source) {
            this._name = name;
            this._source = source;
        }

        public string Name { get { return this._name; } }
        public object Source { get { return this._source; } }
        public bool ContainsProperty(string name) { return this.GetProperty(name) != null; }
    }
}
