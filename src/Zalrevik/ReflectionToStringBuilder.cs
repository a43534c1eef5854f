/*
 * Builds a text form of an object. Build walks its instance fields through
 * ReflectionUtils.DoWithFields, listing the type's own fields before those of its base classes.
 * ToString returns whatever the last Build wrote, so calling it before Build gives an empty
 * string.
 */
using System.Reflection;
using System.Text;

namespace Zalrevik {
    /// <summary>
    /// Builds "TypeName[field=value,...]" from an object's fields, base classes included.
    /// </summary>
    public class ReflectionToStringBuilder {
        private readonly object _obj;
        private readonly StringBuilder _sb = new StringBuilder();

        public ReflectionToStringBuilder(object obj) {
            _obj = obj;
        }

        public void Build() {
            // Clearing first lets Build run again without doubling the text.
            _sb.Length = 0;
            if (_obj == null) {
                _sb.Append("null");
                return;
            }

            _sb.Append(_obj.GetType().Name).Append('[');
            var first = true;
            ReflectionUtils.DoWithFields(_obj.GetType(), field => {
                if (!first) {
                    _sb.Append(',');
                }

                first = false;
                _sb.Append(FieldName(field)).Append('=').Append(ObjectUtils.NullSafeToString(field.GetValue(_obj)));
            }, field => !field.IsStatic);
            _sb.Append(']');
        }

        // A property's backing field is shown under the property's name.
        private static string FieldName(FieldInfo field) {
            var name = field.Name;
            // For a field named <Count>k__BackingField, the text between '<' and '>' gives Count.
            return name.StartsWith("<") ? name.Substring(1, name.IndexOf('>') - 1) : name;
        }

        public override string ToString() {
            return _sb.ToString();
        }
    }
}
