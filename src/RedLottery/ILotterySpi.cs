/*
 * Supplies a user id to lottery code as an untyped object.
 */
namespace RedLottery {
public interface ILotterySpi {
    object GetUserId();
}
}
