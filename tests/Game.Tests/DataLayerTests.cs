/*
 * Checks the local data layer: the SQLite store behind `DatabaseManager` and the request broker
 * that keeps blocking requests in that store while it sends them. The constructor resets the
 * engine host, points all three host folders at a fresh temp folder and copies the shipped
 * template database to the persistent path, so every test opens its own copy. The schema test
 * reads that copy directly. The other tests go through the `DatabaseManager` singleton, which
 * `Dispose` closes before resetting the host and deleting the folder, so no connection still holds
 * the file.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using DataLayer;
using Microsoft.Data.Sqlite;
using NetworkLayer;
using UnityEngine;
using Xunit;

public class DataLayerTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "data-tests-" + Guid.NewGuid().ToString("N"));

    public DataLayerTests()
    {
        EngineHost.Reset();
        Directory.CreateDirectory(folder);
        EngineHost.SetFolders(folder, folder, folder);
        // `File.Copy` without overwrite would throw if the file existed; the folder is new for
        // each instance, so the copy always starts from the shipped template.
        File.Copy(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", DBConstants.kDBStreamingAssetsPath), Path.Combine(folder, DBConstants.kDBPersistentPath));
    }

    public void Dispose()
    {
        MonoSingleton<DatabaseManager>.Instance.Close();
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void ShippedTemplateHoldsTheSchema()
    {
        List<string> tables = new List<string>();
        // Read-only mode with pooling off means no pooled connection stays open on the file after
        // the using block ends.
        using (SqliteConnection template = new SqliteConnection("Data Source=" + Path.Combine(folder, DBConstants.kDBPersistentPath) + ";Mode=ReadOnly;Pooling=False"))
        {
            template.Open();
            SqliteCommand schema = template.CreateCommand();
            // Sorting by rowid keeps the tables in creation order, and the `sqlite_%` filter
            // leaves out SQLite's own internal tables.
            schema.CommandText = "SELECT sql FROM sqlite_master WHERE type = 'table' AND name NOT LIKE 'sqlite_%' ORDER BY rowid";
            using (SqliteDataReader reader = schema.ExecuteReader())
            {
                while (reader.Read())
                {
                    // A semicolon is added because the stored sql text has none, so each entry
                    // matches one statement line of GlobalMap.sql.
                    tables.Add(reader.GetString(0) + ";");
                }
            }
        }
        // The comparison is line by line against the file, so the file must hold one statement per
        // line in the same order, with no blank or wrapped lines.
        Assert.Equal(File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "GlobalMap.sql")), tables);
    }

    [Fact]
    public void MapStoreKeepsPlanetsSystemsAndRequests()
    {
        DatabaseManager database = MonoSingleton<DatabaseManager>.Instance;
        List<DBSolarSystem> systems = new List<DBSolarSystem> { new DBSolarSystem(0, "Sol", false, true, 0), new DBSolarSystem(1, "Vega", true, false, 500) };
        database.ReloadSolarSystemsData(systems);
        database.ReloadPlanetsData(new List<DBPlanet>
        {
            new DBPlanet(0, 0, "Pirates", 2, PlanetType.NPC, 3, false, 0, 0),
            new DBPlanet(0, 1, "Rival", 5, PlanetType.Opponent, 0, true, 0, 1)
        });
        // Changes planet (0, 0) after the bulk load: level 2 becomes 4 and captured becomes true,
        // which the reads below check.
        database.UpdatePlanetLevel(0, 0, 4);
        database.UpdatePlanetCaptured(0, 0, true);

        Assert.Equal(systems, database.GetSolarSystemsList());
        DBPlanet planet = database.GetPlanetData(0, 0);
        // Comparing tuples checks all five fields in one assertion and shows every field value if
        // it fails.
        Assert.Equal(("Pirates", 4, PlanetType.NPC, 3, true), (planet.Name, planet.Level, planet.PlanetType, planet.PresetNumber, planet.Captured));
        Assert.Equal(2, database.GetPlanetsList().Count);
        // Two planets are captured: "Pirates" through the update above, and "Rival" as loaded.
        Assert.Equal(2, database.CountPlanetCaptured());

        NWRequest request = new NWRequest("POST", "http://127.0.0.1/map/getMapChanges/", "{\"userId\":\"7\"}", NWRequestType.Block);
        // The request is stored under its `UniqueID`, which is the key used to read it back.
        database.SetOrUpdateRequest(request);
        NWRequest stored = database.GetRequest(request.UniqueID);
        // The read-back request must keep the URL, method, type and body text.
        Assert.Equal((request.URL, "POST", NWRequestType.Block, "{\"userId\":\"7\"}"), (stored.URL, stored.Method, stored.RequestType, stored.RequestData.RequestDataForm));
        database.DeleteRequest(request);
        Assert.Empty(database.GetRequestList());
    }

    [Fact]
    public void BrokerRetriesFailuresAndTimeoutsAndReleasesTheBlock()
    {
        // Binding to port 0 makes the OS choose a free port. The probe is stopped so the
        // `HttpListener` can take that same port.
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        string server = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
        probe.Stop();
        ConcurrentDictionary<string, int> hits = new ConcurrentDictionary<string, int>();
        HttpListener listener = new HttpListener();
        listener.Prefixes.Add(server);
        listener.Start();
        // The background thread counts hits per path. "/ok" answers 200, every other path except
        // "/slow" answers 500, and "/slow" is never answered, so its request times out. `Close`
        // makes `GetContext` throw, which ends the loop.
        new Thread(() =>
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = listener.GetContext(); } catch (Exception) { return; }
                string path = context.Request.Url.AbsolutePath;
                hits.AddOrUpdate(path, 1, (key, count) => count + 1);
                if (path != "/slow")
                {
                    context.Response.StatusCode = path == "/ok" ? 200 : 500;
                    byte[] body = Encoding.UTF8.GetBytes("true");
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
            }
        }) { IsBackground = true }.Start();

        NWBroker broker = new NWBroker();
        // The broker's count of open blocking requests is private, so it is read through
        // reflection.
        FieldInfo blocks = typeof(NWBroker).GetField("_blockRequestsCount", BindingFlags.NonPublic | BindingFlags.Instance);
        NWRequest ok = new NWRequest("POST", server + "ok", "{\"userId\":\"7\"}", NWRequestType.Block);
        NWRequest failing = new NWRequest("POST", server + "fail", "{\"userId\":\"7\"}", NWRequestType.Block);
        NWRequest slow = new NWRequest("POST", server + "slow", "{\"userId\":\"7\"}", NWRequestType.Block);
        // One second, so the unanswered "/slow" request times out quickly and is retried.
        slow.Request.timeout = 1f;
        string answer = null;
        ok.OnRecievedSuccessfullyAction = request => answer = request.Response.Text;
        broker.HandleRequest(ok);
        broker.HandleRequest(failing);
        broker.HandleRequest(slow);
        // Each blocking request raises the count by one and is saved in the store when it is
        // handed to the broker.
        Assert.Equal(3, blocks.GetValue(broker));
        Assert.Equal(3, MonoSingleton<DatabaseManager>.Instance.GetRequestList().Count);

        DateTime deadline = DateTime.Now.AddSeconds(30);
        // Runs engine frames until every blocking request is released or 30 seconds pass; the
        // short sleep gives the network and server threads time to run.
        while ((int)blocks.GetValue(broker) > 0 && DateTime.Now < deadline)
        {
            EngineHost.Step();
            Thread.Sleep(10);
        }
        listener.Close();

        Assert.Equal("true", answer);
        Assert.Equal(0, blocks.GetValue(broker));
        // "/ok" is hit once. "/fail" and "/slow" are each hit six times, so each is retried five
        // times after the first try before the broker releases it.
        Assert.Equal((1, 6, 6), (hits["/ok"], hits["/fail"], hits["/slow"]));
        // Requests that ran out of retries are also removed from the store, not only the one that
        // succeeded.
        Assert.Empty(MonoSingleton<DatabaseManager>.Instance.GetRequestList());
    }
}
