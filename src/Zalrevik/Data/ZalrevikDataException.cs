/*
 * Exception type for the data layer, with the usual four constructors, including the protected
 * serialization one.
 */
using System.Runtime.Serialization;
using System;
using JetBrains.Annotations;

namespace Zalrevik.Data {
    public class ZalrevikDataException : Exception {
        public ZalrevikDataException() {
        }

        /// <summary>
        /// Used when an exception is rebuilt from serialized data.
        /// </summary>
        protected ZalrevikDataException([NotNull] SerializationInfo info, StreamingContext context)
            : base(info, context) {
        }

        public ZalrevikDataException(string message)
            : base(message) {
        }

        public ZalrevikDataException(string message, Exception innerException)
            : base(message, innerException) {
        }
    }
}
