/*
 * Arena message names, used both as keys in the two-way message mapping and as event types on the
 * message dispatcher; each value equals its constant's name.
 */
using Zalrevik;

namespace RedArena
{
    public class ArenaMessageType
    {
        public const string redArena_getRedArena = "redArena_getRedArena";
        
        public const string redArena_getTargetUsers = "redArena_getTargetUsers";

        public const string redArena_addTicket = "redArena_addTicket";

        public const string redArena_attackTarget = "redArena_attackTarget";

        public const string redArena_checkHeartBeat = "redArena_checkHeartBeat";
    }
}
