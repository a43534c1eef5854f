/*
 * Builds repositories for game-definition tables loaded from JSON in Unity Resources. Each entity
 * type is registered with a resource path and a top-level key. GetRepository instantiates the
 * requested repository type by reflection and, for key-value repositories, reads the matching JSON
 * array into entity objects. It then installs them as an id-keyed map. Parsed files are cached by
 * path, so several tables in one file are parsed only once.
 */
using System;
using System.Collections.Generic;
using Zalrevik;
using Zalrevik.Data;
using LitJson;
using UnityEngine;
using Object = System.Object;

namespace RedLottery
{
	/// <summary>
	/// Metadata recorded for one entity type: the resource path, the top-level JSON key and the
	/// entity type itself.
	/// </summary>
	class RepositoryEntry
	{
		public string resourceLocation;
		public string keySpace;
		public Type entityType;
	}
	public class GameDefRepositoryFactory : IRepositoryFactory
	{
		private IMappingContext mappingContext = new MappingContext();
		private IDictionary<string, JsonData> resourceCaches = new Dictionary<string, JsonData>();
		private IDictionary<Type, RepositoryEntry> configTableMetas = new Dictionary<Type, RepositoryEntry>();
		
		/// <summary>
		/// Registering the same type again overwrites its earlier entry.
		/// </summary>
		public void AddConfigTableMeta(Type type, string resourceLocation, string keySpace)
		{
			configTableMetas[type] = new RepositoryEntry
			{
				resourceLocation = resourceLocation,
				keySpace = keySpace,
				entityType = type
			};
		}

		/// <summary>
		/// Finds the IRepository&lt;,&gt; interface by comparing namespace plus name, which matches
		/// the open generic whatever its type arguments. If several match, the last one supplies
		/// the entity and key types.
		/// </summary>
		public R GetRepository<R>()
		{
			Type repoType = typeof(R);
			//Finding generic type of IRepository<,>
			Type repositoryInterfaceType = typeof(IRepository<,>);
			Type entityType = null;
			Type keyType = null;
			foreach (var s in repoType.GetInterfaces())
				if (s.Namespace + s.Name == repositoryInterfaceType.Namespace + repositoryInterfaceType.Name)
				{
					entityType = s.GetGenericArguments()[0];
					keyType = s.GetGenericArguments()[1];
				}

			// The repository type needs a public parameterless constructor.
			R repository = (R)System.Activator.CreateInstance(repoType);
			// Only repositories assignable to KeyValueRepository of the found entity and key types
			// are filled with data; any other type is returned empty.
			if (typeof(KeyValueRepository<,>).MakeGenericType(entityType, keyType).IsAssignableFrom(repoType))
			{
				RepositoryEntry repositoryEntry = GetConfigTableMeta(entityType);
				Type listType = typeof(List<>);
				Type[] listParamTypes = new Type[]{ repositoryEntry.entityType };
				var collection = (System.Collections.IList) System.Activator.CreateInstance(listType.MakeGenericType(listParamTypes));
				JsonData jsonData = this.getResource(repositoryEntry.resourceLocation, repositoryEntry.keySpace);
				
				// If the key's value is not an array, the list stays empty and the map has no
				// entries.
				if (jsonData.IsArray)
				{
					foreach (JsonData item in (System.Collections.IEnumerable)jsonData)
					{
						var newObj = System.Activator.CreateInstance(repositoryEntry.entityType);
						// Each JSON element's properties are copied onto a fresh entity instance.
						LitJsonUtils.CopyProperties(item, newObj, true);
						collection.Add(newObj);
					}
				}
				IEntityInformation entityInfo = mappingContext.GetEntityInformation(entityType);
				// Each entity is keyed by the id that the mapping context reports for it.
				MapKeyValueTemplate template = new MapKeyValueTemplate(CollectionUtils.ToMap(collection, 
					x => entityInfo.GetId(x), x => x, keyType, entityType), mappingContext, null);
				// The template is assigned through reflection to the repository's public
				// "operations" property.
				repoType.GetProperty("operations").SetValue(repository, template);
			}
			
			return repository;
		}

		/// <summary>
		/// Returns null for types that were never registered.
		/// </summary>
		private RepositoryEntry GetConfigTableMeta(Type type)
		{
			if (configTableMetas.ContainsKey(type))
			{
				return configTableMetas[type];
			}
			else
			{
				return null;
			}
		}

		/// <summary>
		/// The first call for a path loads and parses the TextAsset and caches it. Example: tables
		/// "items" and "levels" in the same file cause one parse. A missing resource or missing key
		/// throws ArgumentException.
		/// </summary>
		private JsonData getResource(string resourceLocation, string keySpace)
		{
			JsonData resourceContent = null;
			if (!resourceCaches.ContainsKey(resourceLocation))
			{
				var resource = Resources.Load(resourceLocation) as TextAsset;
				if (resource == null)
				{
					throw new System.ArgumentException("resource not found error " + resourceLocation);
				}
				resourceContent = JsonMapper.ToObject(resource.ToString());
				resourceCaches[resourceLocation] = resourceContent;
			}
			else
			{
				resourceContent = resourceCaches[resourceLocation];
			}
			if (!resourceContent.ContainsKey(keySpace))
			{
				throw new System.ArgumentException("keySpace not found error " + keySpace);
			}
			return resourceContent[keySpace];
		}
	}
}
