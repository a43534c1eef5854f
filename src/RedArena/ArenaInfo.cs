/*
 * Wraps a PsArena snapshot and converts its three record lists into ArenaMemberInfo lists once, at
 * construction, so readers get lists that are never null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Zalrevik;

namespace RedArena
{
    public class ArenaInfo
    {
        private PsArena _source;
        private List<ArenaMemberInfo> _targetUsers;
        private List<ArenaMemberInfo> _defenseRecords;
        private List<ArenaMemberInfo> _attackRecords;

        /// <summary>
        /// The wrapper lists are built here once, so later changes to the PsArena lists do not
        /// reach them; ArenaManager builds a new ArenaInfo for each reply instead.
        /// </summary>
        public ArenaInfo(PsArena arena)
        {
            _source = arena;
            _targetUsers = toInfoList(arena.targetUsers);
            _defenseRecords = toInfoList(arena.defenseRecords);
            _attackRecords = toInfoList(arena.attackRecords);
        }
        
        public PsArena source { get { return _source; } }

        public List<ArenaMemberInfo> targetUsers
        {
            get { return _targetUsers; }
        }

        public List<ArenaMemberInfo> defenseRecords
        {
            get { return _defenseRecords; }
        }

        public List<ArenaMemberInfo> attackRecords
        {
            get { return _attackRecords; }
        }

        public DateTime addTicketReadyDate
        {
            get
            {
                DateTime date = DateTime.MinValue;
                // The server string must match "yyyy-MM-dd HH:mm:ss" exactly. A null or
                // differently formatted value leaves date at DateTime.MinValue, and the null
                // provider means the current culture applies.
                DateTime.TryParseExact(_source.addTicketReadyTime, "yyyy-MM-dd HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out date);
                return date;
            }
        }

        private List<ArenaMemberInfo> toInfoList(List<PsArenaRecordEntry> entryList)
        {
            if (entryList == null)
            {
                return new List<ArenaMemberInfo>(0);
            }
            List<ArenaMemberInfo> list = new List<ArenaMemberInfo>();
            foreach (var r in entryList)
            {
                list.Add(new ArenaMemberInfo(r));
            }
            return list;
        }
    }
}
