/*
 * Token kinds for JSON reading, covering structure, property names and scalar values; None is the
 * default.
 */
namespace LitJson {
    public enum JsonToken {
        None,
        ObjectStart,
        PropertyName,
        ObjectEnd,
        ArrayStart,
        ArrayEnd,
        Int,
        Long,
        Double,
        String,
        Boolean,
        Null
    }
}
