/*
 * Looks up string properties by key, through an indexer or a typed getter.
 */
namespace Zalrevik {
    public interface IPropertyResolver {
        string this[string key] { get; }
        
        string GetProperty(string key);
        
        T GetProperty<T>(string key);
    }
}
