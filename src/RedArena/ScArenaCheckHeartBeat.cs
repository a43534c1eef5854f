/*
 * Protocol message type derived from BasedProtoMsg that carries one PsArena value in redArena.
 */
using UnityEngine;

namespace RedArena
{
    public class ScArenaCheckHeartBeat : BasedProtoMsg 
    {
        private PsArena redArena_;
        public PsArena redArena
        {
            get { return redArena_; }
            set
            {
                redArena_ = value;
            }
        }
    }
}
