/*
 * Declares no members.
 */
namespace Zalrevik.Data {
    public interface IRepositoryInformation {
    }
}
