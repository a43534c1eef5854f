/*
 * Attributes for entity mapping: Entity marks an entity class, Column optionally names a property,
 * and KeySpace names the key space that EntityInformation.From reads from the class.
 */
using System;

namespace Zalrevik.Data {
    [AttributeUsage(AttributeTargets.Class)]
    public class Entity : Attribute {


    }

    [AttributeUsage(AttributeTargets.Property)]
    public class Column : Attribute {
        private readonly string _value;

        /// <summary>
        /// With this constructor value stays null.
        /// </summary>
        public Column() {
        }

        public Column(string value) {
            _value = value;
        }

        public string value { get { return _value; } }

    }

    [AttributeUsage(AttributeTargets.Class)]
    public class KeySpace : Attribute {
        private readonly string _value;

        public KeySpace(string value) {
            _value = value;
        }

        public string value {
            get { return _value; }
        }


    }


}
