/*
 * Keeps a one-to-one map between opcode strings and message types as two dictionaries that
 * AddMapping fills together, so a lookup works in either direction. Each opcode and each type can
 * be registered once, and the first registration wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


namespace RedGift {
    public class MessageMapping {
        
        private IDictionary<string, Type> opCodeTypeMap = new Dictionary<string, Type>();
        private IDictionary<Type, string> typeOpCodeMap = new Dictionary<Type, string>();
    
        public void AddMapping(string opCode, Type messageType) {
        
            // A null opcode or type is dropped silently, which leaves that opcode out of this map.
            if (opCode == null || messageType == null) {
                return;
            }

            // Both duplicate checks run before either Add, so a rejected pair leaves both
            // dictionaries unchanged.
            if (opCodeTypeMap.ContainsKey(opCode)) {
                Debug.LogWarningFormat("[MessageMapping] AddMapping opCode exists: {0}", opCode);
                return;
            }
        
            if (typeOpCodeMap.ContainsKey(messageType)) {
                Debug.LogWarningFormat("[MessageMapping] AddMapping messageType exists: {0}", messageType);
                return;
            }

            opCodeTypeMap.Add(opCode, messageType);
            typeOpCodeMap.Add(messageType, opCode);
        }

        public string GetMessageOpCode(Type messageType)
        {
            if (typeOpCodeMap.ContainsKey(messageType))
            {
                return typeOpCodeMap[messageType];
            }

            return null;
        }
    
        public Type GetMessageClass(string opCode)
        {
            if (opCodeTypeMap.ContainsKey(opCode))
            {
                return opCodeTypeMap[opCode];
            }

            return null;
        }


        public void dump() {
        }
    
    }
}
