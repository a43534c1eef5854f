/*
 * Pairs a type string with an untyped data payload.
 */
namespace RedGift {
    public class MessageObj
    {
        public string type { get; set; }
        public object data { get; set; }
    }
}
