/*
 * Converts a source into a result, with a contravariant input and a covariant output.
 */
namespace Zalrevik {
    public delegate TResult TransformerFunc<in TSource, out TResult>(TSource source);
}
