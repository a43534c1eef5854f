/*
 * Unity context view whose Awake builds the RedGift context around itself.
 */
using UnityEngine;
using strange.extensions.context.impl;

namespace RedGift
{
	public class RedGiftContextView : ContextView
	{
		void Awake()
		{
			context = new RedGiftContext(this);
		}
	}
}
