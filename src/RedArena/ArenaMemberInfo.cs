/*
 * Wraps one PsArenaRecordEntry and exposes its id and a display name.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

namespace RedArena
{
    public class ArenaMemberInfo
    {
        private PsArenaRecordEntry _source;
        
        public ArenaMemberInfo(PsArenaRecordEntry entry)
        {
            _source = entry;
        }

        /// <summary>
        /// The name is the user id in lowercase hexadecimal; userId 255 gives "ff".
        /// </summary>
        public string displayUsername
        {
            get
            {
                return Convert.ToString(_source.userId, 16);
            }
        }
        
        public PsArenaRecordEntry source { get { return _source; } }
        
        public string id { get { return source.id; } }

    }
}
