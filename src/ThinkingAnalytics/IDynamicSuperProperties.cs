/*
 * Contract whose single method returns a string-keyed dictionary of super property values.
 */
using System.Collections.Generic;

namespace ThinkingAnalytics {
public interface IDynamicSuperProperties {
    /// <summary>
    /// Dynamic SuperProperties
    /// </summary>
    /// <returns>Dictionary</returns>
    Dictionary<string, object> GetDynamicSuperProperties();
}
}
