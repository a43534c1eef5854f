using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine.Headless;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The arena scene against the server stand-in. The first arena reply comes at 10 s (the sign-in
    /// lands at 1 s), and the first heartbeat right after it brings the first raid. The add-ticket
    /// countdown compares the server's ready time with the real clock (DateTime.Now).
    /// </summary>
    public class ArenaSceneTests : SceneTest
    {
        const string Home = "Canvas/ArenaView/Home", Row = Home + "/Pages/Group1/List/TargetRow(Clone)";
        const string Hands = "Canvas/ArenaView/Guessing/Hands", Notice = "Canvas/ArenaView/Notice";

        /// <summary>
        /// Matches by exact request type name, so "redArena_checkHeartBeat" and
        /// "redArena_getRedArena" are counted separately.
        /// </summary>
        int Count(string type) => user.Received.Count(t => t == type);

        [Fact]
        public void HomeShowsTicketsTargetsAndDefenseRecordsNewestFirst()
        {
            Load("arena");
            // At 4 s the first arena reply (10 s) has not come yet, but the home page already
            // shows 3 tickets, and the Defense page shows its Empty placeholder.
            Run("wait 3", "key A", "toggle " + Home + "/Tabs/Defense", "wait 1");
            Assert.True(Shown(Home));
            Assert.False(Shown("Canvas/ArenaView/History") || Shown(Notice) || Shown("Canvas/ArenaView/Guessing"));
            Assert.Equal("3", TextOf(Home + "/Tickets"));
            Assert.True(Shown(Home + "/Pages/Group2/Empty"));
            Assert.True(Shown(Home + "/AddTicket/Text") && !Shown(Home + "/AddTicket/Time"));
            // Wait 7 brings the clock to 11 s, past the first reply and raid. The two key 3
            // presses send the second and third heartbeats, and the third brings a raid of 0.30,
            // so the Defense list later reads -0.30 before -0.20, newest first.
            Run("wait 7", "key 3", "key 3", "key A", "toggle " + Home + "/Tabs/Targets");
            var target = user.Arena.targetUsers[0];
            Assert.Equal(3, Find(Home + "/Pages/Group1/List").transform.childCount);
            // The user label is the id in lowercase hexadecimal, so an id of 255 reads 用户ff.
            Assert.Equal("用户" + Convert.ToString(target.userId, 16), TextOf(Row + "/User"));
            // F gives the culture's default decimal places, so a balance of 1.5 shows as 1.50元
            // under the invariant culture.
            Assert.Equal($"{target.balance:F}元", TextOf(Row + "/Balance"));
            Assert.Equal($"+{target.bonus:F}元", TextOf(Row + "/Bonus"));
            Assert.Equal($"-{target.loss:F}元", TextOf(Row + "/Loss"));
            Assert.True(Shown(Row + "/State/Idle"));
            Run("toggle " + Home + "/Tabs/Defense");
            Assert.False(Shown(Home + "/Pages/Group2/Empty"));
            Assert.Equal(new[] { "-0.30元", "-0.20元" }, Find(Home + "/Pages/Group2/List").GetComponentsInChildren<Text>()
                .Where(t => t.name == "Loss" && t.transform.parent.name == "DefenseRow(Clone)").Select(t => t.text));
        }

        [Fact]
        public void ArenaIsPolledUntilTheFirstReplyThenHeartbeatsEvery600Seconds()
        {
            Load("arena");
            Run("wait 9");
            Assert.Equal(0, Count("redArena_getRedArena"));
            Run("wait 2");
            Assert.Equal(1, Count("redArena_getRedArena"));
            Assert.Equal(1, Count("redArena_checkHeartBeat"));
            // At 601 s, less than 600 s have passed since the first heartbeat at about 10 s, so
            // there is still only one. The wait to 611 s brings the second, while getRedArena is
            // not sent again.
            Run("wait 590");
            Assert.Equal(1, Count("redArena_checkHeartBeat"));
            Run("wait 10");
            Assert.Equal(1, Count("redArena_getRedArena"));
            Assert.Equal(2, Count("redArena_checkHeartBeat"));
        }

        [Fact]
        public void AttackPlaysTheGuessingGameAndShowsTheResult()
        {
            Load("arena");
            Run("wait 11", "key A");
            var target = user.Arena.targetUsers[0];
            Run("click " + Row + "/Attack");
            // Starting the attack spends a ticket at once, so 3 becomes 2 before any round is
            // played.
            Assert.Equal(2, user.Arena.tickets);
            Assert.True(Shown("Canvas/ArenaView/Guessing/Begin"));
            bool draw = false;
            // Plays at most six rounds of Stone. Each round shows both arms 0.9 s after the
            // choice, then waits 1.5 s more, and the loop ends as soon as the result page appears.
            for (int i = 0; i < 6 && !Shown("Canvas/ArenaView/Result"); i++)
            {
                Run("toggle " + Hands + "/Stone", "wait 0.9");
                Assert.Equal("Stone", Find("Canvas/ArenaView/Guessing/MeArm").GetComponent<Image>().sprite.name);
                Assert.True(Shown("Canvas/ArenaView/Guessing/TargetArm"));
                // The |= keeps a draw seen in any round, so the assertion after the loop needs
                // only one draw among the rounds played.
                draw |= Shown("Canvas/ArenaView/Guessing/Result/Draw");
                Run("wait 1.5");
            }
            Assert.True(draw);
            Assert.True(Shown("Canvas/ArenaView/Result/Win") && !Shown("Canvas/ArenaView/Guessing"));
            Assert.Equal($"+{target.bonus:F}元", TextOf("Canvas/ArenaView/Result/Amount"));
            Assert.Single(user.Arena.attackRecords);
            Run("click Canvas/ArenaView/Result/Close");
            Assert.False(Shown("Canvas/ArenaView/Result"));
        }

        [Fact]
        public void AddTicketShowsTheAdAddsATicketAndCountsDown()
        {
            Load("arena");
            Run("wait 11", "key A", "click " + Home + "/AddTicket", "wait 1");
            Assert.Equal(4, user.Arena.tickets);
            Assert.Equal("4", TextOf(Home + "/Tickets"));
            // The countdown reads minutes:seconds, and the pattern accepts anything from 04:00 to
            // 05:59 measured against DateTime.Now.
            Assert.Matches(new Regex("^0[45]:[0-5][0-9]$"), TextOf(Home + "/AddTicket/Time"));
            Assert.False(Find(Home + "/AddTicket").GetComponent<Button>().interactable);
        }

        [Fact]
        public void RefreshAsksForANewTargetList()
        {
            Load("arena");
            Run("wait 11", "key A");
            var before = TextOf(Row + "/User");
            Run("click " + Home + "/Refresh");
            Assert.Equal(1, Count("redArena_getTargetUsers"));
            // The first row must change and must match the first target of the list the server
            // sent back for the refresh.
            Assert.NotEqual(before, TextOf(Row + "/User"));
            Assert.Equal("用户" + Convert.ToString(user.Arena.targetUsers[0].userId, 16), TextOf(Row + "/User"));
        }

        [Fact]
        public void HistoryShowsAttackRecordsAndTotalThenCloseGoesHome()
        {
            Load("arena");
            // History is opened right after the attack click, without any round being played, and
            // it already lists that attack as a win with a total of 1.
            Run("wait 11", "key A", "click " + Row + "/Attack", "click " + Home + "/History");
            Assert.True(Shown("Canvas/ArenaView/History") && !Shown(Home));
            Assert.Equal("抢夺成功总次数:1", TextOf("Canvas/ArenaView/History/Total"));
            Assert.True(Shown("Canvas/ArenaView/History/List/AttackRow(Clone)/State/Win"));
            Run("click Canvas/ArenaView/History/Close");
            Assert.True(Shown(Home) && !Shown("Canvas/ArenaView/History"));
        }

        [Fact]
        public void DefenseNoticeOpensDetailAndRevengeTip()
        {
            Load("arena");
            Run("wait 11");
            var raid = user.Arena.defenseRecords.Last();
            Assert.True(Shown(Notice));
            // The raider id is shown in hexadecimal, and 0.20 is the amount of the first raid.
            Assert.Equal($"您在世界抢夺中被用户{Convert.ToString(raid.userId, 16)}抢走了0.20元", TextOf(Notice + "/Text"));
            Run("click " + Notice + "/Detail");
            // Detail switches to the Defense page (Group2), hides the targets page, closes the
            // notice and turns the Defense tab on.
            Assert.True(Shown(Home + "/Pages/Group2") && !Shown(Home + "/Pages/Group1") && !Shown(Notice));
            Assert.True(Find(Home + "/Tabs/Defense").GetComponent<Toggle>().isOn);
            // The two key 3 presses bring the third heartbeat and its raid, and closing the notice
            // for it shows the revenge tip.
            Run("key 3", "key 3", "click " + Notice + "/Close");
            Assert.True(Shown(Home + "/RevengeTip") && !Shown(Notice));
        }

        [Fact]
        public void KeyZeroClearsTheStoredNoticeSoTheLastRaidIsNoticedAgain()
        {
            Load("arena");
            Run("wait 11", "click " + Notice + "/Close", "key 0");
            // After key 0 the stored notice data holds null and the default DateTime, which prints
            // as 01/01/0001.
            Assert.StartsWith("{\"f1\":null,\"f2\":\"01/01/0001", UnityEngine.PlayerPrefs.GetString("RedArena.ArenaDataStore"));
            // This second heartbeat brings no new raid, so the record count stays at one, yet the
            // cleared store makes the last raid show its notice again.
            Run("key 3");
            Assert.Equal(2, Count("redArena_checkHeartBeat"));
            Assert.Single(user.Arena.defenseRecords);
            Assert.True(Shown(Notice));
        }

        [Fact]
        public void AttackWithoutTicketsShowsTheNoticeAndSendsNothing()
        {
            Load("arena");
            Run("wait 11", "key A");
            // Three attacks spend all three tickets. The fourth click sends no attackTarget
            // request, so the count stays at 3 and the scene logs the out-of-tickets message.
            for (int i = 0; i < 3; i++) Run("click " + Row + "/Attack", "click " + Home + "/Refresh");
            Run("click " + Row + "/Attack");
            Assert.Equal(0, user.Arena.tickets);
            Assert.Equal(3, Count("redArena_attackTarget"));
            Assert.Contains("抢夺次数已用尽", output.ToString());
        }

        [Fact]
        public void AddTicketDuringTheCooldownIsRefusedByTheServer()
        {
            Load("arena");
            // The first key 1 adds a ticket (3 to 4). The second, inside the cooldown, is still
            // sent but answered with 409, so both requests count and the tickets stay at 4.
            Run("wait 11", "key 1", "key 1");
            Assert.Equal(2, Count("redArena_addTicket"));
            Assert.Equal(4, user.Arena.tickets);
            Assert.Contains("code=409", output.ToString());
        }

        [Fact]
        public void NoticeIsNotShownWhileTheGuessingGameOrALotteryPageIsOpen()
        {
            Load("arena");
            // The two key 3 presses after key S bring the raid of the third heartbeat (records 1
            // to 2), yet no notice is shown.
            Run("wait 11", "click " + Notice + "/Close", "key S", "key 3", "key 3");
            Assert.Equal(2, user.Arena.defenseRecords.Count);
            Assert.False(Shown(Notice));
            Run("key A", "key 3");
            Find("Canvas/Lottery/Welcome").SetActive(true);
            // The fifth heartbeat brings a third raid while the lottery welcome page is active,
            // and the notice still stays hidden.
            Run("key 3");
            Assert.Equal(3, user.Arena.defenseRecords.Count);
            Assert.False(Shown(Notice));
        }

        [Fact]
        public void NoticeIsShownOncePerRecordAcrossRestarts()
        {
            // The prefs are kept in a file so that the second run, after Reset, reads what the
            // first one wrote.
            var prefs = Path.Combine(resources, "prefs.json");
            HeadlessPlayer.PrefsFile = prefs;
            Load("arena");
            Run("wait 11", "key 3", "key 3");
            Assert.True(Shown(Notice));
            HeadlessPlayer.Reset();
            HeadlessPlayer.PrefsFile = prefs;
            Scenes.BuildList.Register();
            HeadlessPlayer.LoadScene("arena");
            Run("wait 11");
            // The request log outlives Reset: 3 heartbeats in the first run (the first plus two
            // key 3) and 1 in the second make 4. The raid noticed in the first run is not noticed
            // again.
            Assert.Equal(4, Count("redArena_checkHeartBeat"));
            Assert.False(Shown(Notice));
        }
    }
}
