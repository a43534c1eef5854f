/*
 * Builds the lottery scene: a root with the context view and script, a canvas under it, and a
 * LotteryView with four active pages whose fields are wired by name through Kit.Set. Each page is
 * built and filled first, and LotteryView gets its four page references only at the end. Home and
 * History share the Ticker setup, since both are passed as NoticeBasedView. Each list gets its row
 * prefab from QuestRow or HistoryRow, and those rows stay outside the scene as prefabs.
 */
using RedLottery;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Kit;

namespace Scenes
{
    /// <summary>
    /// The lottery scene: the context view root, the canvas with the LotteryView and its four pages,
    /// the list row prefabs and the debug key script.
    /// </summary>
    public static class LotteryScene
    {
        public static void Build()
        {
            var root = Obj("Lottery");
            root.AddComponent<LotteryExampleContextView>();
            root.AddComponent<LotteryExampleScript>();
            var canvas = Canvas();
            // Unlike the arena scene, the canvas is parented to the root here; passing false keeps
            // its local transform values.
            canvas.transform.SetParent(root.transform, false);
            var lottery = Add<LotteryView>("LotteryView", canvas);

            // The pages are created active here, unlike the inactive lottery pages that the arena
            // scene builds.
            var welcome = Add<WelcomeView>("Welcome", lottery.gameObject);
            Set(welcome, "_enterButton", Button("Enter", welcome.gameObject, "进入"));
            Set(welcome, "_closeButton", Button("Close", welcome.gameObject, "关闭"));

            var home = Add<HomeView>("Home", lottery.gameObject);
            Ticker(home);
            Set(home, "_questItemList", List("Quests", home.gameObject, QuestRow()));
            Set(home, "_historyButton", Button("History", home.gameObject, "历史"));
            Set(home, "_ruleButton", Button("Rule", home.gameObject, "规则"));
            Set(home, "_closeButton", Button("Close", home.gameObject, "关闭"));

            var history = Add<HistoryView>("History", lottery.gameObject);
            Ticker(history);
            Set(history, "_historyList", List("Records", history.gameObject, HistoryRow()));
            Set(history, "_closeButton", Button("Close", history.gameObject, "返回"));

            var rule = Add<RuleView>("Rule", lottery.gameObject);
            Set(rule, "_titleText", Text("Title", rule.gameObject));
            Set(rule, "_bodyText", Text("Body", rule.gameObject));
            Set(rule, "_closeButton", Button("Close", rule.gameObject, "返回"));

            Set(lottery, "_welcomeView", welcome);
            Set(lottery, "_homeView", home);
            Set(lottery, "_historyView", history);
            Set(lottery, "_ruleView", rule);
        }

        // The winners ticker (faded through its CanvasGroup) and the player's id label.
        static void Ticker(NoticeBasedView view)
        {
            // The CanvasGroup goes on the notice text's own object, so only the ticker fades and
            // the id label does not.
            var notice = Text("Notice", view.gameObject);
            notice.gameObject.AddComponent<CanvasGroup>();
            Set(view, "_noticeText", notice);
            Set(view, "_userIdText", Text("MyId", view.gameObject));
        }

        /// <summary>
        /// The unqualified UIList here takes its row prefab through _childPrefab, a different field
        /// from the one on the arena's Zalrevik.Mui list.
        /// </summary>
        static UIList List(string name, GameObject parent, GameObject rowPrefab)
        {
            var list = Add<UIList>(name, parent);
            Set(list, "_childPrefab", rowPrefab);
            return list;
        }

        static GameObject QuestRow()
        {
            var row = Prefab("QuestRow");
            var join = Button("Join", row, "参与");
            var item = row.AddComponent<QuestListItemView>();
            // Each of the three state arrays holds three entries, and the sprites are named for
            // their states; for example, index 1 is running for the quest sprites and join for the
            // button sprites.
            Set(item, "_questStateSprites", new[] { new Sprite { name = "not-started" }, new Sprite { name = "running" }, new Sprite { name = "finished" } });
            Set(item, "_buttonStateSprites", new[] { new Sprite { name = "closed" }, new Sprite { name = "join" }, new Sprite { name = "joined" } });
            Set(item, "_textStateColors", new[] { new Color(0.6f, 0.6f, 0.6f), new Color(1f, 0.9f, 0.3f), new Color(0.4f, 0.4f, 0.4f) });
            Set(item, "_joinButton", join);
            Set(item, "_roundText", Text("Round", row));
            Set(item, "_timeText", Text("Time", row));
            Set(item, "_rewardCashText", Text("Reward", row));
            Set(item, "_userNumberText", Text("Winners", row));
            Set(item, "_progressText", Text("Progress", row));
            Set(item, "_questStateImage", Add<Image>("State", row));
            return row;
        }

        static GameObject HistoryRow()
        {
            // History rows carry only a time text and a reward text, with no button.
            var row = Prefab("HistoryRow");
            var item = row.AddComponent<HistoryListItemView>();
            Set(item, "_timeText", Text("Time", row));
            Set(item, "_rewardCashText", Text("Reward", row));
            return row;
        }
    }
}
