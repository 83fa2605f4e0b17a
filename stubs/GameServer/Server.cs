// Stands in for the game's servers (balancer, REST game server, pay server, fleet-build socket) on 127.0.0.1:
// a plain stand-in that answers from the files in data/ and the request's own fields, with no game rules of its own.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.WebSockets;
using System.Text;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace GameServer
{
    public static class Server
    {
        const string Rest = "/UniverseRush_Flax/rest/";
        const string Socket = "/UniverseRush_Flax/fleetBuildSocket";

        static readonly Dictionary<string, string> structureLevels = new Dictionary<string, string>
        {
            { "MotherShip", "motherShipLevel" }, { "MetallCollector", "metallCollectorLevel" }, { "CrystallCollector", "crystallCollectorLevel" },
            { "DeuteriumCollector", "deuteriumCollectorLevel" }, { "MetallStorage", "metallStorageLevel" }, { "CrystallStorage", "crystallStorageLevel" },
            { "DeuteriumStorage", "deuteriumStorageLevel" }, { "RoboticFactory", "roboticFactoryLevel" }, { "NaniteFactory", "naniteFactoryLevel" },
            { "ResearchLab", "researchLabLevel" }, { "ShipYard", "shipYardLevel" }, { "PortalStation", "portalStationLevel" },
            { "DefencePlatform", "defencePlatformLevel" }, { "WarfareCenter", "warfareCenterLevel" }, { "Resource1MapMine", "motherShipLevel" },
            { "Resource2MapMine", "motherShipLevel" }, { "DefenceHangar", "hangarLevel" }, { "TotemSlot1", "slots" }
        };

        /// <summary>Ships ordered (AddShip) less those cancelled (RemoveShip) over the socket since the user state was last read, by ship type - 1.</summary>
        static readonly int[] ordered = new int[6];

        /// <summary>
        /// The data files given by name (--user, --map, --opponent FILE: a path or one under the server's folder, e.g.
        /// data/new-player.json); else data/NAME.json.
        /// </summary>
        static readonly Dictionary<string, string> files = new Dictionary<string, string>();

        /// <summary>
        /// The last JSON body each route received (battle reports), for the tests.
        /// </summary>
        public static readonly System.Collections.Concurrent.ConcurrentDictionary<string, string> Received = new System.Collections.Concurrent.ConcurrentDictionary<string, string>();

        public static void Main(string[] args)
        {
            int port = 8080;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                if (args[i] == "--port")
                {
                    port = int.Parse(args[i + 1]);
                }
                else if (args[i] == "--user" || args[i] == "--map" || args[i] == "--opponent")
                {
                    files[args[i].Substring(2)] = File.Exists(args[i + 1]) ? Path.GetFullPath(args[i + 1]) : Path.Combine(AppContext.BaseDirectory, args[i + 1]);
                }
            }
            WebApplication app = Start(port);
            Console.WriteLine("GameServer listening on http://127.0.0.1:" + port + "/");
            app.WaitForShutdown();
        }

        public static WebApplication Start(int port, string dataDir = null)
        {
            string dir = dataDir ?? Path.Combine(AppContext.BaseDirectory, "data");
            WebApplicationBuilder builder = WebApplication.CreateSlimBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders();
            WebApplication app = builder.Build();
            app.Urls.Add("http://127.0.0.1:" + port);
            app.UseWebSockets();
            // Every request runs Answer, and Route reloads the data files each time, so no
            // upgrade, purchase or gather is kept: later requests read the files unchanged, unlike
            // the game's server, which keeps each player's state between requests.
            app.Run(ctx => Answer(ctx, dir));
            app.Start();
            return app;
        }

        static JsonNode Load(string dir, string name)
        {
            string file = files.ContainsKey(name) ? files[name] : Path.Combine(dir, name + ".json");
            return JsonNode.Parse(File.ReadAllText(file));
        }

        static async Task Answer(HttpContext ctx, string dir)
        {
            string path = ctx.Request.Path.Value ?? "";
            Console.WriteLine(ctx.Request.Method + " " + path);
            if (path.TrimEnd('/') == Socket)
            {
                await FleetSocket(ctx, Load(dir, "server"));
                return;
            }
            if (path.StartsWith(Rest))
            {
                path = path.Substring(Rest.Length);
            }
            string[] parts = path.Trim('/').Split('/');
            bool grouped = parts.Length > 1 && new[] { "common", "map", "fleet", "build", "slots", "research" }.Contains(parts[0]);
            string route = grouped ? parts[0] + "/" + parts[1] : parts[0];
            IFormCollection form = ctx.Request.HasFormContentType ? await ctx.Request.ReadFormAsync() : null;
            string body = form == null ? await new StreamReader(ctx.Request.Body).ReadToEndAsync() : "";
            Func<string, string> field = key => form != null ? form[key].ToString() : "";
            Received[route] = body;
            object answer = Route(route, parts, field, body, ctx.Request.Host.Value, dir);
            if (answer == null)
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            if (answer is byte[] bytes)
            {
                ctx.Response.ContentType = "application/octet-stream";
                await ctx.Response.Body.WriteAsync(bytes);
                return;
            }
            ctx.Response.ContentType = answer is JsonNode ? "application/json" : "text/plain";
            await ctx.Response.WriteAsync(answer is JsonNode node ? node.ToJsonString() : answer.ToString());
        }

        static object Route(string route, string[] parts, Func<string, string> field, string body, string host, string dir)
        {
            JsonNode server = Load(dir, "server");
            JsonNode user = Load(dir, "user");
            JsonNode res = user["userResources"];
            switch (route)
            {
                case "checkServerDestination":
                    return host;
                case "updateCustomName":
                    return field("nick").Trim().Length > 0 ? "true" : "false";
                case "getLeaderBoard":
                case "getLeagueBoard":
                    JsonNode board = server[route == "getLeaderBoard" ? "leaderBoard" : "leagueBoard"];
                    board["servers"] = new JsonArray(host);
                    if (route == "getLeagueBoard" && field("league") != "")
                    {
                        board["league"] = Number(field("league"));
                    }
                    return board;
                case "common/checkVersionConsistence":
                    return new JsonObject { ["updateVersion"] = parts.Length > 3 && parts[3] != (string)server["version"], ["bundleVersion"] = server["bundleVersion"].DeepClone() };
                case "common/getFile":
                    return Encoding.UTF8.GetBytes(Bundle(Load(dir, "economics")).ToJsonString());
                case "common/getUserAdapter":
                    lock (ordered)
                    {
                        Array.Clear(ordered);
                    }
                    return user;
                case "common/getUserInitialAdapter":
                    user["nick"] = field("opponentName");
                    return Visit(user);
                case "common/showUserFromRatings":
                case "common/showUserFromLeagues":
                    JsonNode row = BoardRow(server[route.EndsWith("Ratings") ? "leaderBoard" : "leagueBoard"], field("position"));
                    return row == null ? null : Visit(Visited(dir, server, row, field("league")));
                case "map/getDebrisInfo":
                    return server["debris"];
                case "build/upgrade": case "build/upgradeForCredits": case "build/accelerate": case "build/cancel":
                case "slots/upgrade": case "slots/upgradeForCredits": case "slots/accelerate": case "slots/cancel":
                case "research/upgrade": case "research/upgradeForCredits": case "research/accelerate": case "research/cancel":
                    return Upgrade(user, Load(dir, "economics"), field("buildingType"));
                case "cancelResearch":
                    return Upgrade(user, Load(dir, "economics"), parts.Length > 2 ? parts[2] : field("buildingType"));
                case "buildShip":
                    return Upgrade(user, Load(dir, "economics"), null);
                case "common/gatherMetallFromCollector":
                    return Gather(0, (int)res["met"] + (int)res["mineMet"]);
                case "common/gatherCrystallFromCollector":
                    return Gather(0, (int)res["cr"] + (int)res["mineCr"]);
                case "common/gatherMetallFromMap":
                    return Gather(0, (int)res["met"] + (int)res["mapMet"]);
                case "common/gatherCrystallFromMap":
                    return Gather(0, (int)res["cr"] + (int)res["mapCr"]);
                case "common/fillStorages":
                    return FillStorages(user, Load(dir, "economics"), field("resourceType"), field("fillType"));
                case "common/buyMetallPack":
                    return Totals(res, Number(field("amount")), 0, Price(Number(field("amount"))));
                case "common/buyCrystallPack":
                    return Totals(res, 0, Number(field("amount")), Price(Number(field("amount"))));
                case "common/addCoins":
                    return Totals(res, 0, 0);
                case "common/getLoyaltyReward":
                    res["coins"] = (int)res["coins"] + (int)user["loyaltyRewards"][(int)user["dayNumber"]];
                    return Totals(res, 0, 0);
                case "fleet/buyBoost":
                    return Boosts(user["userBoosts"], field("boost"), 1, 0);
                case "fleet/activateBoost":
                    return Boosts(user["userBoosts"], field("boostName"), -1, (int)server["defenceBoostSeconds"]);
                case "fleet/accelerateShipBuildQueue":
                    return ShipsWithQueue(user);
                case "common/getNews":
                    return new JsonObject { ["newsId"] = field("newsId"), ["header"] = server["news"]["header"].DeepClone(), ["text"] = server["news"]["text"].DeepClone() };
                case "common/collectAchievementReward":
                    foreach (JsonNode a in user["achievements"]["achievementProgressAdapter"].AsArray())
                    {
                        if ((string)a["achievementName"] == field("achievementName"))
                        {
                            a["rewardCollected"] = true;
                        }
                    }
                    return user["achievements"];
                case "common/getAchievementUpdate":
                    return user["achievements"];
                case "common/getForumPath":
                    return (string)server["forumPath"];
                case "common/buyEngineer":
                case "common/markNewsViewed":
                case "common/bindDeviceToken":
                case "slots/setCannonInSlot":
                case "fleet/setHangarFleet":
                case "fleet/insertNewValues":
                    return "true";
                case "map/getMapInfo":
                case "map/getMapChanges":
                case "map/investigateSystem":
                    return Load(dir, "map");
                case "map/getPlanetInfo":
                    return Planet(Load(dir, "map"), field("systemNumber"), field("planetNumber"));
                case "map/changeOpponent":
                    JsonNode map = Load(dir, "map");
                    JsonNode planet = Planet(map, field("systemNumber"), field("planetNumber"));
                    map["userMap"] = planet == null ? new JsonArray() : new JsonArray(NewOpponent(map, planet));
                    return map;
                case "map/getOpponentInfo":
                    JsonNode opponent = Load(dir, "opponent");
                    JsonNode target = Planet(Load(dir, "map"), field("systemNumber"), field("planetNumber"));
                    if (target != null)
                    {
                        opponent["opponentLevel"] = target["inhabitantLevel"].DeepClone();
                        opponent["league"] = target["league"].DeepClone();
                    }
                    return opponent;
                case "map/EnterHole":
                    // a hole's opponent lists its cannons only, no empty slots, as BattleGenerator.GenerateOpponent writes it
                    JsonNode holeOpponent = Load(dir, "opponent");
                    int[] cannons = holeOpponent["cannonsInSlots"].AsArray().Select(c => (int)c).ToArray();
                    holeOpponent["slotsLevels"] = new JsonArray(holeOpponent["slotsLevels"].AsArray().Where((l, i) => cannons[i] != 0).Select(l => l.DeepClone()).ToArray());
                    holeOpponent["cannonsInSlots"] = new JsonArray(cannons.Where(c => c != 0).Select(c => (JsonNode)c).ToArray());
                    return holeOpponent;
                case "map/revenge":
                    JsonNode revenge = Load(dir, "opponent");
                    JsonNode ev = Event(user, field("opponentName"), field("eventTime"));
                    if (ev != null)
                    {
                        revenge["opponentLevel"] = ev["opponentLevel"].DeepClone();
                    }
                    return revenge;
                case "map/gatherDebrisField":
                case "map/cancelDebrisGathering":
                    bool known = server["debris"]["debrisInfo"].AsArray().Any(d => d["debrisNum"].ToString() == field("cellNumber"));
                    return UpgradeAnswer(known, known ? "" : "no debris field " + field("cellNumber"), 0);
                case "map/claimWormholeReward":
                    JsonArray holes = user["wormHoles"].AsArray();
                    int hole = Number(field("wormHoleNumber"));
                    return hole >= 0 && hole < holes.Count && (bool)holes[hole] ? "true" : "false";
                case "map/claimDefenceReward":
                    JsonNode defence = Event(user, field("opponentName"), field("eventTime"));
                    return defence != null && !(bool)defence["rewardCollected"] ? "true" : "false";
                case "fleet/startBattle":
                    return server["battleRandom"].ToString();
                case "fleet/simulateBattle":
                case "fleet/simulateRevengeBattle":
                case "fleet/simulateWormholeBattle":
                    return WaveList(body) ? "0" : "1";
                case "fleet/getBattleReplay":
                    return Load(dir, "replay");
                case "common/problemFightingHeaders":
                    return new JsonArray();
                case "common/getBuggyFighting":
                    return new JsonObject { ["replay"] = Load(dir, "replay"), ["serverLog"] = "" };
                case "availableSites":
                    return new JsonObject { ["kickStarterAvailable"] = false, ["kickStarterLink"] = "" };
                case "getConstellationNeighbors":
                    return new JsonObject { ["constellations"] = new JsonArray() };
                case "getStarInhabitance":
                    return new JsonObject { ["planets"] = new JsonArray() };
                case "skipFighting":
                    return new JsonObject { ["atackerLost"] = new JsonArray(0, 0, 0, 0, 0, 0), ["defenderLost"] = new JsonArray(0, 0, 0, 0, 0, 0) };
                case "checkPurchaseAvailable":
                    return new JsonObject { ["bonus"] = false, ["bonus_name"] = "", ["bonus_des"] = "" };
                case "restoreCoins":
                case "validatePurchase":
                    return "false";
            }
            return null;
        }

        static JsonObject Bundle(JsonNode economics)
        {
            JsonObject bundle = economics["assets"].DeepClone().AsObject();
            int rows = (int)economics["levelRows"];
            foreach (KeyValuePair<string, JsonNode> table in economics["structures"].AsObject())
            {
                JsonObject rule = economics["structureDefault"].DeepClone().AsObject();
                foreach (KeyValuePair<string, JsonNode> column in table.Value.AsObject())
                {
                    rule[column.Key] = column.Value.DeepClone();
                }
                bundle[table.Key] = Rows(rule, rows);
            }
            foreach (JsonNode group in economics["researchTypes"].AsArray())
            {
                if ((string)group[2] == "")
                {
                    for (int i = 1; i <= (int)group[1]; i++)
                    {
                        bundle[(string)group[0] + i] = Rows(economics["research"].AsObject(), rows);
                    }
                }
            }
            return bundle;
        }

        static JsonObject Rows(JsonObject rule, int rows)
        {
            JsonArray param = new JsonArray();
            for (int i = 0; i < rows; i++)
            {
                JsonObject row = new JsonObject();
                foreach (KeyValuePair<string, JsonNode> column in rule)
                {
                    row[column.Key] = Math.Max(0, (int)column.Value[0] + (int)column.Value[1] * i);
                }
                param.Add(row);
            }
            return new JsonObject { ["param"] = param };
        }

        static List<string> ResearchNames(JsonNode economics)
        {
            List<string> names = new List<string>();
            foreach (JsonNode group in economics["researchTypes"].AsArray())
            {
                for (int i = 1; i <= (int)group[1]; i++)
                {
                    names.Add((string)group[0] + i + (string)group[2]);
                }
            }
            return names;
        }

        static JsonObject Upgrade(JsonNode user, JsonNode economics, string name)
        {
            if (name == null)
            {
                return UpgradeAnswer(true, "", 0);
            }
            JsonNode levels = user["buildingsLevelAdapter"];
            int research = ResearchNames(economics).IndexOf(name);
            if (research >= 0)
            {
                return UpgradeAnswer(true, "", (int)user["researchLevelAdapter"]["researchesLevels"][research]);
            }
            if (name.StartsWith("Slot") && int.TryParse(name.Substring(4), out int slot) && slot >= 1 && slot <= 8)
            {
                return UpgradeAnswer(true, "", (int)levels["slots"][slot - 1]);
            }
            if (structureLevels.TryGetValue(name, out string key))
            {
                return UpgradeAnswer(true, "", key == "slots" ? (int)levels["slots"][0] : (int)levels[key]);
            }
            return UpgradeAnswer(false, "unknown building " + name, 0);
        }

        static JsonObject UpgradeAnswer(bool answer, string description, int level)
        {
            return new JsonObject { ["mAnswer"] = answer, ["mAnswerDescription"] = description, ["level"] = level };
        }

        static JsonObject Gather(int inCollector, int inStorage)
        {
            return new JsonObject { ["resourceInCollector"] = inCollector, ["resourceInStorage"] = inStorage };
        }

        static JsonObject Totals(JsonNode res, int addMet, int addCr, int price = 0)
        {
            return new JsonObject
            {
                ["r1_Amount"] = (int)res["met"] + addMet, ["r2_Amount"] = (int)res["cr"] + addCr,
                ["coinsAmount"] = (int)res["coins"] - price, ["tokens"] = res["tokens"].DeepClone()
            };
        }

        /// <summary>The credits an amount of resources costs: 1 up to 250, then bands meeting at 3 for 2500, 20 for 25000, 100 for 250000.</summary>
        static int Price(int count)
        {
            float credits = count <= 0 ? 0 : count <= 250 ? 1 : count <= 2500 ? 0.0008888889f * (count - 250) + 1
                : count <= 25000 ? 0.0007555556f * (count - 2500) + 3 : count <= 250000 ? 0.00035555556f * (count - 25000) + 20 : 0.00026666667f * (count - 250000) + 100;
            return (int)Math.Round(credits);
        }

        static JsonObject FillStorages(JsonNode user, JsonNode economics, string resourceType, string fillType)
        {
            JsonNode res = user["userResources"];
            bool metall = resourceType == "Metall";
            int level = (int)user["buildingsLevelAdapter"][metall ? "metallStorageLevel" : "crystallStorageLevel"];
            int capacity = (int)Bundle(economics)[metall ? "R1S" : "R2S"]["param"][level]["Capacity"];
            int percent = fillType == "TenPercent" ? 10 : fillType == "FiftyPercent" ? 50 : fillType == "HundredPercent" ? 100 : 0;
            int current = (int)res[metall ? "met" : "cr"];
            int amount = percent == 100 ? capacity - current : capacity * percent / 100;
            int added = Math.Max(0, Math.Min(amount, capacity - current));
            return Totals(res, metall ? added : 0, metall ? 0 : added, Price(amount));
        }

        static JsonNode Boosts(JsonNode boosts, string name, int change, int seconds)
        {
            string kind = name.StartsWith("AttackBoost") ? "att" : name.StartsWith("DefenceBoost") ? "def" : null;
            if (kind == null || !int.TryParse(name.Substring(kind == "att" ? 11 : 12), out int n) || n < 1 || n > boosts[kind].AsArray().Count)
            {
                return boosts;
            }
            boosts[kind][n - 1] = Math.Max(0, (int)boosts[kind][n - 1] + change);
            if (kind == "def" && change < 0)
            {
                boosts["activeDefBoost"] = n;
                boosts["defBoostEnd"] = seconds;
            }
            return boosts;
        }

        static JsonNode ShipsWithQueue(JsonNode user)
        {
            JsonNode ships = user["userShips"];
            foreach (JsonNode group in user["shipActiveTask"]["shipBuildQueue"].AsArray())
            {
                int type = (int)group["groupType"];
                ships["shipsAmount"][type - 1] = (int)ships["shipsAmount"][type - 1] + (int)group["shipsAmount"];
            }
            lock (ordered)
            {
                for (int i = 0; i < ordered.Length; i++)
                {
                    ships["shipsAmount"][i] = (int)ships["shipsAmount"][i] + ordered[i];
                }
                Array.Clear(ordered);
            }
            return ships;
        }

        static JsonNode Visit(JsonNode user)
        {
            user["newsId"] = "";
            user["loyaltyReward"] = false;
            return user;
        }

        static JsonNode BoardRow(JsonNode board, string position)
        {
            int pos = Number(position);
            JsonNode neighbor = board["neighbors"].AsArray().FirstOrDefault(n => (int)n["pos"] == pos);
            JsonArray top = board["top"].AsArray();
            return neighbor ?? (pos >= 0 && pos < top.Count ? top[pos] : null);
        }

        /// <summary>
        /// A board row's player as a visit shows them: a base without tasks or events (new-player.json) with the row's name,
        /// rating and league (a league board's row: the league asked), the level of their planet in map.json and the parts of
        /// their state in server.json's "bases" (building levels, tasks under way).
        /// </summary>
        static JsonNode Visited(string dir, JsonNode server, JsonNode row, string league)
        {
            JsonNode visited = Load(dir, "new-player");
            string name = (string)row["name"];
            visited["nick"] = name;
            visited["ratingAmount"] = row["rat"].DeepClone();
            visited["league"] = row["league"]?.DeepClone() ?? Number(league);
            JsonNode planet = Load(dir, "map")["userMap"].AsArray().FirstOrDefault(p => (string)p["inhabitantName"] == name);
            if (planet != null)
            {
                visited["level"] = planet["inhabitantLevel"].DeepClone();
            }
            foreach (KeyValuePair<string, JsonNode> part in server["bases"]?[name]?.AsObject() ?? new JsonObject())
            {
                foreach (KeyValuePair<string, JsonNode> value in part.Value.AsObject())
                {
                    visited[part.Key][value.Key] = value.Value.DeepClone();
                }
            }
            return visited;
        }

        static JsonNode Planet(JsonNode map, string system, string planet)
        {
            return map["userMap"].AsArray().FirstOrDefault(p => p["systemNumber"].ToString() == system && p["planetNumber"].ToString() == planet);
        }

        /// <summary>The planet with another opponent of the map: the first planet of its type held by another name lends its inhabitant.</summary>
        static JsonNode NewOpponent(JsonNode map, JsonNode planet)
        {
            JsonNode changed = planet.DeepClone();
            JsonNode other = map["userMap"].AsArray().FirstOrDefault(p => (int)p["planetTypeInt"] == (int)planet["planetTypeInt"] && (string)p["inhabitantName"] != (string)planet["inhabitantName"]);
            foreach (string key in other == null ? new string[0] : new[] { "inhabitantName", "inhabitantLevel", "presetNumber", "league" })
            {
                changed[key] = other[key].DeepClone();
            }
            return changed;
        }

        static JsonNode Event(JsonNode user, string opponentName, string eventTime)
        {
            return user["planetRestoreEvents"].AsArray().Concat(user["opponentEvents"].AsArray())
                .FirstOrDefault(e => (string)e["opponentName"] == opponentName && e["eventTime"].ToString() == eventTime);
        }

        static bool WaveList(string body)
        {
            try
            {
                return JsonNode.Parse(body)?["waveList"] is JsonArray;
            }
            catch (System.Text.Json.JsonException)
            {
                return false;
            }
        }

        static int Number(string text)
        {
            return int.TryParse(text, out int n) ? n : 0;
        }

        static async Task FleetSocket(HttpContext ctx, JsonNode server)
        {
            if (!ctx.WebSockets.IsWebSocketRequest)
            {
                ctx.Response.StatusCode = 400;
                return;
            }
            List<string> shipTypes = server["shipTypes"].AsArray().Select(s => (string)s).ToList();
            using WebSocket socket = await ctx.WebSockets.AcceptWebSocketAsync();
            byte[] buffer = new byte[4096];
            while (socket.State == WebSocketState.Open)
            {
                WebSocketReceiveResult result = await socket.ReceiveAsync(buffer, CancellationToken.None);
                if (result.MessageType == WebSocketMessageType.Close)
                {
                    await socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, "", CancellationToken.None);
                    break;
                }
                string text = Encoding.UTF8.GetString(buffer, 0, result.Count);
                Console.WriteLine("socket " + text);
                string[] message = text.Split('@');
                bool valid = message.Length == 3 && (message[0] == "Tick" || (message[0] == "AddShip" || message[0] == "RemoveShip") && shipTypes.Contains(message[1]));
                if (valid && message[0] != "Tick")
                {
                    lock (ordered)
                    {
                        ordered[shipTypes.IndexOf(message[1])] += message[0] == "AddShip" ? 1 : -1;
                    }
                }
                string reply = valid ? "online@" + message[0] + "@" + message[1] : "false";
                await socket.SendAsync(Encoding.UTF8.GetBytes(reply), WebSocketMessageType.Text, true, CancellationToken.None);
            }
        }
    }
}
