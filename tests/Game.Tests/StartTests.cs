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

    public static int StartServer()
    {
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int free = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        GameServer.Server.Start(free);
        return free;
    }

    private static readonly int port = StartServer();

    /// <summary>
    /// Starts the host in-process on the data folder and runs frames until the base is playable.
    /// </summary>
    public static void StartToBase(int port, string folder, Commands commands)
    {
        EngineHost.Reset();
        Program.Start("127.0.0.1:" + port, folder);
        for (int i = 0; i < 100 && !(Application.loadedLevelName == "Base" && Camera.main.GetComponent<CameraFly>().isCanPress); i++)
        {
            commands.Run("frames 30");
        }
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
        StartToBase(port, folder, commands);

        Assert.Equal(1, PlayerPrefs.GetInt("canSkipRolik", 0));
        Assert.Equal("Base", Application.loadedLevelName);
        MovieClip resources = QuickMenuHandlerScript.quickMenu.resources;
        Assert.Equal(Converter.resourseFormat(1500), resources.getChildByName<MovieClip>("Metall").getChildByName<TextField>("resourceAmount").text);
        Assert.Equal(Converter.resourseFormat(900), resources.getChildByName<MovieClip>("Crystall").getChildByName<TextField>("resourceAmount").text);
        Assert.Empty(EngineHost.Exceptions);

        EngineHost.Reset();
        Program.Start("127.0.0.1:" + port, folder);
        commands.Run("frames 2");
        Assert.Null(GameObject.Find("IntroCamera"));
        StartToBase(port, folder, commands);
        Assert.Equal("Base", Application.loadedLevelName);
        Assert.Empty(EngineHost.Exceptions);
    }
}
