/*
 * Looks up named options as strings or typed values, singly or as arrays.
 */
namespace RedGift {
public interface IGpvOptionManager {
    string GetValue(string name);
    T GetValue<T>(string name);

    string[] GetValues(string name);
    T[] GetValues<T>(string name);
}
}
