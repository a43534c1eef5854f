/*
 * Property source backed by a non-generic dictionary. A missing key returns null, which resolvers
 * treat as absent, so a key stored with a null value also looks absent. Names are returned as a
 * string array built from the dictionary's keys.
 */
using System.Collections;

namespace Zalrevik {
    public class MapPropertySource : EnumerablePropertySource {
        public MapPropertySource(string name, IDictionary source) : base(name, source) {}
        public override object GetProperty(string name) {
            var dic = ((IDictionary)this.Source);
            return dic.Contains(name) ? dic[name] : null;
        }

        public override string[] GetPropertyNames() {
            return (string[])CollectionUtils.ToArray(((IDictionary)this.Source).Keys, typeof(string));
        }
    }
}
