/*
 * Drives the redgift scene through HeadlessPlayer command strings (key, click, toggle, type, wait)
 * and checks two things: what the UI shows, and what the shared GameServer recorded for this
 * test's device (received opcodes, orders, balance, connections). The helpers build on one
 * another. SignIn loads the scene and waits out the sign-in, Claim opens a red packet, OpenInput
 * picks the first withdrawal option to reach the form, and Fill submits the form. Claim must come
 * before OpenInput, because the first option needs a balance the fresh account lacks. Record
 * subscribes to the dispatcher of the context that exists after Load.
 */
using System.Collections.Generic;
using System.Linq;
using RedGift;
using strange.extensions.context.impl;
using strange.extensions.dispatcher.eventdispatcher.api;
using UnityEngine;
using UnityEngine.Headless;
using Xunit;

namespace Game.Tests
{
    /// <summary>The jobs of the redgift scene, typed as a player would, against the server stand-in.</summary>
    public class RedGiftSceneTests : SceneTest
    {
        /// <summary>
        /// Hierarchy path prefixes: each ends in a slash so a child name can be appended directly,
        /// as in V + "ExchangeIcon/Button".
        /// </summary>
        const string V = "RedGift/Canvas/RedGiftView/";
        const string Gem = V + "ExchangeGemView/", Input = V + "ExchangeInputView/";

        /// <summary>
        /// Three seconds covers the sign-in: the keep-alive test sees no user after 1 s but the
        /// full sign-in sequence by 3.5 s.
        /// </summary>
        void SignIn()
        {
            Load("redgift");
            Run("wait 3");
        }

        /// <summary>
        /// Without "key S" no quest state exists and opening claims nothing (see
        /// OpenWithNoQuestStateClaimsNothing), so the order S, D, open matters; a successful claim
        /// credits 0.50.
        /// </summary>
        void Claim() => Run("key S", "key D", "click " + V + "AcceptView/OpenButton");

        /// <summary>
        /// The first cloned GemOption is the 0.30 option; both the option toggle and the rule
        /// toggle are needed, or submit opens no form.
        /// </summary>
        void OpenInput() => Run("key F", "toggle " + Gem + "OptionGroup/GemOption(Clone)", "toggle " + Gem + "RuleToggle", "click " + Gem + "SubmitButton");

        /// <summary>
        /// Each "type" targets the Text child of an input, and the final click submits; invalid
        /// values leave the form open with notices instead of sending an order.
        /// </summary>
        void Fill(string account, string name, string phone) => Run(
            "type " + Input + "AccountInput/Text " + account, "type " + Input + "RealNameInput/Text " + name,
            "type " + Input + "PhoneInput/Text " + phone, "click " + Input + "SubmitButton");

        /// <summary>
        /// user is null until the device has signed in, so calling Count before sign-in throws
        /// rather than returning 0.
        /// </summary>
        int Count(string type) => user.Received.Count(t => t == type);

        /// <summary>
        /// Listeners go on MVCSContext.current, so this must run after Load; the list keeps events
        /// from all given keys in dispatch order, which later asserts index into.
        /// </summary>
        List<IEvent> Record(params RedGiftEvents[] keys)
        {
            var events = new List<IEvent>();
            foreach (var key in keys) MVCSContext.current.dispatcher.AddListener(key, (IEvent e) => events.Add(e));
            return events;
        }

        [Fact]
        public void SignsInByDeviceThenKeepsAliveEveryMinute()
        {
            Load("redgift");
            Run("key S", "wait 1");
            Assert.Null(user);
            // After 3.5 s in total, the four sign-in requests are expected in exactly this order.
            Run("wait 2.5");
            Assert.Equal(new[] { "account_sign_in_social", "redHong_m103001", "account_getSocialConnections", "system_getGpvGameOptions" }, user.Received);
            Assert.False(string.IsNullOrEmpty(AccessTokenHolder.accessToken));
            // Timeline: at 60.5 s no keep-alive has been sent, at 63.5 s one has, and at 124.5 s
            // two have, so the first falls just after a minute and the next about a minute later.
            Run("wait 57");
            Assert.Equal(0, Count("system_keep_alive"));
            Run("wait 3");
            Assert.Equal(1, Count("system_keep_alive"));
            Run("wait 61");
            Assert.Equal(2, Count("system_keep_alive"));
        }

        [Fact]
        public void TheBagShowsTheBalanceAndOneOptionPerWithdrawalOption()
        {
            SignIn();
            Assert.True(Shown(V + "ExchangeIcon"));
            Assert.Equal("0.00", TextOf(V + "ExchangeIcon/BalanceText"));
            Run("click " + V + "ExchangeIcon/Button");
            var options = Find(Gem + "OptionGroup").GetComponentsInChildren<RedGift.GemOptionView>();
            // Before any claim the balance text reads 0.00 and only the first of the four options
            // shows the newbie icon.
            Assert.Equal(new[] { "0.30元", "20.00元", "50.00元", "100.00元" }, options.Select(o => o.Text.text));
            Assert.Equal(new[] { true, false, false, false }, options.Select(o => o.NewbieIcon.activeSelf));
        }

