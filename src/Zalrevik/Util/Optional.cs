/*
 * A holder for a value that may be absent: one shared EMPTY instance per T stands for absence, and
 * presence means the stored value is not null. Of rejects null through Objects.RequireNonNull,
 * OfNullable sends null to Empty, and Map, Filter, Get, OrElse and OrElseThrow all branch on that
 * null check.
 */
using Zalrevik;
using System;

namespace Zalrevik.Util {
    public class Optional<T> {
        private readonly T value;

        public static Optional<T> Empty() {
            return EMPTY;
        }

        /// <summary>
        /// Static in a generic class, so each closed T has its own single empty instance, which
        /// Empty always returns.
        /// </summary>
        private static readonly Optional<T> EMPTY = new Optional<T>();


        private Optional() {
            this.value = default(T);
        }

        public static Optional<T> Of(T value) {
            return new Optional<T>(value);
        }

        private Optional(T value) {
            this.value = Objects.RequireNonNull(value);
        }
        public static Optional<T> OfNullable(T value) {
            return value != null ? Of(value) : Empty();
        }

        public bool IsPresent() {
            return value != null;
        }

        public Optional<U> Map<U>(Func<T, U> mapper) {
            if (!IsPresent()) {
                return Optional<U>.Empty();
            } else {
                // A mapper that returns null yields an empty result instead of throwing.
                return Optional<U>.OfNullable(mapper(value));
            }
        }

        public T Get() {
            if (value == null) {
                throw new ArgumentException("No value present");
            }
            return value;
        }

        public T OrElse(T other) {
            return value != null ? value : other;
        }

        public T OrElseThrow<X>(Func<X> exceptionSupplier) where X : Exception {
            if (value != null) {
                return value;
            } else {
                // The supplier runs only when no value is present.
                throw exceptionSupplier();
            }
        }

        public Optional<T> Filter(Predicate<T> predicate) {
            // The predicate is checked for null even on an empty instance.
            Objects.RequireNonNull(predicate);
            if (!IsPresent()) {
                return this;
            } else {
                // A value that passes returns this same instance rather than a copy.
                return predicate(value) ? this : Optional<T>.Empty();
            }
        }
    }

    public static class Objects {

        /// <summary>
        /// Checks that the specified object reference is not null.
        /// </summary>
        /// <param name="obj">the object to check for nullity</param>
        /// <returns>obj if not null</returns>
        /// <exception cref="NullReferenceException">if obj is null</exception>
        public static T RequireNonNull<T>(T obj){
            // For a non-nullable value-type T this check never fires, because a struct is never
            // null.
            if (obj==null)
                throw new System.NullReferenceException();
            return obj;
        }
    }

}
