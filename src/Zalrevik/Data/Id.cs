using System;

namespace Zalrevik.Data {
    /// <summary>
    /// Marks the id property of an entity.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class Id : Attribute {
    }
}
