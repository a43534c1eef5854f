/*
 * Tests of the Zalrevik library pieces the game builds on: profile-layered Env configuration,
 * in-memory, list-backed and PlayerPrefs repositories with sorting and paging, two UIList
 * variants, and JSON-backed definition tables. Each class inherits TestHost, so reads go to a
 * fresh temp resources folder and empty prefs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using RedLottery;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;
using Zalrevik;
using Zalrevik.Data;
using Assert = Xunit.Assert;

namespace Game.Tests
{
    public class EnvTests : TestHost
    {
        [Fact]
        public void LaterProfilesWinOverEarlierOnesAndTheDefaultSection()
        {
            // Section order in the JSON doesn't matter; activeProfiles does. "qa" beats "dev" for
            // a, "dev" beats default for b, the unknown profile is ignored, and a numeric value
            // reads both as int and as the string "5".
            WriteResource("Config/AppMulti", "{\"default\":{\"a\":\"d\",\"b\":\"d\",\"c\":\"d\",\"n\":5},\"dev\":{\"a\":\"dev\",\"b\":\"dev\"},\"qa\":{\"a\":\"qa\"}}");
            Env.activeProfiles = new[] { "dev", "qa", "missing" };

            Assert.Equal("qa", Env.Get("a"));
            Assert.Equal("dev", Env.Get("b"));
            Assert.Equal("d", Env.Get("c"));
            Assert.Null(Env.Get("none"));
            Assert.Equal(5, Env.sharedInstance.GetProperty<int>("n"));
            Assert.Equal("5", Env.Get("n"));
        }
    }

    public class RepositoryTests : TestHost
    {
        private static UserQuest Quest(long id, int progress)
        {
            // The round id is the last two digits of the quest id, e.g. 2024060105 gives 5, which
            // the PlayerPrefs test checks as questRoundId.
            return new UserQuest { id = id, progress = progress, roundDef = new RoundDef { id = (int)(id % 100), funcParam0 = 3 } };
        }

        [Fact]
        public void InMemoryRepositorySavesFindsSortsAndDeletes()
        {
            var repository = new DefaultRepositoryFactory().GetRepository<UserQuestRepository>();
            // Saved out of id order, so the ascending sort below must reorder them; sorting
            // progress descending gives 3, 2, 1.
            repository.SaveAll(new[] { Quest(2024060102, 1), Quest(2024060101, 3), Quest(2024060103, 2) });

            Assert.Equal(3, repository.Count());
            Assert.Equal(3, repository.FindById(2024060101).progress);
            Assert.Equal(new long[] { 2024060103 }, repository.FindAll(q => q.progress == 2).Select(q => q.id));
            Assert.Equal(new long[] { 2024060101, 2024060102, 2024060103 }, repository.FindAll(Sort.By(Direction.ASC, "id")).Select(q => q.id));
            Assert.Equal(new long[] { 3, 2, 1 }, repository.FindAll(Sort.By(Direction.DESC, "progress")).Select(q => (long)q.progress));

            repository.DeleteById(2024060102);
            Assert.Null(repository.FindById(2024060102));
            Assert.Equal(2, repository.FindAll().Count());
        }

        [Fact]
        public void APageHoldsOnlyItsSlice()
        {
            var repository = new DefaultRepositoryFactory().GetRepository<UserQuestRepository>();
            repository.SaveAll(new[] { Quest(2024060101, 1), Quest(2024060102, 1), Quest(2024060103, 1) });

            // PageRequest.Of takes page index then size: page 0 of size 2 holds two items, and
            // page 1 sorted by id holds only the third.
            Assert.Equal(2, Content(repository.findAll(PageRequest.Of(0, 2))).Count);
            Assert.Equal(new long[] { 2024060103 }, Content(repository.findAll(PageRequest.Of(1, 2, Direction.ASC, "id"))).Select(q => q.id));
        }

        private static IList<UserQuest> Content(IPage<UserQuest> page)
        {
            // The page's items are read through its private _content field by reflection.
            return (IList<UserQuest>)typeof(Page<UserQuest>).GetField("_content", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(page);
        }

        [Fact]
        public void AListTemplateUpdatesAStoredEntityInPlace()
        {
            var mappingContext = new MappingContext();
            // A KeyValueRepository wired by hand over an empty list; saving the same id twice
            // replaces the stored entity instead of adding a second.
            var repository = new KeyValueRepository<UserQuest, long>
            {
                entityInformation = mappingContext.GetEntityInformation(typeof(UserQuest)),
                operations = new EnumerableValueTemplate(new List<UserQuest>(), mappingContext)
            };
            repository.Save(Quest(2024060101, 1));
            repository.Save(Quest(2024060101, 2));

            Assert.Equal(2, repository.FindById(2024060101).progress);
            Assert.Single(repository.FindAll());
        }

        [Fact]
        public void PlayerPrefsRepositoryReloadsWhatItSaved()
        {
            var saved = new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>();
            // Saving writes to the PlayerPrefs key, and a second repository from a new factory
            // reads it back.
            saved.Save(Quest(2024060105, 4));
            Assert.True(PlayerPrefs.HasKey("RedLottery.UserQuests"));

            var reloaded = new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>();
            var quest = reloaded.FindById(2024060105);
            Assert.Equal(4, quest.progress);
            Assert.Equal(5, quest.questRoundId);
            Assert.Equal(1, reloaded.Count());

            // DeleteAll clears the stored prefs too, since a third fresh repository also counts 0.
            reloaded.DeleteAll();
            Assert.Empty(reloaded.FindAll());
            Assert.Equal(0, new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>().Count());
        }

        [Fact]
        public void StoredDataThatCannotBeReadFailsTheReadAndIsKept()
        {
            // Truncated JSON under the key makes FindAll throw and leaves the stored text
            // unchanged.
            PlayerPrefs.SetString("RedLottery.UserQuests", "[{\"id\":");
            var repository = new DefaultRepositoryFactory().GetRepository<UserQuestResultRepository>();

            Assert.ThrowsAny<Exception>(() => repository.FindAll());
            Assert.Equal("[{\"id\":", PlayerPrefs.GetString("RedLottery.UserQuests"));
        }
    }

    public class UIListTests : TestHost
    {
        private class Row : MonoBehaviour, Zalrevik.Mui.IItemRenderer
        {
            public object data { get; set; }
        }

        [Fact]
        public void TheListKeepsItsOwnCopyOfTheItems()
        {
            var prefab = HeadlessPlayer.CreatePrefab("Row");
            prefab.AddComponent<Row>();
            var list = new GameObject("List").AddComponent<Zalrevik.Mui.UIList>();
            HeadlessPlayer.SetField(list, "_itemPrefab", prefab);

            var items = new List<string> { "a" };
            // ReplaceAll is given the source list, yet the later Add does not reach the UI until
            // ReplaceAllInPlace, after which child 1 holds "b".
            list.ReplaceAll(items);
            items.Add("b");
            list.ReplaceAllInPlace(items);
            Assert.Equal("b", list.transform.GetChild(1).GetComponent<Row>().data);

            list.ReplaceAll(new[] { "x", "y" });
            // Going from two items to one in place leaves a single child once a frame has run.
            list.ReplaceAllInPlace(new[] { "z" });
            HeadlessPlayer.Frame();
            Assert.Equal(1, list.transform.childCount);
        }

        [Fact]
        public void ALotteryListSetUpWithTheRowTypeNameAloneFillsItsRows()
        {
            var prefab = HeadlessPlayer.CreatePrefab("HistoryRow");
            var row = prefab.AddComponent<HistoryListItemView>();
            // Kit.Set fills private serialized fields; the list finds its renderer component from
            // the type's full name alone.
            Scenes.Kit.Set(row, "_timeText", Scenes.Kit.Text("Time", prefab));
            Scenes.Kit.Set(row, "_rewardCashText", Scenes.Kit.Text("Reward", prefab));
            var list = new GameObject("List").AddComponent<RedLottery.UIList>();
            Scenes.Kit.Set(list, "_childPrefab", prefab);
            Scenes.Kit.Set(list, "_itemRendererTypeName", typeof(HistoryListItemView).FullName);

            var quest = new UserQuest { id = 2024060101 };
            list.ReplaceAll(new[] { quest });
            // The row holds the same instance that was passed in.
            Assert.Same(quest, list.transform.GetChild(0).GetComponent<HistoryListItemView>().data);
        }
    }

    public class GameDefRepositoryFactoryTests : TestHost
    {
        [Fact]
        public void TableRowsComeFromTheJsonTextAsset()
        {
            // The custom importer is registered before the table is read; the rows sit under the
            // "lotteryRounds" key of the resource, and the second row gives only id and
            // rewardAmount.
            LitJsonUtils.RegisterCustomImporter();
            WriteResource("Config/defs", "{\"lotteryRounds\":[{\"id\":1,\"name\":\"r1\",\"beginTimePart\":\"00:00\",\"endTimePart\":\"12:00\",\"rewardAmount\":8.5,\"rewardUserNumber\":10,\"funcParam0\":3},{\"id\":2,\"rewardAmount\":5}]}");
            var factory = new GameDefRepositoryFactory();
            factory.AddConfigTableMeta(typeof(RoundDef), "Config/defs", "lotteryRounds");

            var repository = factory.GetRepository<RoundDefRepository>();

            Assert.Equal(2, repository.FindAll().Count());
            Assert.Equal(8.5f, repository.FindById(1).rewardAmount);
            Assert.Equal("12:00", repository.FindById(1).endTimePart);
            Assert.Equal(5f, repository.FindById(2).rewardAmount);
        }

        [Fact]
        public void AMissingResourceOrKeySpaceFails()
        {
            // Registering the tables succeeds; the errors surface at GetRepository, as an
            // ArgumentException naming the absent key space or the absent resource.
            WriteResource("Config/defs", "{\"other\":[]}");
            var factory = new GameDefRepositoryFactory();
            factory.AddConfigTableMeta(typeof(RoundDef), "Config/defs", "lotteryRounds");
            factory.AddConfigTableMeta(typeof(NpcDef), "Config/none", "lotteryNpcs");

            Assert.Contains("keySpace", Assert.Throws<ArgumentException>(() => factory.GetRepository<RoundDefRepository>()).Message);
            Assert.Contains("resource", Assert.Throws<ArgumentException>(() => factory.GetRepository<NpcDefRepository>()).Message);
        }
    }
}
