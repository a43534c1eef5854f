/*
 * Builds the arena scene's object tree headlessly and wires each view's serialized fields by name
 * through Kit.Set, in place of what the editor would save. Build makes the root with the context
 * view and script, then a separate canvas that holds ArenaView and a LotteryView. One helper per
 * arena view creates that view under ArenaView and returns it, and Build assigns it. Row and List
 * make the record rows as prefabs and hand them to list components. Field names are plain strings,
 * so renaming a field on a view means changing the matching string here too.
 */
using RedArena;
using RedLottery;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Kit;

namespace Scenes
{
    /// <summary>
    /// The arena scene: the context root with the debug-key script, and on the canvas the arena views
    /// (home, attack history, defense notice, battle result, guessing game) and a lottery view whose
    /// pages are closed.
    /// </summary>
    public static class ArenaScene
    {
        public static void Build()
        {
            var root = Obj("Arena");
            root.AddComponent<ArenaExampleContextView>();
            root.AddComponent<ArenaExampleScript>();
            // The canvas gets no parent, so it is a second root object beside Arena rather than a
            // child of it.
            var canvas = Canvas();
            var arena = Add<ArenaView>("ArenaView", canvas);
            Set(arena, "_homeView", Home(arena.gameObject));
            Set(arena, "_attackHistoryView", History(arena.gameObject));
            Set(arena, "_defenseNoticeView", Notice(arena.gameObject));
            Set(arena, "_battleResultView", Result(arena.gameObject));
            Set(arena, "_guessingGameView", Guessing(arena.gameObject));
            // The four lottery pages are created inactive and none of their own fields are set;
            // only LotteryView's references to them are.
            var lottery = Add<LotteryView>("Lottery", canvas);
            Set(lottery, "_welcomeView", Add<WelcomeView>("Welcome", lottery.gameObject, false));
            Set(lottery, "_homeView", Add<RedLottery.HomeView>("Home", lottery.gameObject, false));
            Set(lottery, "_historyView", Add<RedLottery.HistoryView>("History", lottery.gameObject, false));
            Set(lottery, "_ruleView", Add<RuleView>("Rule", lottery.gameObject, false));
        }

        static ArenaHomeView Home(GameObject parent)
        {
            var home = Add<ArenaHomeView>("Home", parent);
            var go = home.gameObject;
            Set(home, "_closeButton", Button("Close", go, "关闭"));
            var tabs = Obj("Tabs", go);
            // Both toggles join this ToggleGroup, which lets at most one of them be on; Targets
            // starts on.
            var group = tabs.AddComponent<ToggleGroup>();
            var targetTab = Toggle("Targets", tabs, true);
            targetTab.group = group;
            Toggle("Defense", tabs).group = group;
            Set(home, "_tabBar", tabs);
            // Only the target tab is stored on the view; the defense toggle can be reached only as
            // a child of the _tabBar object.
            Set(home, "_targetUserTabBtn", targetTab);
            var pages = Obj("Pages", go);
            Set(home, "_viewStack", pages);
            // Group1 and Group2 are the pages under _viewStack. The target list uses
            // RecordTypeTarget rows and the defense list uses RecordTypeDefense rows, and each
            // kind has its own attack button label.
            Set(home, "_targetUserList", List("List", Obj("Group1", pages), Row("TargetRow", ArenaConsts.RecordTypeTarget, "抢夺")));
            var defense = Obj("Group2", pages);
            Set(home, "_defenseRecordList", List("List", defense, Row("DefenseRow", ArenaConsts.RecordTypeDefense, "复仇")));
            // The empty-state text sits beside the defense list inside Group2, so it belongs to
            // that page.
            Set(home, "_emptyDefenseText", Text("Empty", defense, "暂无被抢记录").gameObject);
            Set(home, "_ticketText", Text("Tickets", go));
            var add = Button("AddTicket", go, "领取次数");
            // The ticket button carries two Text children: the label named Text from Kit.Button
            // and this empty Time text.
            Text("Time", add.gameObject);
            Set(home, "_addTicketButton", add);
            Set(home, "_refreshTargetButton", Button("Refresh", go, "换一批"));
            Set(home, "_historyButton", Button("History", go, "抢夺记录"));
            Set(home, "_enemyRevengeTip", Text("RevengeTip", go, "去复仇").gameObject);
            return home;
        }

