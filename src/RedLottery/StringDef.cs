/*
 * Row of the strings table, keyed by code, with a simplified Chinese value and an English value,
 * plus its repository keyed by code.
 */
using Zalrevik;
using Zalrevik.Data;

namespace RedLottery
{
    public class StringDef
    {
        [Id]
        public string code {get; set; }

        public string zhcnValue {get; set; }

        public string enValue {get; set; }
    }

    public class StringDefRepo : KeyValueRepository<StringDef, string>
    {
        
    }
}
