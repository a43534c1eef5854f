/*
 * Defines the JSON value kinds and a wrapper interface that is both a list and an ordered
 * dictionary. The wrapper has typed getters, setters and Is checks for each kind, and can write
 * itself out as JSON text or through a JsonWriter.
 */
using System.Collections;
using System.Collections.Specialized;

namespace LitJson {
    /// <summary>
    /// None is the first member, so a default JsonType value is None.
    /// </summary>
    public enum JsonType {
        None,
        Object,
        Array,
        String,
        Int,
        Long,
        Double,
        Boolean
    }

    public interface IJsonWrapper : IList, IOrderedDictionary {
        bool IsArray { get; }
        bool IsBoolean { get; }
        bool IsDouble { get; }
        bool IsInt { get; }
        bool IsLong { get; }
        bool IsObject { get; }
        bool IsString { get; }

        bool GetBoolean();
        double GetDouble();
        int GetInt();
        JsonType GetJsonType();
        long GetLong();
        string GetString();

        void SetBoolean(bool val);
        void SetDouble(double val);
        void SetInt(int val);
        void SetJsonType(JsonType type);
        void SetLong(long val);
        void SetString(string val);

        string ToJson();
        void ToJson(JsonWriter writer);
    }

    /// <summary>
    /// Factory signature that returns an IJsonWrapper, so callers can choose which wrapper type
    /// gets built.
    /// </summary>
    public delegate IJsonWrapper WrapperFactory();
}