        static AttackHistoryView History(GameObject parent)
        {
            var view = Add<AttackHistoryView>("History", parent);
            Set(view, "_closeButton", Button("Close", view.gameObject, "关闭"));
            // Attack history rows are built with a null label, so Row gives them no attack button;
            // they reuse the target record type.
            Set(view, "_attackRecordList", List("List", view.gameObject, Row("AttackRow", ArenaConsts.RecordTypeTarget, null)));
            Set(view, "_noticeText", Text("Total", view.gameObject));
            return view;
        }

        static DefenseNoticeView Notice(GameObject parent)
        {
            var view = Add<DefenseNoticeView>("Notice", parent);
            Set(view, "_closeButton", Button("Close", view.gameObject, "关闭"));
            Set(view, "_detailButton", Button("Detail", view.gameObject, "查看详情"));
            Set(view, "_noticeText", Text("Text", view.gameObject));
            return view;
        }

        static BattleResultView Result(GameObject parent)
        {
            var view = Add<BattleResultView>("Result", parent);
            Set(view, "_closeButton", Button("Close", view.gameObject, "确定"));
            // The win and loss groups are single Text objects, and the view receives their
            // GameObjects.
            Set(view, "_winGroup", Text("Win", view.gameObject, "抢夺成功").gameObject);
            Set(view, "_lossGroup", Text("Loss", view.gameObject, "抢夺失败").gameObject);
            Set(view, "_amountText", Text("Amount", view.gameObject));
            return view;
        }

        /// <summary>Hands and their sprites follow GuessingOptionType; the result texts follow GuessingResult.</summary>
        static GuessingGameView Guessing(GameObject parent)
        {
            var view = Add<GuessingGameView>("Guessing", parent);
            var go = view.gameObject;
            // These three arrays share one index: the hand name, its label and its sprite all sit
            // at position i.
            var hands = new[] { "Scissors", "Stone", "Paper" };
            var labels = new[] { "剪刀", "石头", "布" };
            var sprites = new Sprite[3];
            var bar = Obj("Hands", go);
            bar.AddComponent<CanvasGroup>();
            for (int i = 0; i < 3; i++)
            {
                // Each hand gets a toggle under Hands with a Label child; for example, i = 1 gives
                // the Stone toggle with labels[1].
                Text("Label", Toggle(hands[i], bar).gameObject, labels[i]);
                sprites[i] = Sprite.Create(null, new Rect(), Vector2.zero);
                sprites[i].name = hands[i];
            }
            Set(view, "_armSprites", sprites);
            Set(view, "_bottomBar", bar);
            Set(view, "_beginGroup", Text("Begin", go, "请出拳").gameObject);
            // Result's children are created in Draw, Win, Loss order, and the result texts follow
            // that order, so keep it.
            var result = Obj("Result", go);
            Text("Draw", result, "平局");
            Text("Win", result, "胜");
            Text("Loss", result, "负");
            Set(view, "_battleResult", result);
            // The Animation is on the view's own object, not on a child.
            Set(view, "_attackAni", go.AddComponent<Animation>());
            Set(view, "_meArmImage", Add<Image>("MeArm", go));
            Set(view, "_targetArmImage", Add<Image>("TargetArm", go));
            return view;
        }

        /// <summary>
        /// The Zalrevik.Mui list type takes its row prefab through _itemPrefab.
        /// </summary>
        static Zalrevik.Mui.UIList List(string name, GameObject parent, GameObject rowPrefab)
        {
            var list = Add<Zalrevik.Mui.UIList>(name, parent);
            Set(list, "_itemPrefab", rowPrefab);
            return list;
        }

        /// <summary>A record row; the state group's children follow the member states (idle, win, loss).</summary>
        static GameObject Row(string name, int recordType, string buttonLabel)
        {
            // Rows are prefabs, so each stays outside the scene until it is instantiated.
            var row = Prefab(name);
            var item = row.AddComponent<TargetListItemView>();
            Set(item, "_usernameText", Text("User", row));
            Set(item, "_balanceText", Text("Balance", row));
            Set(item, "_bonusText", Text("Bonus", row));
            Set(item, "_lossText", Text("Loss", row));
            var state = Obj("State", row);
            Text("Idle", state, "未抢夺");
            Text("Win", state, "抢夺成功");
            Text("Loss", state, "抢夺失败");
            Set(item, "_stateGroup", state);
            // A null label leaves _attackButton unset, as for attack history rows.
            if (buttonLabel != null)
            {
                Set(item, "_attackButton", Button("Attack", row, buttonLabel));
            }
            // The record type, for example ArenaConsts.RecordTypeTarget for the target list, is
            // stored on the prefab, so every row made from it carries that type.
            Set(item, "_recordType", recordType);
            return row;
        }
    }
}
