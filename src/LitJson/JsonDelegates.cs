/*
 * Delegate shapes for custom exporters that write objects and for importers that convert values.
 */
namespace LitJson {
    public delegate void ExporterFunc<T>(T obj, JsonWriter writer);

    public delegate TValue ImporterFunc<TJson, TValue>(TJson input);
}
