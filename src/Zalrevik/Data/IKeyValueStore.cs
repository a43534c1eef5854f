/*
 * Bulk access to a template's entries, used by listeners to load and save.
 */
using System.Collections;

namespace Zalrevik.Data {
    public interface IKeyValueStore {
        void SetAll(IEnumerable data);
        IEnumerable GetAll();
    }
}
