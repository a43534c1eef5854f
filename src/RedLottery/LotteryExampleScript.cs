/*
 * A debug MonoBehaviour that turns key presses into lottery events and direct edits of the quest
 * repositories. Start fetches the context dispatcher, and every frame Update checks a fixed set of
 * keys. Some keys dispatch lottery request events, one deletes today's quests, and one saves test
 * quests for three fixed dates.
 */
using System;
using UnityEngine;
using strange.extensions.context.impl;
using strange.extensions.context.api;
using strange.extensions.command.api;
using strange.extensions.command.impl;
using strange.extensions.mediation.api;
using strange.extensions.mediation.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using strange.extensions.dispatcher.eventdispatcher.impl;
using strange.extensions.injector.api;
using Zalrevik;

namespace RedLottery
{
    public class LotteryExampleScript : MonoBehaviour
    {
        private IEventDispatcher eventsDispatcher;

        /// <summary>
        /// Unity runs Start before the first Update, so eventsDispatcher is set before HandleDebug
        /// dispatches with it.
        /// </summary>
        public void Start()
        {
            eventsDispatcher = StrangeIocUtils.GetContextDispatcher();
        }

        public void Update()
        {
            HandleDebug();
        }

        /// <summary>
        /// Each key is checked on its own, so several keys pressed in the same frame all take
        /// effect, in this order.
        /// </summary>
        private void HandleDebug()
        {
            if (Input.GetKeyDown(KeyCode.A)) // 活动Alert
            {
                eventsDispatcher.Dispatch(LotteryEventType.WelcomeOpenReq);
            }

            if (Input.GetKeyDown(KeyCode.S)) // 活动页面
            {
                eventsDispatcher.Dispatch(LotteryEventType.HomeOpenReq);
            }

            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                eventsDispatcher.Dispatch(LotteryEventType.SpiRedGiftRewardReceived);
            }

            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                var repository = StrangeIocUtils.GetInstance<RoundDefRepository>();
            }

            if (Input.GetKeyDown(KeyCode.D)) // 删除当日竞赛
            {
                var repository = StrangeIocUtils.GetInstance<UserQuestResultRepository>();
                // The predicate uses exact equality with DateTime.Today, so only quests whose
                // questDate has no time part are matched.
                var deleteQuests = repository.FindAll(q => q.questDate == DateTime.Today);
                repository.DeleteAll(deleteQuests);
            }

            if (Input.GetKeyDown(KeyCode.J)) // 请求题目列表
            {
                eventsDispatcher.Dispatch(LotteryEventType.UserQuestListReq);
            }

            if (Input.GetKeyDown(KeyCode.Alpha9)) // 增加题目
            {
                var repository = StrangeIocUtils.GetInstance<UserQuestResultRepository>();
                var roundRepository = StrangeIocUtils.GetInstance<RoundDefRepository>();
                var dates = new DateTime[]
                {
                    DateTime.ParseExact("2020-01-01", "yyyy-MM-dd", null),
                    DateTime.ParseExact("2020-01-08", "yyyy-MM-dd", null),
                    DateTime.ParseExact("2020-01-12", "yyyy-MM-dd", null)
                };
                var roundIds = new int[] { 1, 2, 3 };
                // Three dates times three rounds gives nine quests, each saved as soon as it is
                // built.
                foreach (var questDate in dates)
                {
                    foreach (var roundId in roundIds)
                    {
                        // Each round id must exist in RoundDefRepository, because round is
                        // dereferenced right after the lookup.
                        var round = roundRepository.FindById(roundId);
                        // joinState is 0 or 1, since Random.Range with ints excludes its upper
                        // bound of 2. Begin and end times come from the round's time parts, read
                        // with the "HH:mm" pattern.
                        var userQuest = new UserQuest
                        {
                            id = UserQuest.GenerateId(questDate, round.id),
                            roundDef = round,
                            joinState = UnityEngine.Random.Range(0, 2),
                            questDate = questDate,
                            questBeginTime = DateUtils.AddTimePart(questDate, round.beginTimePart, "HH:mm"),
                            questEndTime = DateUtils.AddTimePart(questDate, round.endTimePart, "HH:mm")
                        };
                        repository.Save(userQuest);
                    }
                }
                {
                    // This block builds quests for the first date and rounds 1 to 3 again, with
                    // fixed values: joinState 1, 0 and 0, and progress 2 for round 3. GenerateId
                    // gets the same date and round ids here as in the loop.
                    var questDate = DateTime.ParseExact("2020-01-01", "yyyy-MM-dd", null);
                    var round = roundRepository.FindById(1);
                    // Here each time is built by joining the date and the round's time part into
                    // one string, so a time part of "09:30" gives the quest date at 09:30. A time
                    // part not in "HH:mm" form makes ParseExact throw.
                    var round1Quest = new UserQuest
                    {
                        id = UserQuest.GenerateId(questDate, round.id),
                        roundDef = round,
                        joinState = 1,
                        questDate = questDate,
                        questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.beginTimePart), "yyyy-MM-dd HH:mm", null),
                        questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.endTimePart), "yyyy-MM-dd HH:mm", null)
                    };
                    repository.Save(round1Quest);
                    
                    round = roundRepository.FindById(2);
                    var round2Quest = new UserQuest
                    {
                        id = UserQuest.GenerateId(questDate, round.id),
                        roundDef = round,
                        joinState = 0,
                        questDate = questDate,
                        questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.beginTimePart), "yyyy-MM-dd HH:mm", null),
                        questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.endTimePart), "yyyy-MM-dd HH:mm", null)
                    };
                    repository.Save(round2Quest);
                    
                    round = roundRepository.FindById(3);
                    var round3Quest = new UserQuest
                    {
                        id = UserQuest.GenerateId(questDate, round.id),
                        roundDef = round,
                        joinState = 0,
                        progress = 2,
                        questDate = questDate,
                        questBeginTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.beginTimePart), "yyyy-MM-dd HH:mm", null),
                        questEndTime = DateTime.ParseExact(string.Format("{0:yyyy-MM-dd} {1}", questDate, round.endTimePart), "yyyy-MM-dd HH:mm", null)
                    };
                    repository.Save(round3Quest);
                }
            }
        }
    }
}
