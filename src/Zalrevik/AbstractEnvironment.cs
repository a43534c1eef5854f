/*
 * Holds an ordered, changeable list of property sources and a list of active profile names.
 * Property lookups are handed to a resolver that is built over that same source list. Because of
 * this, sources added later through propertySources are seen by lookups without building anything
 * again.
 */
using System.Collections.Generic;

namespace Zalrevik {
    public abstract class AbstractEnvironment : IEnvironment, IPropertyResolver {
        private readonly MutablePropertySources _propertySources;
        private readonly PropertySourcesPropertyResolver _propertyResolver;
        private readonly IList<string> _activeProfiles = new List<string>();

        public AbstractEnvironment() {
            this._propertySources = new MutablePropertySources();
            // The resolver is given the _propertySources reference itself, so later AddFirst or
            // AddLast calls on propertySources change what GetProperty finds.
            this._propertyResolver = new PropertySourcesPropertyResolver(_propertySources);
        }

        public MutablePropertySources propertySources { get { return this._propertySources; } }

        /// <summary>
        /// Replaces the whole list and drops repeats, keeping the order of first appearance. For
        /// example, ("dev", "qa", "dev") leaves ["dev", "qa"].
        /// </summary>
        public void SetActiveProfiles(params string[] profiles) {
            this._activeProfiles.Clear();
            foreach (string profile in profiles) {
                if (!this._activeProfiles.Contains(profile))
                    this._activeProfiles.Add(profile);
            }
        }
        
        public string[] ActiveProfiles { get { return CollectionUtils.ToArray(this._activeProfiles); } }
        public string this[string key] { get { return this.GetProperty(key); } }
        public string GetProperty(string key) {return this._propertyResolver.GetProperty(key);}
        public T GetProperty<T>(string key) { return this._propertyResolver.GetProperty<T>(key); }
    }
}
