/*
 * Debug MonoBehaviour for the arena and guessing features. It ticks the shared RedGift manager
 * once per second and maps key presses to arena events on the context bus, along with local resets
 * of arena data-store fields.
 */
using System;
using Zalrevik;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;

namespace RedLottery
{
	public class ArenaExampleScript : MonoBehaviour
	{
		private IEventDispatcher _ctxDispatcher;
		private RedGift.RedGiftManager _redGiftManager;
		
		public void Start()
		{
			_ctxDispatcher = StrangeIocUtils.GetContextDispatcher();
			_redGiftManager = StrangeIocUtils.GetInstance<RedGift.RedGiftManager>();
			// The first tick comes after one second and then repeats every second.
			InvokeRepeating(nameof(OnTick), 1, 1);
		}
		private void OnTick()
		{
			if (_redGiftManager != null)
				_redGiftManager.OnTick();
		}
		
		public void Update()
		{
			DispatchTestEvent();
		}

		private void DispatchTestEvent()
		{
			// There are no early returns here, so several keys pressed in the same frame each
			// dispatch their own event.
			if (Input.GetKeyDown(KeyCode.A))
			{
				_ctxDispatcher.Dispatch(RedArena.ArenaEventType.HomeOpenReq);
			}
			
			if (Input.GetKeyDown(KeyCode.Alpha3)) //心跳
			{
				_ctxDispatcher.Dispatch(RedArena.ArenaEventType.CheckHeartBeatReq);
			}
			if (Input.GetKeyDown(KeyCode.Alpha1)) //进攻次数恢复
			{ 
				_ctxDispatcher.Dispatch(RedArena.ArenaEventType.AddTicketReq);
			}
			if (Input.GetKeyDown(KeyCode.Alpha0)) //测试过天，刷新相关数据
			{
				var dataStore =  StrangeIocUtils.GetInstance<RedArena.ArenaDataStore>();
				// Sets addTicketReadyTime to DateTime.MinValue, which every real time is later
				// than, and clears the last notice record id.
				dataStore.addTicketReadyTime = DateTime.MinValue;
				dataStore.lastNoticeRecordId = null;
			}
			if (Input.GetKeyDown(KeyCode.R)) //测试最后一次进攻消息发起 失败
			{
				// Wraps a record entry whose state is MemberStateWin and sends it as an
				// AttackResult event.
				var memberInfo = new RedArena.ArenaMemberInfo(new RedArena.PsArenaRecordEntry(){state = RedArena.ArenaConsts.MemberStateWin});
				_ctxDispatcher.Dispatch(RedArena.ArenaEventType.AttackResult, memberInfo);
			}
			if (Input.GetKeyDown(KeyCode.S)) //测试竞猜打开
			{
				_ctxDispatcher.Dispatch(RedArena.ArenaEventType.OpenGuessingGame);
			}
		}
	}
}