        [Fact]
        public void OpeningTheRedPacketShowsTheAmountAndTheNewBalance()
        {
            SignIn();
            // Pressing S twice still sends the quest-state request only once.
            Run("key S", "key S");
            Assert.Equal(1, Count("redHong_m103002"));
            Run("key D", "click " + V + "AcceptView/OpenButton");
            Assert.True(Shown(V + "RewardedView"));
            Assert.Equal("0.50元", TextOf(V + "RewardedView/RewardAmountText"));
            Assert.Equal("当前余额0.50元", TextOf(V + "RewardedView/BalanceAmountText"));
            Assert.Equal(0.5, user.Balance);
        }

        [Fact]
        public void GiveUpAppearsAfterTwoSecondsAndClaimsNothing()
        {
            SignIn();
            Run("key S", "key D");
            // The give-up button stays hidden until two seconds have passed; it sends the same
            // claim opcode as opening, yet leaves the balance at 0.
            Assert.False(Shown(V + "AcceptView/GiveUpButton"));
            Run("wait 2");
            Run("click " + V + "AcceptView/GiveUpButton");
            Assert.Equal(1, Count("redHong_m103003"));
            Assert.Equal(0, user.Balance);
            Assert.False(Shown(V + "RewardedView"));
        }

        [Fact]
        public void AValidFormMakesAnOrderAndShowsIt()
        {
            SignIn();
            // Worked numbers: the claim credits 0.50 and the order takes 0.30, so the gem view
            // afterwards shows 0.20.
            Claim();
            OpenInput();
            Assert.Equal("提现金额：0.30元", TextOf(Input + "AmountText"));
            Fill("alice@example.com", "Alice", "13800000000");
            var order = Assert.Single(user.Orders);
            Assert.Equal(("0.30", "alice@example.com", "Alice"), (order.amount, order.alipayAccount, order.realName));
            Assert.False(Shown(V + "ExchangeInputView"));
            Assert.Equal(order.id, TextOf(V + "ExchangeSuccView/OrderNumText"));
            Assert.Equal("alice@example.com(已绑定)", TextOf(V + "ExchangeSuccView/AccountText"));
            Assert.Equal("0.20", TextOf(Gem + "BalanceText"));
        }

        [Fact]
        public void HistoryListsTheOrdersOrTheEmptyText()
        {
            SignIn();
            // Before any order the history view shows only its empty text.
            Run("key F", "click " + Gem + "HistoryButton");
            Assert.True(Shown(V + "ExchangeHistoryView/EmptyHistoryText"));
            Claim();
            OpenInput();
            Fill("alice@example.com", "Alice", "13800000000");
            Run("click " + Gem + "HistoryButton");
            // Rows are clones of the history row prefab, hence the "(Clone)" suffix in the path.
            var row = V + "ExchangeHistoryView/ItemGroup/HistoryRow(Clone)/";
            Assert.False(Shown(V + "ExchangeHistoryView/EmptyHistoryText"));
            Assert.Equal("订单号:" + user.Orders[0].id, TextOf(row + "OrderNumText"));
            Assert.Equal("日期:" + user.Orders[0].createdAt, TextOf(row + "CreateDateText"));
            Assert.Equal("金额:0.30", TextOf(row + "AmountText"));
        }

        [Fact]
        public void TheRuleLinkOpensTheRuleAddress()
        {
            SignIn();
            Run("key F", "click " + Gem + "RuleLinkButton");
            Assert.Equal("http://cdn.example/notice/notice.html", HeadlessPlayer.LastOpenedUrl);
        }

        [Fact]
        public void GameOptionsAreZeroUntilTheyArriveAndRefreshEveryTwoMinutes()
        {
            Load("redgift");
            Run("key T");
            // Carriage returns are stripped so the "\n" match holds on any line ending; before
            // sign-in the option value reads 0.
            Assert.Contains("Test 1001 : 0\n", output.ToString().Replace("\r", ""));
            Run("wait 3", "key T");
            Assert.Contains("Test 1001 : 30", output.ToString());
            Assert.Contains("Test 1002 : 5", output.ToString());
            // At 3 s one options request has been made; 121 s later a second has, matching a
            // refresh every two minutes.
            Assert.Equal(1, Count("system_getGpvGameOptions"));
            Run("wait 121");
            Assert.Equal(2, Count("system_getGpvGameOptions"));
        }

