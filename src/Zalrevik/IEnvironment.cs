/*
 * Property resolver that also exposes active profile names. SetActiveProfiles replaces the
 * previous list.
 */
namespace Zalrevik {
    public interface IEnvironment : IPropertyResolver {
        string[] ActiveProfiles { get; }
        void SetActiveProfiles(params string[] profiles);
    }
}
