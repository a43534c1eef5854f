/*
 * Describes an entity type by reflection: From finds the property carrying the Id attribute,
 * records its type, builds a getter for it and reads the optional KeySpace attribute. GetId,
 * GetRequiredId and IsNew all read the id through that getter, so the id property must be readable
 * on each entity passed in.
 */
using System;
using System.Reflection;

namespace Zalrevik.Data {
    public class EntityInformation : IEntityInformation {

        private Type idType;
        private Type javaType;
        private Func<object, object> idGetter;
        private string keySpace;

        public static EntityInformation From(Type entityClass) {
            Type idType;
            Func<object, object> idGetter;

            PropertyInfo idMemberInfo = ReflectionUtils.FindProperty(entityClass, idInfo => idInfo.GetCustomAttribute<Id>() != null);
            idType = idMemberInfo.PropertyType;
            // The getter looks the property up again by name on every call instead of reusing
            // idMemberInfo.
            idGetter = o => entityClass.GetProperty(idMemberInfo.Name).GetValue(o);

            // Stays null when the entity class has no KeySpace attribute.
            string keySpace = null;
            
            Data.KeySpace keySpaceAtt = entityClass.GetCustomAttribute<KeySpace>();
            if(keySpaceAtt != null)
                keySpace = keySpaceAtt.value;

            return new EntityInformation() {
                idType = idType, javaType = entityClass, idGetter = idGetter, keySpace = keySpace
            };
        }

        public Type GetJavaType() { return this.javaType; }

        /// <summary>
        /// Reference-type ids, string included, count as new when null. Among value types only int
        /// and long are handled, and they count as new when 0: an int id of 0 is new, 5 is not. Any
        /// other value type, such as a Guid, throws ArgumentException.
        /// </summary>
        public bool IsNew(object entity) {
            object id = GetId(entity);
            Type idType = GetIdType();
            if (!idType.IsValueType) {
                return id == null;
            }
            if (id is string) {
                return id == null;
            }
            if (id is int || id is long) {
                return Convert.ToInt64(id) == 0;
            }
            throw new ArgumentException(string.Format("Unsupported primitive id type {0}!", idType));
        }


        /// <summary>
        /// Returns the id of the enitity.
        /// </summary>
        /// <param name="entity">Must not be <code>null</code>.</param>
        /// <returns></returns>
        public object GetId(object entity) {
            return idGetter(entity);
        }

        /// <summary>
        /// Throws ArgumentException for a null entity and for a null id; a value-type id is boxed
        /// and never null, so an id of 0 is returned as is.
        /// </summary>
        public object GetRequiredId(object entity) {
            Assert.NotNull(entity, "Entity must not be null!");
            object id = GetId(entity);
            if (id != null) {
                return id;
            }
            throw new ArgumentException(string.Format("Could not obtain required identifier from entity {0}!", entity));
        }

        public Type GetIdType() {
            return this.idType;
        }

        public string GetKeySpace() {
            return keySpace;
        }
    }

}
