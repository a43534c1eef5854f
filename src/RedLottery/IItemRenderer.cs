/*
 * Item renderer contract exposing an untyped, settable data object.
 */
namespace RedLottery {
public interface IItemRenderer {
    object data { get;  set; }
}
}
