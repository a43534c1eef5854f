/*
 * Picks which red-gift view to show: reward or gem exchange.
 */
namespace RedGift {
public enum RedGiftViewType {
    Rewarded,
    ExchangeGem,
}
}
