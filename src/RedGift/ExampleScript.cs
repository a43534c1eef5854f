/*
 * Debug MonoBehaviour that turns key presses into RedGift context events. A asks for bag info, S
 * asks for a quest-state check, D opens the accept view and F opens the gem exchange view. R
 * builds sample goods options, and T logs two integer options from the option manager.
 */
using System.Collections.Generic;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedGift
{
    public class ExampleScript : MonoBehaviour
    {
        private IEventDispatcher _ctxDispatcher;

        public void Start()
        {
            // Update only acts through this dispatcher, which is cached once from the context.
            _ctxDispatcher = StrangeIocUtils.GetContextDispatcher();
        }

        public void Update()
        {
            DispatchTestEvent();
        }

        /// <summary>
        /// Update polls this every frame. Keys are checked in a fixed order and each handled branch
        /// returns, so if A and S go down in the same frame, only the bag-info request is sent.
        /// </summary>
        private void DispatchTestEvent()
        {
            if (Input.GetKeyDown(KeyCode.A))
            {
                _ctxDispatcher.Dispatch(RedGiftEvents.BagInfoReq);
                return;
            }

            if (Input.GetKeyDown(KeyCode.S))
            {
                _ctxDispatcher.Dispatch(RedGiftEvents.CheckQuestStateReq);
                return;
            }

            if (Input.GetKeyDown(KeyCode.D))
            {
                _ctxDispatcher.Dispatch(RedGiftEvents.AcceptOpenReq);
                return;
            }                

            if (Input.GetKeyDown(KeyCode.F))
            {
                _ctxDispatcher.Dispatch(RedGiftEvents.ExchangeGemOpenReq);
                return;
            }

            if (Input.GetKeyDown(KeyCode.R))
            {
                // Builds four sample goods options into a local list: one of type 1 for 10, and
                // three of type 0 for 20, 50 and 100.
                var gemOpt = new PsRedGiftGoodsOpt
                {
                    type = 1,
                    amount = 10,
                };
                var gemOpt2 = new PsRedGiftGoodsOpt
                {
                    type = 0,
                    amount = 20,
                };
                var gemOpt3 = new PsRedGiftGoodsOpt
                {
                    type = 0,
                    amount = 50,
                };
                var gemOpt4 = new PsRedGiftGoodsOpt
                {
                    type = 0,
                    amount = 100,
                };
                var lis = new List<PsRedGiftGoodsOpt>{gemOpt,gemOpt2,gemOpt3,gemOpt4};
                return;
            }

            if (Input.GetKeyDown(KeyCode.T))
            {
                // The option manager is resolved from the container on each press, and keys "1001"
                // and "1002" are read as int.
                var gpvOM = StrangeIocUtils.GetInstance<IGpvOptionManager>();
                Debug.Log($"Test 1001 : {gpvOM.GetValue<int>("1001")}");
                Debug.Log($"Test 1002 : {gpvOM.GetValue<int>("1002")}");
            }
        }
    }
}
