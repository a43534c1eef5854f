/*
 * Resolves a key by asking each property source in turn and converting the first value found.
 */
namespace Zalrevik {
    public class PropertySourcesPropertyResolver {
        private readonly PropertySources _propertySources;
        public PropertySourcesPropertyResolver(PropertySources propertySources) { this._propertySources = propertySources; }
        public string GetProperty(string key) { return this._getProperty<string>(key); }
        public T GetProperty<T>(string key) { return this._getProperty<T>(key); }
        
        /// <summary>
        /// Stops at the first source that returns non-null and hands that value to ConvertUtils, so
        /// later sources are never consulted. When there are no sources or no match, it returns
        /// default(T): null for string, 0 for int.
        /// </summary>
        private T _getProperty<T>(string key) {
            if (this._propertySources != null) {
                foreach (PropertySource propertySource in this._propertySources) {
                    var o = propertySource.GetProperty(key);
                    if (o != null) {
                        return ConvertUtils.ConvertTo<T>(o);
                    }
                }
            }

            return default(T);
        }
    }
}
