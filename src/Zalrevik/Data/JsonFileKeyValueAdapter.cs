/*
 * Holds per-entity store settings and an adapter whose FindAll returns null. Its private loader
 * reads a text asset from Unity Resources and parses it with LitJson, returning early when the
 * asset is not found.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using JetBrains.Annotations;
using Action = System.Action;
using UnityEngine;
using LitJson;
using Type = System.Type;

namespace Zalrevik.Data {
    public class StoreEntityInformation {
        public string resourceLocation { get; set; }
        public bool isRootElements { get; set; }
        public string keySpace { get; set; }
        public Type entityType { get; set; }
    }

    public class JsonFileAdapter {
        public IEnumerable FindAll(Type entityType, string keySpace, string resourceLocation) {
            return null;
        }
        
        /// <summary>
        /// table is a Resources path without a file extension, as Resources.Load expects.
        /// </summary>
        private void loadJsonLobby(string table) {
            var textAsset = Resources.Load<TextAsset>(table);
            if (textAsset == null) {
                return;
            }

            var ret = LitJson.JsonMapper.ToObject(textAsset.text);
        }
    }
}
