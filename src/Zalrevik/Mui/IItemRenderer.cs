/*
 * Renderer contract that receives its item as an untyped data property.
 */
namespace Zalrevik.Mui {
    public interface IItemRenderer {
        object data { get; set; }
    }
}
