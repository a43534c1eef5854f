/*
 * Join button states, with explicit values 0 to 2 fixing their numeric codes.
 */
namespace RedLottery {
public enum JoinButtonState {
    CannotJoin = 0,

    CanJoin = 1,

    Joined = 2,
}
}
