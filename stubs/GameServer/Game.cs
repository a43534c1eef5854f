// Stand-in for the game's HTTP server: the in-memory state and the answer to each message type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace GameServer
{
    /// <summary>One signed-in player. Field names of the nested rows are the wire names.</summary>
    public class User
    {
        public long Id;
        public string ProviderId, DeviceId;
        public double Balance;
        public bool NewbieUsed;
        public readonly List<string> Received = new List<string>();
        public readonly List<string[]> Reports = new List<string[]>();
        public readonly List<Order> Orders = new List<Order>();
        public readonly List<Connection> Connections = new List<Connection>();
        public Arena Arena;
        internal readonly Dictionary<string, int> Packets = new Dictionary<string, int>();
        internal int Claims, Attacks, Heartbeats, Raids;
    }

    public class Order
    {
        public string id, createdAt;
        public int userId;
        public string amount, alipayAccount, realName, mobilePhone, successTime;
        public int successFlag;
    }

    public class Connection
    {
        public string providerId, providerUserId, displayName, imageUrl;
    }

    public class Entry
    {
        public string id;
        public long userId;
        public int state;
        public double balance, bonus, loss;
    }

    public class Arena
    {
        public int tickets = 3, totalAttacks;
        public DateTime ReadyAt = DateTime.Now;
        public List<Entry> targetUsers = new List<Entry>(), defenseRecords = new List<Entry>(), attackRecords = new List<Entry>();
    }

    public partial class Server
    {
        public static readonly TimeSpan TicketCooldown = TimeSpan.FromMinutes(5);
        const string TimeFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>Game options: id -> (value1, value2).</summary>
        public static readonly Dictionary<string, string[]> Options = new Dictionary<string, string[]>
        {
            ["1001"] = new[] { "30", "60" },
            ["1002"] = new[] { "5", "10" },
        };

        public List<User> Users { get; } = new List<User>();
        readonly Dictionary<string, User> _tokens = new Dictionary<string, User>();
        long _nextUserId = 10001;
        int _nextSim, _nextOrder;

        public User UserByDevice(string providerUserId) => Users.FirstOrDefault(u => u.DeviceId == providerUserId);

        object Dispatch(string token, string type, JsonObject d)
        {
            if (type == "account_sign_in_social") return SignIn(d);
            if (token == null || !_tokens.TryGetValue(token, out var u)) throw new Fail("401", "invalid access token");
            u.Received.Add(type);
            switch (type)
            {
                case "system_keep_alive":
                    return new { clientTimeMillis = Str(d, "clientTimeMillis"), serverTime = DateTimeOffset.Now.ToUnixTimeMilliseconds().ToString() };
                case "system_client_report":
                    var report = new[] { "key", "value", "value2", "value3", "value4", "value5" }.Select(k => Str(d, k)).ToArray();
                    u.Reports.Add(report);
                    return new { key = report[0], value = report[1], value2 = report[2], value3 = report[3], value4 = report[4], value5 = report[5] };
                case "system_getGameOptionValue":
                    var optionId = Str(d, "optionId");
                    return new { appVersion = Str(d, "appVersion"), optionId, value = Options.TryGetValue(optionId ?? "", out var v) ? v[0] : null };
                case "system_getGpvGameOptions":
                    return new { items = Options.Select(o => new { optionId = o.Key, value1 = o.Value[0], value2 = o.Value[1] }) };
                case "redHong_m103001":
                    return new { wallet = Wallet(u) };
                case "redHong_m103002":
                    var packetType = Int(d, "redPacketType");
                    var packet = Guid.NewGuid().ToString("N");
                    u.Packets[packet] = packetType;
                    return new { stateCode = 0, redPacketType = packetType, redPacketToken = packet };
                case "redHong_m103003":
                    return Claim(u, Str(d, "redPacketToken") ?? "", Int(d, "giveUpFlag"));
                case "redHong_m103004":
                    return Exchange(u, d);
                case "redHong_m103005":
                    return new { orders = Enumerable.Reverse(u.Orders) };
                case "account_connectSocial":
                    return new { resultCode = Connect(u, d) };
                case "account_getSocialConnections":
                    return new { connections = u.Connections };
                case "redArena_getRedArena":
                    return new { redArena = ArenaOf(u) };
                case "redArena_getTargetUsers":
                    if (Int(d, "refreshFlag") == 1) ArenaState(u).targetUsers = NewTargets();
                    return new { redArena = ArenaOf(u) };
                case "redArena_addTicket":
                    return AddTicket(u);
                case "redArena_attackTarget":
                    return Attack(u, Int(d, "recordType"), Str(d, "recordId"));
                case "redArena_checkHeartBeat":
                    if (++u.Heartbeats % 2 == 1) Raid(u);
                    return new { redArena = ArenaOf(u) };
            }
            throw new Fail("404", $"unknown message type {type}");
        }

        object SignIn(JsonObject d)
        {
            var providerId = Str(d, "providerId");
            var device = Str(d, "providerUserId");
            if (string.IsNullOrEmpty(device)) throw new Fail("400", "providerUserId missing");
            var u = Users.FirstOrDefault(x => x.ProviderId == providerId && x.DeviceId == device);
            if (u == null) Users.Add(u = new User { Id = _nextUserId++, ProviderId = providerId, DeviceId = device });
            u.Received.Add("account_sign_in_social");
            var token = Guid.NewGuid().ToString("N");
            _tokens[token] = u;
            return new { accessToken = token, userId = u.Id };
        }

        object Claim(User u, string packet, int giveUp)
        {
            if (!u.Packets.Remove(packet)) throw new Fail("404", "unknown red packet token");
            double amount = 0;
            if (giveUp != 1)
            {
                amount = Math.Round(0.5 + 0.1 * (u.Claims++ % 5), 2);
                u.Balance = Math.Round(u.Balance + amount, 2);
            }
            return new { resultCode = 0, redPacketAmount = amount, wallet = Wallet(u), giveUpFlag = giveUp };
        }

        /// <summary>The newbie option (type 1) is offered until it has been withdrawn once.</summary>
        static List<(double amount, int type)> WithdrawalOptions(User u)
        {
            var opts = new List<(double, int)> { (20, 0), (50, 0), (100, 0) };
            if (!u.NewbieUsed) opts.Insert(0, (0.3, 1));
            return opts;
        }

        static object Wallet(User u)
        {
            var opts = WithdrawalOptions(u);
            var min = opts.Min(o => o.amount);
            return new
            {
                balance = u.Balance,
                withdrawalRecordFlag = u.Orders.Count > 0 ? 1 : 0,
                minWithdrawalAmount = min,
                moreXWithdrawalAmount = Math.Max(0, Math.Round(min - u.Balance, 2)),
                withdrawalOpts = opts.Select(o => new { o.amount, o.type }),
            };
        }

        object Exchange(User u, JsonObject d)
        {
            var amount = (double?)d["amount"] ?? 0;
            var opt = WithdrawalOptions(u).FirstOrDefault(o => Math.Abs(o.amount - amount) < 1e-6);
            if (opt.amount == 0) throw new Fail("400", "amount is not a withdrawal option");
            if (amount > u.Balance + 1e-9) throw new Fail("400", "balance not enough");
            u.Balance = Math.Round(u.Balance - amount, 2);
            if (opt.type == 1) u.NewbieUsed = true;
            var now = DateTime.Now;
            var order = new Order
            {
                id = now.ToString("yyyyMMddHHmmss") + (++_nextOrder).ToString("D4"),
                createdAt = now.ToString(TimeFormat),
                userId = (int)u.Id,
                amount = amount.ToString("0.00", CultureInfo.InvariantCulture),
                alipayAccount = Str(d, "alipayAccount"),
                realName = Str(d, "realName"),
                mobilePhone = Str(d, "mobilePhone"),
            };
            u.Orders.Add(order);
            return new { withdrawalOrder = order, wallet = Wallet(u) };
        }

        int Connect(User u, JsonObject d)
        {
            var c = new Connection
            {
                providerId = Str(d, "providerId"), providerUserId = Str(d, "providerUserId"),
                displayName = Str(d, "nickname"), imageUrl = Str(d, "imageUrl"),
            };
            if (Users.Any(x => x != u && x.Connections.Any(o => o.providerId == c.providerId && o.providerUserId == c.providerUserId)))
                return 3;
            u.Connections.RemoveAll(o => o.providerId == c.providerId);
            u.Connections.Add(c);
            return 0;
        }

        /// <summary>The wire form of the player's arena (PsArena); made on first use with 3 tickets and 3 targets.</summary>
        object ArenaOf(User u)
        {
            var a = u.Arena ??= new Arena { targetUsers = NewTargets() };
            return new
            {
                a.tickets, a.totalAttacks, addTicketReadyTime = a.ReadyAt.ToString(TimeFormat),
                a.targetUsers, a.defenseRecords, a.attackRecords,
            };
        }

        Arena ArenaState(User u)
        {
            ArenaOf(u);
            return u.Arena;
        }

        /// <summary>A simulated other player: hex-looking id, a balance, and the amount at stake (10 %).</summary>
        Entry Simulated(string kind)
        {
            var n = ++_nextSim;
            var balance = Math.Round(5 + n * 37 % 200 / 10.0, 2);
            var stake = Math.Round(balance / 10, 2);
            return new Entry { id = kind + Guid.NewGuid().ToString("N").Substring(0, 10), userId = 0x100000 + n * 0x1F3, balance = balance, bonus = stake, loss = stake };
        }

        List<Entry> NewTargets() => Enumerable.Range(0, 3).Select(_ => Simulated("t")).ToList();

        object AddTicket(User u)
        {
            var a = ArenaState(u);
            if (DateTime.Now < a.ReadyAt) throw new Fail("409", "add ticket is cooling down");
            a.tickets++;
            a.ReadyAt = DateTime.Now + TicketCooldown;
            return new { redArena = ArenaOf(u) };
        }

        /// <summary>Odd-numbered attacks of a player win the target's bonus; even ones lose (only the ticket).</summary>
        object Attack(User u, int recordType, string recordId)
        {
            var a = ArenaState(u);
            var list = recordType == 1 ? a.targetUsers : recordType == 2 ? a.defenseRecords : null;
            var target = list?.FirstOrDefault(e => e.id == recordId);
            if (target == null) throw new Fail("404", "record not found");
            if (target.state != 0) throw new Fail("409", "record already attacked");
            if (a.tickets <= 0) throw new Fail("409", "no tickets left");
            a.tickets--;
            var win = ++u.Attacks % 2 == 1;
            target.state = win ? 1 : 2;
            var result = new Entry
            {
                id = "a" + Guid.NewGuid().ToString("N").Substring(0, 10), userId = target.userId, state = target.state,
                balance = target.balance, bonus = win ? target.bonus : 0, loss = win ? target.bonus : 0,
            };
            if (win)
            {
                a.totalAttacks++;
                u.Balance = Math.Round(u.Balance + result.bonus, 2);
            }
            a.attackRecords.Insert(0, result);
            return new { recordType, recordId, redArena = ArenaOf(u), attackTarget = result };
        }

        /// <summary>A simulated attacker takes 0.1 * (1 + n % 3) from the player (n-th raid); newest record last.</summary>
        void Raid(User u)
        {
            var raid = Simulated("d");
            raid.bonus = raid.loss = Math.Round(0.1 * (1 + ++u.Raids % 3), 2);
            u.Balance = Math.Max(0, Math.Round(u.Balance - raid.loss, 2));
            ArenaState(u).defenseRecords.Add(raid);
        }

        static string Str(JsonObject d, string key) => d[key] is JsonValue v && v.TryGetValue(out string s) ? s : d[key]?.ToJsonString();

        static int Int(JsonObject d, string key) => d[key] is JsonValue v && v.TryGetValue(out int i) ? i : int.TryParse(Str(d, key), out i) ? i : 0;
    }
}
