/*
 * Drives the preload and lottery scenes with typed commands and checks shown objects, texts,
 * logged output and the quest results the scene keeps in UserQuestResultRepository. Running, Row
 * and Notice compute the expected texts and paths from the real clock and the winners list. Store
 * and Stored go to the repository directly, so a test can seed results before Load and then read
 * what the scene saved. The constructor runs before each test and sleeps past a round edge that is
 * less than five seconds away, so that Running stays the same for the whole test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using RedLottery;
using Xunit;
using Zalrevik;
using Zalrevik.Data;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    /// <summary>
    /// The lottery scene (and the preload scene) run with typed commands. The rounds follow the real
    /// clock (DateTime.Now): 00:00-06:00, 06:00-12:00, 12:00-18:00, 18:00-23:59; each test starts a
    /// few seconds away from these edges and from midnight.
    /// </summary>
    public class LotterySceneTests : SceneTest
    {
        private const string V = "Lottery/Canvas/LotteryView/";
        private static readonly string[] Spans = { "00:00-06:00", "06:00-12:00", "12:00-18:00", "18:00-23:59" };
        private static readonly int[] Rewards = { 10, 20, 30, 50 };

        public LotterySceneTests()
        {
            var t = DateTime.Now.TimeOfDay;
            // FirstOrDefault gives TimeSpan.Zero when no edge lies within five seconds ahead. From
            // 23:59 on, the target is a full day, which means midnight.
            var until = t >= new TimeSpan(23, 59, 0) ? TimeSpan.FromDays(1)
                : new[] { new TimeSpan(6, 0, 0), new TimeSpan(12, 0, 0), new TimeSpan(18, 0, 0), new TimeSpan(23, 59, 0) }
                    .FirstOrDefault(e => e > t && e - t < TimeSpan.FromSeconds(5));
            // For example, at 11:59:57 the test sleeps 4 s and starts at 12:00:01. When no edge is
            // near, until is zero, which is not above t, so there is no sleep.
            if (until > t) Thread.Sleep(until - t + TimeSpan.FromSeconds(1));
        }

        private static int Running
        {
            // Gives the index of the current round: 05:59 gives 0, 13:00 gives 2 and 23:30 gives
            // 3.
            get { return DateTime.Now.Hour / 6; }
        }

        private static string Row(int i, string part)
        {
            // The [i] suffix picks the i-th QuestRow clone, counted from zero.
            return V + "Home/Quests/QuestRow(Clone)[" + i + "]/" + part;
        }

        private static string Notice(WinningUser w)
        {
            var hex = Convert.ToString(w.userId, 16);
            // Keeps the first two and the last hex digit and replaces the rest with stars, so
            // "a2d08" becomes "a2**8". An id with fewer than three hex digits would make Substring
            // or the star count throw.
            return "恭喜<color='#ffe74b'>" + hex.Substring(0, 2) + new string('*', hex.Length - 3) + hex.Substring(hex.Length - 1)
                + "</color>获得<color='#ffe74b'>" + w.questRewardAmount + "元红包</color>";
        }

        private static UserQuest Result(DateTime day, int round, int joinState, int progress)
        {
            // Round r starts 6·(r-1) hours into the day, so round 2 on 2020-01-01 runs from 06:00
            // to 12:00 and gets the id 2020010102.
            var begin = day.AddHours(6 * (round - 1));
            return new UserQuest
            {
                id = UserQuest.GenerateId(day, round), roundDef = new RoundDef { id = round }, questDate = day,
                questBeginTime = begin, questEndTime = begin.AddHours(6), joinState = joinState, progress = progress
            };
        }

        // Adds to the stored results (a new repository writes only what it holds, so it reads them first).
        private static void Store(IEnumerable<UserQuest> results)
        {
            var repository = new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>();
            repository.SaveAll(repository.FindAll().Concat(results).ToList());
        }

        private static List<UserQuest> Stored()
        {
            // Ordering by id sorts the results by date, then by round.
            return new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>().FindAll().OrderBy(q => q.id).ToList();
        }

        [Fact]
        public void KeyAOpensTheWelcomePageAloneItsCloseButtonShowsAfterTwoSeconds()
        {
            Load("lottery");
            Run("key A");
            Assert.True(Shown(V + "Welcome"));
            Assert.False(Shown(V + "Home") || Shown(V + "History") || Shown(V + "Rule"));
            // The Close button is hidden when the page opens and appears 2 s later. Opening the
            // page again with key A hides it again.
            Assert.False(Shown(V + "Welcome/Close"));
            Run("wait 2");
            Assert.True(Shown(V + "Welcome/Close"));

            Run("click " + V + "Welcome/Close");
            Assert.False(Shown(V + "Welcome"));
            Run("key A");
            Assert.False(Shown(V + "Welcome/Close"));
            Run("click " + V + "Welcome/Enter");
            Assert.False(Shown(V + "Welcome"));
            Assert.True(Shown(V + "Home"));
        }

        [Fact]
        public void HomeShowsTodaysRoundsTheWinnersTickerAndMyId()
        {
            Load("lottery");
            Run("key S", "wait 0.1");
            Assert.False(Shown(V + "Welcome") || Shown(V + "History") || Shown(V + "Rule"));
            for (int i = 0; i < 4; i++)
            {
                Assert.Equal("t" + (i + 1) + "h", TextOf(Row(i, "Round")));
                // At 13:00 Running is 2, so rows 0 and 1 read as ended, row 2 as running and row 3
                // as open to join. Only the running row shows the three red packets still needed.
                Assert.Equal(Spans[i] + (i < Running ? "已结束" : i == Running ? "正在进行" : "可参与"), TextOf(Row(i, "Time")));
                Assert.Equal(Rewards[i] + "元", TextOf(Row(i, "Reward")));
                Assert.Equal("10名", TextOf(Row(i, "Winners")));
                Assert.Equal(i < Running ? "未参与抽奖" : i == Running ? "距离可参与还需领取3个红包" : "", TextOf(Row(i, "Progress")));
            }
            Assert.Null(Find(Row(4, "Round")));
            Assert.Equal("我的ID:a2d08", TextOf(V + "Home/MyId"));

            // The ticker moves to the next winner every 5 s, in the order that FindWinningUsers
            // returns them.
            var winners = StrangeIocUtils.GetInstance<LotteryManager>().FindWinningUsers();
            Assert.Equal(Notice(winners[0]), TextOf(V + "Home/Notice"));
            Run("wait 5");
            Assert.Equal(Notice(winners[1]), TextOf(V + "Home/Notice"));
            Run("wait 5");
            Assert.Equal(Notice(winners[2]), TextOf(V + "Home/Notice"));
        }

        [Fact]
        public void KeyOneAddsToTheRunningRoundAndTheProgressSurvivesARestart()
        {
            Load("lottery");
            Run("key S", "key 1");
            // One key 1 lowers the count still needed from 3 to 2. After the reload the same text
            // comes back, and the store holds one result with progress 1.
            Assert.Equal("距离可参与还需领取2个红包", TextOf(Row(Running, "Progress")));

            Load("lottery");
            Run("key S", "wait 0.1");
            Assert.Equal("距离可参与还需领取2个红包", TextOf(Row(Running, "Progress")));
            Assert.Equal(1, Stored().Single().progress);
        }

        [Fact]
        public void TheJoinButtonJoinsTheRunningRoundOnlyOnceItsGoalIsReached()
        {
            Load("lottery");
            var join = "click " + Row(Running, "Join");
            Run("key S", join);
            // Joining before the goal is reached only logs a refusal and stores nothing.
            Assert.Contains("您未达到参与条件", output.ToString());
            Assert.Equal("距离可参与还需领取3个红包", TextOf(Row(Running, "Progress")));
            Assert.Empty(Stored());

            // Three key 1 presses reach the goal of 3. Joining then stores joinState 1 and the row
            // reads as waiting for the draw.
            Run("key 1", "key 1", "key 1");
            Assert.Equal("您已达成抽奖条件", TextOf(Row(Running, "Progress")));
            Run(join);
            Assert.Equal("等待开奖", TextOf(Row(Running, "Progress")));
            Assert.Equal(1, Stored().Single().joinState);

            // Rows that are not running keep their join button off.
            Run("click " + Row((Running + 1) % 4, "Join"));
            // The (Running + 1) % 4 wraps around, so in the last round this clicks row 0.
            Assert.Contains("is not interactable", output.ToString());
        }

        [Fact]
        public void HistoryShowsMyJoinedFinishedRoundsNewestFirstAtMostSix()
        {
            var day = new DateTime(2020, 1, 1);
            // Eight joined round-1 results fall on Jan 1 to 8, 2020. An unjoined one (joinState 0)
            // and an unfinished one in 2099 must not be listed, so the history runs from Jan 8
            // down to Jan 3, and each row shows 06时, the end of round 1.
            Store(Enumerable.Range(0, 8).Select(k => Result(day.AddDays(k), 1, 1, 3)));
            Store(new[] { Result(day.AddDays(9), 2, 0, 3), Result(new DateTime(2099, 1, 1), 1, 1, 3) });
            Load("lottery");
            Run("key S", "click " + V + "Home/History", "wait 0.1");

            Assert.False(Shown(V + "Home"));
            for (int i = 0; i < 6; i++)
            {
                var row = V + "History/Records/HistoryRow(Clone)[" + i + "]/";
                Assert.Equal(string.Format("01月{0:00}日06时 已开奖", 8 - i), TextOf(row + "Time"));
                Assert.Equal("10元", TextOf(row + "Reward"));
            }
            Assert.Null(Find(V + "History/Records/HistoryRow(Clone)[6]"));
            Assert.Equal(Notice(StrangeIocUtils.GetInstance<LotteryManager>().FindWinningUsers()[0]), TextOf(V + "History/Notice"));
            Assert.Equal("我的ID:a2d08", TextOf(V + "History/MyId"));

            Run("click " + V + "History/Close");
            Assert.True(Shown(V + "Home"));
        }

        [Fact]
        public void AHistoryPageFieldLeftEmptyIsFoundAmongThePages()
        {
            UnityEngine.Headless.HeadlessPlayer.AddScene(9, "lottery-no-history-field", () =>
            {
                Scenes.LotteryScene.Build();
                // Clears LotteryView's private _historyView field in a scene registered under its
                // own name. The History button must still reach the page.
                Scenes.Kit.Set(Find(V + "History").transform.parent.GetComponent<LotteryView>(), "_historyView", null);
            });
            Load("lottery-no-history-field");
            Run("key S", "click " + V + "Home/History");
            Assert.True(Shown(V + "History"));
            Assert.False(Shown(V + "Home"));
        }

        [Fact]
        public void TheRuleButtonShowsTheRulesFromTheStringsTableAndCloseGoesHome()
        {
            Load("lottery");
            Run("key S", "click " + V + "Home/Rule");
            Assert.False(Shown(V + "Home"));
            Assert.Equal("活动规则", TextOf(V + "Rule/Title"));
            Assert.StartsWith("每天四轮。", TextOf(V + "Rule/Body"));

            Run("click " + V + "Rule/Close");
            Assert.False(Shown(V + "Rule"));
            Assert.True(Shown(V + "Home"));
        }

        [Fact]
        public void KeyNineStoresTheSampleResultsAndKeyDDeletesTodays()
        {
            Load("lottery");
            Run("key 9", "key 1");
            // Key 9 stores rounds 1 to 3 for three sample days, with ids such as 2020010801, and
            // key 1 adds today's running round after them. Key D then removes only today's result.
            var samples = new[] { 20200101, 20200108, 20200112 }.SelectMany(d => new[] { d * 100L + 1, d * 100L + 2, d * 100L + 3 });
            var today = UserQuest.GenerateId(DateTime.Today, Running + 1);
            Assert.Equal(samples.Append(today), Stored().Select(q => q.id));

            Run("key D");
            Assert.Equal(samples, Stored().Select(q => q.id));
        }

        [Fact]
        public void PastThirtyTwoStoredResultsTheUntouchedOnesAreRemovedAtStart()
        {
            var day = new DateTime(2020, 1, 1);
            Store(Enumerable.Range(0, 32).Select(k => Result(day.AddDays(k), 1, 0, 0)));
            Load("lottery");
            // Exactly 32 untouched results (joinState 0 and progress 0) are all kept.
            Assert.Equal(32, Stored().Count);

            Store(new[] { Result(day, 2, 1, 0), Result(day, 3, 0, 1) });
            Load("lottery");
            // With two more, one joined and one with progress, the count reaches 34. At the next
            // start every untouched result is removed, leaving only those two.
            Assert.Equal(new long[] { 2020010102, 2020010103 }, Stored().Select(q => q.id));
        }

        [Fact]
        public void ThePreloadSceneLoadsBuildIndexOne()
        {
            Load("preload");
            Run("wait 1");
            // One second after loading, the preload root is gone and the scene at build index 1 is
            // in its place, shown by its RedGift view.
            Assert.Null(Find("PreloadRoot"));
            Assert.NotNull(Find("RedGift/Canvas/RedGiftView"));
        }
    }
}
