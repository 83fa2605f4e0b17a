using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using Host;
using pumpkin.display;
using pumpkin.text;
using UnityEngine;
using Xunit;

public class StartTests : IDisposable
{
    private readonly string folder = Path.Combine(Path.GetTempPath(), "start-tests-" + Guid.NewGuid().ToString("N"));

    private static readonly string data = Path.Combine(Path.GetTempPath(), "server-data-" + Guid.NewGuid().ToString("N"));
    private static int shared;

    /// <summary>
    /// Puts a fresh copy of the server stand-in's data, with the given files (name, JSON) in place of its own, in the folder
    /// the run's one server stand-in answers from; one server for the run, as the game builds its map addresses
    /// (NWAPIConstants) once, from the first server it is given.
    /// </summary>
    public static int StartServer(params string[] files)
    {
        Directory.CreateDirectory(data);
        foreach (string file in Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "data")))
        {
            File.Copy(file, Path.Combine(data, Path.GetFileName(file)), true);
        }
        for (int i = 0; i + 1 < files.Length; i += 2)
        {
            File.WriteAllText(Path.Combine(data, files[i] + ".json"), files[i + 1]);
        }
        if (shared == 0)
        {
            shared = FreePort();
            GameServer.Server.Start(shared, data);
        }
        return shared;
    }

    /// <summary>
    /// A port on this machine that nothing listens on.
    /// </summary>
    public static int FreePort()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        return port;
    }

    private readonly int port = StartServer();

    /// <summary>
    /// Starts the host in-process on the data folder and runs frames until the base is playable; with seenIntro the
    /// folder's PlayerPrefs say the intro has been seen.
    /// </summary>
    public static void StartToBase(int port, string folder, Commands commands, bool seenIntro = false)
    {
        EngineHost.Reset();
        if (seenIntro)
        {
            Directory.CreateDirectory(folder);
            File.WriteAllText(Path.Combine(folder, "PlayerPrefs.json"), "{\"canSkipRolik\":\"i1\"}");
        }
        Program.Start("127.0.0.1:" + port, folder);
        RunToBase(commands);
    }

    private static void RunToBase(Commands commands)
    {
        for (int i = 0; i < 100 && !(Application.loadedLevelName == "Base" && Camera.main.GetComponent<CameraFly>().isCanPress); i++)
        {
            commands.Run("frames 30");
        }
    }

    private void StartInAdapter(Commands commands)
    {
        EngineHost.Reset();
        Program.Start("127.0.0.1:" + port, folder);
        commands.Run("frames 3");
        Assert.Equal("Adapter", Application.loadedLevelName);
    }

    public void Dispose()
    {
        EngineHost.Reset();
        Directory.Delete(folder, true);
    }

    [Fact]
    public void TheGameStartsWithTheIntroOnceAndReachesThePlayersBase()
    {
        StringWriter output = new StringWriter();
        Commands commands = new Commands(output);
        StartInAdapter(commands);
        Assert.NotNull(GameObject.Find("IntroCamera"));
        RunToBase(commands);

        Assert.Equal(1, PlayerPrefs.GetInt("canSkipRolik", 0));
        Assert.Equal("Base", Application.loadedLevelName);
        MovieClip resources = QuickMenuHandlerScript.quickMenu.resources;
        Assert.Equal(Converter.resourseFormat(1500), resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text);
        Assert.Equal(Converter.resourseFormat(900), resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text);
        Assert.Empty(EngineHost.Exceptions);

        StartInAdapter(commands);
        Assert.Null(GameObject.Find("IntroCamera"));
        RunToBase(commands);
        Assert.Equal("Base", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