        [Fact]
        public void ConnectEndsInTheErrorEventAndAConnectionShowsItsNickname()
        {
            SignIn();
            var errors = Record(RedGiftEvents.SocialApiResultError);
            // No WeChat SDK is present in the headless player, so the connect button ends in a
            // SocialApiResultError event carrying that message.
            Run("click " + V + "WechatView/ConnectButton");
            Assert.Contains("WeChat SDK not available", (string)Assert.Single(errors).data);
            // A connect request is dispatched by hand, with the image served by the test server on
            // its own port; the 0.1 s wait lets the request and the reply finish.
            MVCSContext.current.dispatcher.Dispatch(RedGiftEvents.SocialConnectReq, new RedGift.CsAccountConnectSocial
            {
                providerId = "7", providerUserId = "openid-1", nickname = "小明", imageUrl = "http://127.0.0.1:" + server.Port + "/head.png"
            });
            Run("wait 0.1");
            Assert.Equal("小明", Assert.Single(user.Connections).displayName);
            Assert.Equal("小明", TextOf(V + "WechatView/NicknameText"));
        }

        [Fact]
        public void ShowingTheExchangeOrRewardedViewPlacesTheNativeAdAndHidingRemovesIt()
        {
            SignIn();
            var ads = Record(RedGiftEvents.NativeAdShowReq, RedGiftEvents.NativeAdHideReq);
            Run("key F");
            // Opening the exchange view requests the native ad in this rectangle; closing it adds
            // the hide event at index 1.
            Assert.Equal(new Rect(60, 810, 960, 300), (Rect)Assert.Single(ads).data);
            Run("click " + Gem + "CloseButton");
            Assert.Equal(RedGiftEvents.NativeAdHideReq, ads[1].type);
            Claim();
            // Claim brings up the rewarded view, which requests the ad again.
            Assert.Equal(RedGiftEvents.NativeAdShowReq, ads.Last().type);
            Run("click " + V + "RewardedView/CloseButton");
            Assert.Equal(RedGiftEvents.NativeAdHideReq, ads.Last().type);
        }

        [Fact]
        public void TheWithdrawFormGivesItsNoticesAndSendsNothing()
        {
            SignIn();
            Claim();
            OpenInput();
            // Submitting an empty form and then one holding only an account each yield a notice.
            // Fill then gives an account without a domain and a phone one digit shorter than the
            // accepted one, so no order request is sent.
            Run("click " + Input + "SubmitButton", "type " + Input + "AccountInput/Text alice", "click " + Input + "SubmitButton");
            Fill("alice", "Alice", "1380000000");
            var notices = output.ToString();
            Assert.Contains("Notice: " + R.strings.exchange_account_error, notices);
            Assert.Contains("Notice: " + R.strings.exchange_real_name_error, notices);
            Assert.Contains("Notice: " + R.strings.exchange_phone_error, notices);
            Assert.Equal(0, Count("redHong_m103004"));
            Assert.True(Shown(V + "ExchangeInputView"));
        }

        [Fact]
        public void AnAmountAboveTheBalanceOrNoRulesTickOpensNoForm()
        {
            SignIn();
            // With the rule toggle unticked, submit does nothing, not even a notice; once it is
            // ticked, the 0.00 balance against the 0.30 option gives the not-enough notice.
            Run("key F", "toggle " + Gem + "OptionGroup/GemOption(Clone)", "click " + Gem + "SubmitButton");
            Assert.DoesNotContain("Notice:", output.ToString());
            Run("toggle " + Gem + "RuleToggle", "click " + Gem + "SubmitButton");
            Assert.Contains("Notice: " + R.strings.balance_not_enough, output.ToString());
            Assert.False(Shown(V + "ExchangeInputView"));
        }

        [Fact]
        public void BeforeSignInTheExchangeViewGivesTheNotSignedInNotice()
        {
            // Without waiting for sign-in, key F yields the not-signed-in notice and the gem view
            // stays hidden.
            Load("redgift");
            Run("key F");
            Assert.Contains("Notice: " + R.strings.account_not_sign_in, output.ToString());
            Assert.False(Shown(V + "ExchangeGemView"));
        }

        [Fact]
        public void OpenWithNoQuestStateClaimsNothing()
        {
            SignIn();
            Run("key D", "click " + V + "AcceptView/OpenButton");
            Assert.Equal(0, Count("redHong_m103003"));
            Assert.False(Shown(V + "RewardedView"));
        }

        [Fact]
        public void WithHbType3TheAmountAloneIsWithdrawnWithASuccessNotice()
        {
            SignIn();
            // hbType is set on the injected properties after sign-in; with 3, OpenInput's submit
            // orders 0.30 at once with a success notice and no form.
            MVCSContext.current.injectionBinder.GetInstance<RedGiftProperties>().hbType = 3;
            Claim();
            OpenInput();
            Assert.Equal("0.30", Assert.Single(user.Orders).amount);
            Assert.Contains("Notice: " + R.strings.exchange_success, output.ToString());
            Assert.False(Shown(V + "ExchangeInputView"));
        }
    }
}
