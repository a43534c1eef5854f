/*
 * Ordered list of property sources in which index 0 has the highest precedence for the resolver.
 * AddFirst and AddLast first remove the same instance and then insert it. Adding a source again
 * therefore moves it rather than duplicating it. Removal goes through List.Remove, which uses
 * Equals, while name lookups compare names. So two different instances with the same name can both
 * be present, and Get or Contains sees only the one nearer the front.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik {
    public class MutablePropertySources : PropertySources, IEnumerable<PropertySource>, IEnumerable {
        /// <summary>
        /// Enumeration order here is lookup order: the first source that yields a non-null value
        /// wins.
        /// </summary>
        private readonly IList<PropertySource> _propertySourceList = new List<PropertySource>();

        public void AddFirst(PropertySource propertySource) {
            this.RemoveIfPresent(propertySource);
            this._propertySourceList.Insert(0, propertySource);
        }

        public void AddLast(PropertySource propertySource) {
            this.RemoveIfPresent(propertySource);
            this._propertySourceList.Add(propertySource);
        }

        private void RemoveIfPresent(PropertySource propertySource) {
            this._propertySourceList.Remove(propertySource);
        }
        
        public IEnumerator<PropertySource> GetEnumerator() {
            return this._propertySourceList.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() {
            return this.GetEnumerator();
        }

        public bool Contains(string name) {
            return this.IndexOf(name) > -1;
        }

        public PropertySource Get(string name) {
            var idx = this.IndexOf(name);
            if (idx == -1) {
                return null;
            }

            return this._propertySourceList[idx];
        }

        /// <summary>
        /// Counts positions by hand and returns the first match. For example, with [local, dev,
        /// default], asking for "dev" returns 1 and "prod" returns -1.
        /// </summary>
        private int IndexOf(string name) {
            int idx = -1;
            foreach (PropertySource propertySource in this._propertySourceList) {
                idx++;
                if (ObjectUtils.NullSafeEquals(name, propertySource.Name)) {
                    return idx;
                }
            }

            return -1;
        }
    }
}
