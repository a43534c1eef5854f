/*
 * Builds one child per source item from a prefab and hands each item to the child's IItemRenderer
 * component. Children are kept in source order, so an item's position in the source is also the
 * index of its row. ReplaceItem uses this to update a single row without rebuilding the list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Zalrevik;
using UnityEngine;
using UnityEngine.Serialization;
namespace RedLottery {

	public class UIList : MonoBehaviour
	{
		[FormerlySerializedAs ("childPrefab")]
		[SerializeField]
		private GameObject _childPrefab;

		[FormerlySerializedAs ("itemRendererTypeName")]
		[SerializeField]
		private String _itemRendererTypeName;

		private readonly List<GameObject> _children = new List<GameObject>();

		private IEnumerable _source;

		private Type _itemRendererType;

		/// <summary>
		/// Also stores the type's full name in the serialized field; with only the name set, the
		/// type is looked up from it.
		/// </summary>
		public Type itemRendererType {
			// Type.GetType with a name that is not assembly-qualified searches only the calling
			// assembly and mscorlib, and returns null if nothing matches.
			get { return this._itemRendererType ?? (this._itemRendererType = Type.GetType (_itemRendererTypeName)); }
			set {
				this._itemRendererType = value;
				_itemRendererTypeName = value.FullName;
			}
		}

		/// <summary>
		/// Remove item renderers
		/// </summary>
		public void RemoveAll () {
			// Forgets the source as well, so ReplaceItem does nothing until the next ReplaceAll.
			GuiUtils.DestroyChildren (this.gameObject);
			_children.Clear ();
			_source = null;
		}

		/// <summary>
		/// The prefab must carry a component of itemRendererType. The same enumerable is kept for
		/// later index lookups.
		/// </summary>
		public void ReplaceAll (IEnumerable source) {
			RemoveAll ();
			_source = source;

			foreach (var item in source) {
				var child = GameObject.Instantiate (_childPrefab, this.transform);
				_children.Add (child);
				var renderer = (IItemRenderer)child.GetComponent (itemRendererType);
				renderer.data = item;
			}
		}

		public void ReplaceItem(object item)
		{
			if (this._source == null)
			{
				return ;
			}
			ReplaceItemAt (item, CollectionUtils.IndexOf(this._source, item ));
		}

		/// <summary>
		/// Indexes outside the current rows, including -1 from a failed lookup, are ignored.
		/// </summary>
		public void ReplaceItemAt(object item, int index)
		{
			if (index < 0 || index >= _children.Count) {
                return;
			}
			var renderer = (IItemRenderer) _children[index].GetComponent(this.itemRendererType); 
			renderer.data = item;
		}
	}

}
