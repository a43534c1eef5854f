/*
 * Builds the redgift scene: a root with the context view and script, a 1080x1920 canvas under it,
 * and a RedGiftView holding nine views, all created active. AcceptView's fields are set by name
 * through Kit.Set, while the other views are filled by assigning their fields directly. Helpers
 * make the ad placeholders, the text inside each input field, and the option and history row
 * prefabs. RedGiftView gets its references to all nine views near the end, and the wechat view's
 * own fields are filled after that.
 */
using RedGift;
using UnityEngine;
using UnityEngine.UI;
using static Scenes.Kit;

namespace Scenes
{
    /// <summary>
    /// The redgift scene: RedGift (context view, debug keys) / Canvas (CanvasUI) / RedGiftView with its nine views,
    /// all active at load (the mediator hides them). Inputs are typed into the Text under each field.
    /// </summary>
    public static class RedGiftScene
    {
        public static void Build()
        {
            var root = Obj("RedGift");
            root.AddComponent<RedGiftContextView>();
            root.AddComponent<ExampleScript>();
            var canvas = Canvas();
            canvas.transform.SetParent(root.transform, false);
            ((RectTransform)canvas.transform).sizeDelta = new Vector2(1080, 1920);
            var group = Add<RedGiftView>("RedGiftView", canvas);
            var g = group.gameObject;

            var accept = Add<AcceptView>("AcceptView", g);
            // AcceptView is the only view in this scene wired through Set, and its field names are
            // lower-case strings without a leading underscore, unlike the arena and lottery views.
            Set(accept, "openButton", Button("OpenButton", accept.gameObject, "开"));
            Set(accept, "giveUpButton", Button("GiveUpButton", accept.gameObject, "放弃"));

            var rewarded = Add<RewardedView>("RewardedView", g);
            var r = rewarded.gameObject;
            rewarded.ExchangeButton = Button("ExchangeButton", r, "提现");
            rewarded.CloseButton = Button("CloseButton", r, "关闭");
            rewarded.RewardAmountText = Text("RewardAmountText", r);
            rewarded.BalanceAmountText = Text("BalanceAmountText", r);
            // The rewarded view and the exchange-gem view each get their own ad slot from AdSlot.
            rewarded.NativeAd = AdSlot(r);

            var gem = Add<ExchangeGemView>("ExchangeGemView", g);
            var e = gem.gameObject;
            gem.HistoryButton = Button("HistoryButton", e, "提现记录");
            gem.SubmitButton = Button("SubmitButton", e, "立即提现");
            gem.CloseButton = Button("CloseButton", e, "关闭");
            gem.BalanceText = Text("BalanceText", e);
            gem.OptionGroup = Obj("OptionGroup", e);
            // The ToggleGroup lives on OptionGroup's own object, and the view gets a reference to
            // each of them.
            gem.ToggleGroup = gem.OptionGroup.AddComponent<ToggleGroup>();
            gem.OptionPrefab = GemOption();
            gem.NativeAd = AdSlot(e);
            gem.RuleToggle = Toggle("RuleToggle", e);
            gem.RuleLinkButton = Button("RuleLinkButton", e, "提现规则");

            var input = Add<ExchangeInputView>("ExchangeInputView", g);
            var i = input.gameObject;
            input.CloseButton = Button("CloseButton", i, "关闭");
            input.SubmitButton = Button("SubmitButton", i, "提交");
            input.AmountText = Text("AmountText", i);
            // The account, real-name and phone fields receive the Text inside each InputField
            // rather than the InputField itself, so input is read from those Texts.
            input.AccountText = Field("AccountInput", i);
            input.RealNameText = Field("RealNameInput", i);
            input.PhoneText = Field("PhoneInput", i);

            var succ = Add<ExchangeSuccView>("ExchangeSuccView", g);
            succ.CloseButton = Button("CloseButton", succ.gameObject, "确定");
            succ.OrderNumText = Text("OrderNumText", succ.gameObject);
            succ.AccountText = Text("AccountText", succ.gameObject);

            var history = Add<ExchangeHistoryView>("ExchangeHistoryView", g);
            history.ItemPrefab = HistoryRow();
            history.CloseButton = Button("CloseButton", history.gameObject, "关闭");
            history.ItemGroup = Obj("ItemGroup", history.gameObject);
            history.EmptyHistoryText = Text("EmptyHistoryText", history.gameObject, "暂无提现记录");

            var waiting = Add<WaitingIcon>("WaitingIcon", g);
            // WaitingIcon and ExchangeIcon each get an Animation on their own object and a Button
            // child with no label.
            waiting.Animation = waiting.gameObject.AddComponent<Animation>();
            waiting.Button = Button("Button", waiting.gameObject);

            var icon = Add<ExchangeIcon>("ExchangeIcon", g);
            icon.Animation = icon.gameObject.AddComponent<Animation>();
            icon.Button = Button("Button", icon.gameObject);
            icon.BalanceText = Text("BalanceText", icon.gameObject);

            // The nine views are assigned to RedGiftView before the wechat view's own fields are
            // filled; these are plain reference assignments, so the order makes no difference
            // while the scene is being built.
            var wechat = Add<RedGiftWechatView>("WechatView", g);
            group.AcceptView = accept;
            group.RewardedView = rewarded;
            group.ExchangeGemView = gem;
            group.ExchangeInputView = input;
            group.ExchangeSuccView = succ;
            group.ExchangeHistoryView = history;
            group.WaitingIcon = waiting;
            group.ExchangeIcon = icon;
            group.WechatView = wechat;
            wechat.ConnectButton = Button("ConnectButton", wechat.gameObject, "绑定微信");
            wechat.HeadImage = Add<Image>("HeadImage", wechat.gameObject);
            wechat.NicknameText = Text("NicknameText", wechat.gameObject);
        }

        /// <summary>The placeholder the native ad covers: 960x300 at the middle of the canvas.</summary>
        static GameObject AdSlot(GameObject parent)
        {
            var slot = Obj("NativeAd", parent);
            var rt = (RectTransform)slot.transform;
            rt.sizeDelta = new Vector2(960, 300);
            // Worked numbers: on the 1080x1920 canvas, (540, 960) is half of each side, and a
            // 960-wide slot leaves 120 units across, or 60 on each side.
            rt.localPosition = new Vector3(540, 960, 0);
            return slot;
        }

        static Text Field(string name, GameObject parent)
        {
            // Returns the Text child named Text under a new InputField, for example
            // AccountInput/Text.
            return Text("Text", Input(name, parent).gameObject);
        }

        static GameObject GemOption()
        {
            // The Toggle sits on the prefab root, with the text, selected icon and newbie icon as
            // children; the prefab stays outside the scene until it is instantiated.
            var prefab = Prefab("GemOption");
            var text = Text("Text", prefab);
            var selected = Obj("SelectedIcon", prefab);
            var newbie = Obj("NewbieIcon", prefab);
            var view = prefab.AddComponent<GemOptionView>();
            view.Toggle = prefab.AddComponent<Toggle>();
            view.Text = text;
            view.SelectedIcon = selected;
            view.NewbieIcon = newbie;
            return prefab;
        }

        static GameObject HistoryRow()
        {
            // Each history row holds an order number text, a creation date text and an amount
            // text, all empty when built.
            var prefab = Prefab("HistoryRow");
            var row = prefab.AddComponent<ExchangeHistoryItemView>();
            row.OrderNumText = Text("OrderNumText", prefab);
            row.CreateDateText = Text("CreateDateText", prefab);
            row.AmountText = Text("AmountText", prefab);
            return prefab;
        }
    }
}
