/*
 * A MonoBehaviour that shows a list of data items as child GameObjects cloned from _itemPrefab,
 * handing each item to the child's item-renderer component through its data property. _source
 * holds the items and _children the matching instances at the same indices, and every method keeps
 * the two in step. ReplaceAll rebuilds all children, while ReplaceAllInPlace trims, reuses and
 * appends so that existing instances are kept where possible.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Zalrevik.Mui {

    public class UIList : MonoBehaviour {

        [SerializeField]
        private GameObject _itemPrefab;


        [SerializeField]
        private String _itemRendererTypeName;

        private readonly List<GameObject> _children = new List<GameObject>();
        private IList _source = new ArrayList(0);
        /// <summary>
        /// Defaults to the IItemRenderer interface, so GetComponent returns the prefab's first
        /// component that implements it. The setter also updates the serialized type name.
        /// </summary>
        private System.Type _itemRendererType = typeof(IItemRenderer);

        public Type itemRendererType {
            get { return _itemRendererType; }
            set { _itemRendererType = value; _itemRendererTypeName = value.FullName; }
        }

        /// <summary>
        /// Clears both lists along with the child objects, leaving _source empty rather than null.
        /// </summary>
        public void RemoveAll() {
            GuiUtils.DestroyChildren(gameObject);
            _children.Clear();
            _source = new ArrayList(0);
        }

        public void ReplaceAll(IList source) {

            RemoveAll();
            // Copies the caller's list, so later changes to it do not alter _source.
            _source = new ArrayList(source);
            foreach (var item in source) {
                var go = Instantiate(_itemPrefab, this.transform);
                _children.Add(go);
                // The prefab must have a component of itemRendererType, otherwise setting data
                // fails.
                IItemRenderer ir = (IItemRenderer)go.GetComponent(itemRendererType);
                ir.data = item;
            }
        }

        /// <summary>
        /// With 2 new items over 4 shown, index 2 is removed twice and then slots 0 and 1 are
        /// replaced. With 5 new over 3, slots 0 to 2 are replaced and items are appended at 3 and
        /// 4.
        /// </summary>
        public void ReplaceAllInPlace(IList source) {
            int scount = source.Count;
            int tcount = _source.Count;
            for (int i = scount; i < tcount; i++) {
                // Always removes at scount, because each removal shifts the later children down
                // one place.
                RemoveItemAt(scount);
            }
            for (int i = 0; i < scount; i++) {
                if (i >= tcount) {
                    AddItemAt(source[i], i);
                } else {
                    ReplaceItemAt(source[i], i);
                }
            }
        }


        public void RemoveItemAt(int index) {
            // Out-of-range indices are ignored; the item and its child object are removed at the
            // same index.
            if (index < 0 || index >= _source.Count) return;

            _source.RemoveAt(index);
            var go = _children[index];
            _children.RemoveAt(index);
            DestroyObject(go);

        }

        public void ReplaceItem(object item) {
            if (null == _source) return;
            // Finds the first equal item with NullSafeEquals; when the item is absent the index is
            // -1 and ReplaceItemAt ignores it.
            ReplaceItemAt(item, CollectionUtils.IndexOf(_source, item));
        }

        private void AddItemAt(object item, int index) {
            // The child is appended at the end while the item is inserted at index, so the lists
            // stay aligned only when index equals the current count, which is how
            // ReplaceAllInPlace calls it.
            if (index < 0 || index > _source.Count) return;
            _source.Insert(index, item);
            var go = Instantiate(_itemPrefab, this.transform);
            _children.Add(go);
            IItemRenderer ir = (IItemRenderer)go.GetComponent(itemRendererType);
            ir.data = item;
        }

        public void ReplaceItemAt(object item, int index) {
            // Reuses the existing child and only hands it the new item; out-of-range indices are
            // ignored.
            if (index < 0 || index >= _children.Count) return;
            _source[index] = item;
            
            IItemRenderer ir = (IItemRenderer)_children[index].GetComponent(itemRendererType);
            ir.data = item;

        }

    }

}
