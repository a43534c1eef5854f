/*
 * Contract for sending one untyped message object to a game service.
 */
namespace RedGift {
public interface IGameHttpService {
    void SendMessage(object vo);
}
}
