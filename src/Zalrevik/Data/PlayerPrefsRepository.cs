/*
 * KeyValueRepository with no added members; all behavior is inherited.
 */
namespace Zalrevik.Data {
    public class PlayerPrefsRepository<T, TID> : KeyValueRepository<T, TID>{}
}
