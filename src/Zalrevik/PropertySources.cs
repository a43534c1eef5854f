/*
 * Enumerable collection of property sources that can be checked and fetched by name.
 */
using System.Collections.Generic;

namespace Zalrevik {
    public interface PropertySources:IEnumerable<PropertySource>{
        bool Contains(string name);
        PropertySource Get(string name);
    }
}
