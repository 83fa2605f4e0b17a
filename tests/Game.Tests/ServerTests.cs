/*
 * Starts GameServer.Server in process on a free port and walks the client's startup calls:
 * balancer, version check, asset bundle, user adapter and debris info, parsing each answer with
 * the client's own types. It then checks that every building and each listed research level has a
 * next row in the bundle's tables, and that several table sizes match their enums.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using Assets.Scripts.Managers;
using Assets.Scripts.PublicEnum;
using Assets.Scripts.ScriptFor3Dmap.GMUIControllers;
using LitJson;
using Microsoft.AspNetCore.Builder;
using UnityEngine;
using Xunit;

public class ServerTests
{
    [Fact]
    public void StartAnswersParseIntoTheClientsClassesAndEveryLevelIsATableRow()
    {
        // Binding to port 0 lets the OS pick a free port. The listener is stopped so the server
        // can bind that port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        using WebApplication app = GameServer.Server.Start(port);
        using HttpClient http = new HttpClient();

        string balancer = "http://127.0.0.1:" + port + "/";
        // The balancer answers with the host and port to use, and the REST base path is built on
        // it.
        string serverIP = http.PostAsync(balancer + "checkServerDestination", new StringContent(JsonMapper.ToJson(new BalanserParam("7", "Android", "1.2.6")), Encoding.ASCII, "application/json")).Result.Content.ReadAsStringAsync().Result;
        string server = "http://" + serverIP + "/UniverseRush_Flax/rest/";
        ClientVersionConsistencyAdapter version = JsonMapper.ToObject<ClientVersionConsistencyAdapter>(http.GetStringAsync(server + "common/checkVersionConsistence/Android/1.2.6").Result);
        AssetBundle bundle = AssetBundle.LoadFromMemory(http.GetByteArrayAsync(server + "common/getFile/Android").Result);
        // The same form identifies the user for both the user adapter and the debris request.
        FormUrlEncodedContent form = new FormUrlEncodedContent(new Dictionary<string, string> { { "userId", "7" }, { "userLanguage", "English" }, { "platform", "Android" } });
        InitialInfoAdapter info = JsonMapper.ToObject<InitialInfoAdapter>(http.PostAsync(server + "common/getUserAdapter/", form).Result.Content.ReadAsStringAsync().Result);
        DebrisInfoAdapter debris = JsonMapper.ToObject<DebrisInfoAdapter>(http.PostAsync(server + "map/getDebrisInfo/", form).Result.Content.ReadAsStringAsync().Result);

        Assert.False(version.updateVersion);
        Assert.Single(debris.debrisInfo);
        BuildingLevelsAdapter b = info.buildingsLevelAdapter;
        Assert.NotNull(info.activeBuildingsTasks);
        Assert.Equal(8, b.slots.Length);
        // Pairs each bundle table with the level it upgrades from. TSlot uses the highest slot
        // level, and both map mines use the mother ship level.
        var levels = new (string asset, int level)[]
        {
            ("R1M", b.metallCollectorLevel), ("R2M", b.crystallCollectorLevel), ("R1S", b.metallStorageLevel), ("R2S", b.crystallStorageLevel),
            ("MS", b.motherShipLevel), ("SY", b.shipYardLevel), ("Lab", b.researchLabLevel), ("Spell", b.warfareCenterLevel),
            ("DefS", b.defencePlatformLevel), ("Port", b.portalStationLevel), ("TSlot", b.slots.Max()), ("MapMetallMine", b.motherShipLevel),
            ("MapCrystallMine", b.motherShipLevel), ("DefenceHangar", b.hangarLevel)
        };
        foreach (var (asset, level) in levels)
        {
            Structure table = (Structure)bundle.LoadAsset(asset, typeof(Structure));
            // A building at level L needs a row at L + 1 with positive time. For example, level 2
            // needs at least 4 rows.
            Assert.True(level + 1 < table.param.Count, asset);
            Assert.True(new PriseAndTime(table.param[level + 1]).time > 0, asset);
        }
        foreach (ResearchType type in Enum.GetValues(typeof(ResearchType)))
        {
            int i = (int)type;
            // Only research types numbered 0 to 13, 26 to 31 and 44 upward are checked, and for
            // each of them row 0 must have bonus 100.
            if (i <= 13 || i >= 26 && i <= 31 || i >= 44)
            {
                ResearchData table = (ResearchData)bundle.LoadAsset(type.ToString(), typeof(ResearchData));
                Assert.True(info.researchLevelAdapter.researchesLevels[i] + 1 < table.param.Count, type.ToString());
                Assert.Equal(100f, new PriseAndTime(table.param[0]).bonus);
            }
        }
        // Ship rows with exactly three damage ratios must number one fewer than ShipType names.
        // Totem rows must number ShieldType.SlowEnemy + 1.
        Assert.Equal(Enum.GetNames(typeof(ShipType)).Length - 1, ((UnitTables)bundle.LoadAsset("Ships", typeof(UnitTables))).param.Select(p => new AllParamForUnit(p)).Count(u => u.damageRatio.Count == 3));
        Assert.Equal(Enum.GetNames(typeof(CapitanType)).Length, ((UnitTables)bundle.LoadAsset("Capitans", typeof(UnitTables))).param.Count);
        Assert.Equal(6, ((UnitTables)bundle.LoadAsset("Cannons", typeof(UnitTables))).param.Count);
        Assert.Equal(Enum.GetNames(typeof(SpellType)).Length - 1, ((SpellsData)bundle.LoadAsset("Spells", typeof(SpellsData))).param.Count);
        Assert.Equal((int)ShieldType.SlowEnemy + 1, ((TotemsData)bundle.LoadAsset("Totems", typeof(TotemsData))).param.Count);
        Assert.Equal(Enum.GetNames(typeof(CapitanType)).Length, info.userBoosts.att.Length);
    }
}
