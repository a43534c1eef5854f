/*
 * Unit tests of the rules that need no scene. TwoWayMessageMapping is checked on first-come
 * registration in both directions, and UserQuest on how its state follows from clock, progress and
 * join state, and on its id format. GuessingGame derives the opponent's hand from a result, and
 * ArenaInfo parses its ready time and defaults its lists.
 */
using System;
using RedArena;
using RedGift;
using RedLottery;
using Xunit;

namespace Game.Tests
{
    public class MessageMappingTests
    {
        [Fact]
        public void FirstRegistrationIsKeptAndNullsAreSkipped()
        {
            // The first registration wins per opcode and per type: "a" keeps its first pair, "b"
            // gets only its server type because CsRedGiftBag already maps to "a", a null type is
            // skipped, and CsSystemKeepAlive stays unmapped because "a" was taken.
            var mapping = new TwoWayMessageMapping();
            mapping.AddMapping("a", typeof(CsRedGiftBag), typeof(ScRedGiftBag));
            mapping.AddMapping("a", typeof(CsSystemKeepAlive), typeof(ScSystemKeepAlive));
            mapping.AddMapping("b", typeof(CsRedGiftBag), typeof(ScSystemKeepAlive));
            mapping.AddMapping("err", null, typeof(ScSystemError));

            Assert.Equal(typeof(CsRedGiftBag), mapping.CsMapping.GetMessageClass("a"));
            Assert.Equal(typeof(ScRedGiftBag), mapping.ScMapping.GetMessageClass("a"));
            Assert.Null(mapping.CsMapping.GetMessageClass("b"));
            Assert.Equal("b", mapping.ScMapping.GetMessageOpCode(typeof(ScSystemKeepAlive)));
            Assert.Equal("a", mapping.CsMapping.GetMessageOpCode(typeof(CsRedGiftBag)));
            Assert.Null(mapping.CsMapping.GetMessageClass("err"));
            Assert.Equal(typeof(ScSystemError), mapping.ScMapping.GetMessageClass("err"));
            Assert.Null(mapping.CsMapping.GetMessageOpCode(typeof(CsSystemKeepAlive)));
        }
    }

    public class UserQuestTests
    {
        /// <summary>
        /// Times are offsets in hours from now; funcParam0 = 2 serves as the progress threshold in
        /// the state checks below.
        /// </summary>
        private static UserQuest Quest(int beginHours, int endHours, int progress, int joinState)
        {
            var now = DateTime.Now;
            return new UserQuest
            {
                roundDef = new RoundDef { id = 3, funcParam0 = 2 },
                questBeginTime = now.AddHours(beginHours),
                questEndTime = now.AddHours(endHours),
                progress = progress,
                joinState = joinState
            };
        }

        [Fact]
        public void StatesFollowTheClockProgressAndJoin()
        {
            // Running quests split on progress against 2: 1 cannot join, 3 can join, and joinState
            // 1 means joined whatever the progress; after the end time, joinState alone separates
            // the finished states.
            Assert.Equal(UserQuestState.NotStarted, Quest(1, 2, 5, 1).userState);
            Assert.Equal(UserQuestState.RunningCannotJoin, Quest(-1, 1, 1, 0).userState);
            Assert.Equal(UserQuestState.RunningCanJoin, Quest(-1, 1, 3, 0).userState);
            Assert.Equal(UserQuestState.RunningJoined, Quest(-1, 1, 0, 1).userState);
            Assert.Equal(UserQuestState.FinishedJoinedNotReward, Quest(-2, -1, 2, 1).userState);
            Assert.Equal(UserQuestState.FinishedNotJoined, Quest(-2, -1, 2, 0).userState);
            // Progress 3 already exceeds the threshold 2, so nothing remains.
            Assert.Equal(0, Quest(-1, 1, 3, 0).progressRemaining);
            Assert.Equal(3, Quest(-1, 1, 3, 0).questRoundId);
        }

        [Fact]
        public void IdIsTheDateAndTheTwoDigitRound()
        {
            // Worked id: 1 June 2024 with round 3 gives 20240601 followed by 03; the hour plays no
            // part, and equality looks at id alone.
            Assert.Equal(2024060103L, UserQuest.GenerateId(new DateTime(2024, 6, 1, 15, 0, 0), 3));
            Assert.Equal(new UserQuest { id = 7 }, new UserQuest { id = 7, progress = 2 });
        }
    }

    public class GuessingGameTests
    {
        [Theory]
        [InlineData(GuessingOptionType.Scissors, GuessingResult.Win, GuessingOptionType.Paper)]
        [InlineData(GuessingOptionType.Scissors, GuessingResult.Loss, GuessingOptionType.Stone)]
        [InlineData(GuessingOptionType.Paper, GuessingResult.Win, GuessingOptionType.Stone)]
        [InlineData(GuessingOptionType.Paper, GuessingResult.Loss, GuessingOptionType.Scissors)]
        [InlineData(GuessingOptionType.Stone, GuessingResult.Draw, GuessingOptionType.Stone)]
        public void TheOpponentsHandFollowsFromTheResult(GuessingOptionType mine, GuessingResult result, GuessingOptionType theirs)
        {
            // The result is read from mine's side: Scissors winning means the opponent held Paper.
            Assert.Equal(theirs, new GuessingGame().GetOptionByResult(mine, result));
        }

        [Fact]
        public void WithoutDrawsTheFixedOutcomeDecidesTheRound()
        {
            // With no draw chance and finalResult false the round is a loss, so against Stone the
            // opponent's hand is Paper.
            var game = new GuessingGame { drawChance = 0f, finalResult = false, meOption = GuessingOptionType.Stone };
            game.OnSelectOption();
            Assert.Equal(GuessingResult.Loss, game.attackResult);
            Assert.Equal(GuessingOptionType.Paper, game.targetOption);
        }
    }

    public class ArenaInfoTests
    {
        [Fact]
        public void ReadyTimeNeedsTheServerFormatAndListsAreNeverNull()
        {
            // Only the dash-and-colon format with seconds parses; a slash format falls back to
            // DateTime.MinValue, and both record lists start empty.
            var info = new ArenaInfo(new PsArena { addTicketReadyTime = "2020-01-02 08:30:05" });
            Assert.Equal(new DateTime(2020, 1, 2, 8, 30, 5), info.addTicketReadyDate);
            Assert.Empty(info.targetUsers);
            Assert.Empty(info.defenseRecords);
            Assert.Equal(DateTime.MinValue, new ArenaInfo(new PsArena { addTicketReadyTime = "2020/01/02 08:30" }).addTicketReadyDate);
        }
    }
}
