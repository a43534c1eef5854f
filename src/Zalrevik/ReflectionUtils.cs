/*
 * Looks up members by reflection. FindProperty returns the first public instance property that the
 * predicate accepts, or null if none does. DoWithFields climbs the class chain from the given type
 * up to, but not including, object, and at each level visits that level's own instance fields of
 * any visibility.
 */
using System;
using System.Reflection;

namespace Zalrevik {
    /// <summary>
    /// Reflection helpers for finding properties and walking fields, base classes included.
    /// </summary>
    public static class ReflectionUtils {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static PropertyInfo FindProperty(Type type, Predicate<PropertyInfo> filter) {
            foreach (var property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public)) {
                if (filter(property)) {
                    return property;
                }
            }

            return null;
        }

        public static void DoWithFields(Type type, Action<FieldInfo> callback, Func<FieldInfo, bool> filter) {
            // With DeclaredOnly each level yields only its own fields, so private fields of base
            // classes are reached and no field repeats.
            for (var t = type; t != null && t != typeof(object); t = t.BaseType) {
                foreach (var field in t.GetFields(DeclaredInstance)) {
                    // A null filter accepts every field.
                    if (filter == null || filter(field)) {
                        callback(field);
                    }
                }
            }
        }

        public static T GetCustomAttribute<T>(MemberInfo member, bool inherit) where T : Attribute {
            return (T)Attribute.GetCustomAttribute(member, typeof(T), inherit);
        }
    }
}
