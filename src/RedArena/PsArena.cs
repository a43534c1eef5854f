/*
 * Message classes for arena traffic. PsArena and PsArenaRecordEntry carry arena data. The Cs types
 * are the requests ArenaManager sends, and the Sc types are the replies its handlers receive, each
 * carrying a PsArena. All derive from a local BasedProtoMsg that shadows the RedGift base.
 */
using Zalrevik;
using System.Collections.Generic;
using RedArena;

namespace RedArena
{
    public abstract class BasedProtoMsg : RedGift.BasedProtoMsg
    {
        /// <summary>
        /// This reflection-based text is what the "{0}" log lines in ArenaManager print for each
        /// reply.
        /// </summary>
        public override string ToString()
        {
            return ObjectUtils.ToStringReflection(this);
        }
    }
    
    public class PsArena : BasedProtoMsg
    {
        /// <summary>
        /// ArenaManager refuses attacks when this is 0 or below.
        /// </summary>
        private int _tickets;
        public int tickets
        {
            get { return _tickets; }
            set { _tickets = value; }
        }
        private int _totalAttacks;
        public int totalAttacks
        {
            get { return _totalAttacks; }
            set { _totalAttacks = value; }
        }
        /// <summary>
        /// Kept as text; ArenaInfo.addTicketReadyDate parses it with the pattern "yyyy-MM-dd
        /// HH:mm:ss".
        /// </summary>
        private string _addTicketReadyTime;
        public string addTicketReadyTime
        {
            get { return _addTicketReadyTime; }
            set { _addTicketReadyTime = value; }
        }
        /// <summary>
        /// A null list here becomes an empty list in ArenaInfo.
        /// </summary>
        private List<PsArenaRecordEntry> _targetUsers;
        public List<PsArenaRecordEntry> targetUsers
        {
            get { return _targetUsers; }
            set { _targetUsers = value; }
        }
        /// <summary>
        /// ArenaManager treats the last entry of this list as the newest defense record for its
        /// notice.
        /// </summary>
        private List<PsArenaRecordEntry> _defenseRecords;
        public List<PsArenaRecordEntry> defenseRecords
        {
            get { return _defenseRecords; }
            set { _defenseRecords = value; }
        }
        private List<PsArenaRecordEntry> _attackRecords;
        public List<PsArenaRecordEntry> attackRecords
        {
            get { return _attackRecords; }
            set { _attackRecords = value; }
        }
    }
    
    /// <summary>
    /// Public fields rather than properties; the heartbeat notice compares id with the stored id,
    /// and userId is shown in hexadecimal.
    /// </summary>
    public class PsArenaRecordEntry : BasedProtoMsg
    {
        public string id;
        public long userId;
        public int state;
        public double balance;
        public double bonus;
        public double loss;
    }
    
    /// <summary>
    /// Carries no fields; the request alone asks for the arena.
    /// </summary>
    public class CsArenaGetArena : BasedProtoMsg
    {
    }
    
    public class ScArenaGetArena : BasedProtoMsg
    {
        private PsArena _redArena;
        public PsArena redArena
        {
            get { return _redArena; }
            set { _redArena = value; }
        }
    }
    
    /// <summary>
    /// RequestRefreshTarget always sends 1 here.
    /// </summary>
    public class CsArenaGetTargetUsers : BasedProtoMsg
    {
        private int _refreshFlag;
        public int refreshFlag
        {
            get { return _refreshFlag; }
            set { _refreshFlag = value; }
        }
    }
    
    public class ScArenaGetTargetUsers : BasedProtoMsg
    {
        private PsArena _redArena;
        public PsArena redArena
        {
            get { return _redArena; }
            set { _redArena = value; }
        }
    }
    
    public class CsArenaAddTicket : BasedProtoMsg
    {
    }
    
    public class ScArenaAddTicket : BasedProtoMsg
    {
        private PsArena _redArena;
        public PsArena redArena
        {
            get { return _redArena; }
            set { _redArena = value; }
        }
    }
    
    /// <summary>
    /// Filled by RequestAttack from the record type and id taken from the attack event.
    /// </summary>
    public class CsArenaAttackTarget : BasedProtoMsg
    {
        private int _recordType;
        public int recordType
        {
            get { return _recordType; }
            set { _recordType = value; }
        }
        private string _recordId;
        public string recordId
        {
            get { return _recordId; }
            set { _recordId = value; }
        }
    }
    
    /// <summary>
    /// The handler refreshes the arena from redArena and wraps attackTarget as the last attack
    /// result.
    /// </summary>
    public class ScArenaAttackTarget : BasedProtoMsg
    {
        private int _recordType;
        public int recordType
        {
            get { return _recordType; }
            set { _recordType = value; }
        }
        private string _recordId;
        public string recordId
        {
            get { return _recordId; }
            set { _recordId = value; }
        }
        private PsArena _redArena;
        public PsArena redArena
        {
            get { return _redArena; }
            set { _redArena = value; }
        }
        private PsArenaRecordEntry _attackTarget;
        public PsArenaRecordEntry attackTarget
        {
            get { return _attackTarget; }
            set { _attackTarget = value; }
        }
    }
    
    /// <summary>
    /// Carries no fields; ArenaManager sends it on each heartbeat tick and on the heartbeat request
    /// event.
    /// </summary>
    public class CsArenaCheckHeartBeat : BasedProtoMsg
    {
    }
}
