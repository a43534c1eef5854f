/*
 * Class attribute that holds an optional location, given as a string or left unset.
 */
using System;

namespace Zalrevik.Data {
    [AttributeUsage(AttributeTargets.Class)]
    public class JsonFileBag : Attribute {
        public object location { get; set; }

        public JsonFileBag() {
        }

        public JsonFileBag(string location) {
            this.location = location;
        }
    }
}
