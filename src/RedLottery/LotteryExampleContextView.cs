/*
 * Unity entry point that creates the lottery context in Awake, passing itself as the root view.
 */
using strange.extensions.context.api;
using strange.extensions.context.impl;
using UnityEngine;

namespace RedLottery
{
    public class LotteryExampleContextView : ContextView
    {
		void Awake() {
            context = new LotteryExampleContext(this);
        }
	}
}
