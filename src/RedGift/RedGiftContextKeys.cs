/*
 * Key names for red-gift context entries; the only one is the message dispatcher.
 */
namespace RedGift {
public enum RedGiftContextKeys {
    MESSAGE_DISPATCHER,
}
}
