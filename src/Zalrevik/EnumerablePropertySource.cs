/*
 * Property source that can also list every name it holds, which Env's dump uses to collect keys.
 */
namespace Zalrevik {
    public abstract class EnumerablePropertySource : PropertySource {
        public abstract string[] GetPropertyNames();
        protected EnumerablePropertySource(string name, object source) : base(name, source) {
        }
    }
}
