/*
 * Holds two MessageMappings, Cs and Sc, filled under the same opcodes.
 */
using System;

namespace RedGift {
    public class TwoWayMessageMapping {
        
        private MessageMapping csMessageMap = new MessageMapping();
        private MessageMapping scMessageMap = new MessageMapping();
    
        public void AddMapping(string opCode, Type csType, Type scType) {

            // Each map checks duplicates on its own, so one side can register while the other
            // rejects.
            csMessageMap.AddMapping(opCode, csType);
            scMessageMap.AddMapping(opCode, scType);

        }

        public MessageMapping CsMapping {
            get => csMessageMap;
        }

        public MessageMapping ScMapping {
            get => scMessageMap;
        }
        
    }
}
