/*
 * Adapter contract that returns all entries stored under a named table.
 */
using System.Collections;
using System.Collections.Generic;

namespace Zalrevik.Data {
    public interface IKeyValueAdapter {
        IEnumerable GetAllOf(string table);
    }
}
