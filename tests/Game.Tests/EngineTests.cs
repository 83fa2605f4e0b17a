/*
 * Checks single pieces of the engine emulation without the full game. One test points the battle
 * adapter at a small local HTTP server; the other two register scenes whose builder code creates
 * the objects, load them, step frames and tap objects. Locals set inside the builder code are
 * captured so the test can read them afterwards. The constructor and `Dispose` both reset the
 * host, so scenes, exceptions and static state do not carry over between tests.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class EngineTests : IDisposable
{
	public EngineTests()
	{
		EngineHost.Reset();
	}

	public void Dispose()
	{
		EngineHost.Reset();
	}

	[Fact]
	public void BattleAdapterLoadsTheBattleReportOverWww()
	{
		string url;
		// `Serve` answers every path with the same body, so the "skipFighting" path matters only
		// to the adapter that builds the request.
		using (HttpListener listener = Serve("{\"atackerLost\":[4,0,2],\"defenderLost\":[7]}", out url))
		{
			BattleAdapter.Instance().GetBattleReport(url + "skipFighting");
			// Steps up to 100 frames until the report arrives; if it never does, the next line
			// throws on the null report.
			for (int i = 0; i < 100 && BattleAdapter._instance.battleReport == null; i++)
			{
				EngineHost.Step();
			}

			Assert.Equal(new[] { 4, 0, 2 }, BattleAdapter._instance.battleReport.atackerLost);
			Assert.Equal(new[] { 7 }, BattleAdapter._instance.battleReport.defenderLost);
		}
	}

	[Fact]
	public void TappingAStarFliesTheMapCameraToIt()
	{
		GameObject star = null;
		cameraFlyMap fly = null;
		// The builder runs when the scene is loaded, so `star` and `fly` are assigned only after
		// `LoadLevel`.
		EngineHost.RegisterScene("Map", () =>
		{
			GameObject home = new GameObject("Home");
			star = new GameObject("Star");
			star.transform.position = new Vector3(100f, 0f, 50f);
			star.AddComponent<BoxCollider>();
			star.AddComponent<FlyToStar>();
			GameObject cam = new GameObject("Main Camera");
			cam.tag = "MainCamera";
			cam.transform.position = new Vector3(0f, 10f, -10f);
			cam.AddComponent<Camera>();
			fly = cam.AddComponent<cameraFlyMap>();
			fly.flyTime = 1f;
			fly.target = home.transform;
		});
		Application.LoadLevel("Map");
		EngineHost.Step(2);

		// A single step after the tap must be enough for the flight to begin.
		EngineHost.Tap(star);
		EngineHost.Step();
		Assert.True(fly.flying);
		EngineHost.Step(40);

		Assert.False(fly.flying);
		Assert.Same(star.transform, fly.target);
		// The camera keeps its offset from the target: starting at (0, 10, -10) with "Home" at the
		// origin, the offset is (0, 10, -10), so for the star at (100, 0, 50) the camera ends near
		// (100, 10, 40), within 0.5.
		Assert.True(Vector3.Distance(new Vector3(100f, 10f, 40f), Camera.main.transform.position) < 0.5f);
	}

	[Fact]
	public void TheIntroClipsEventPlaysItsSoundAtItsTime()
	{
		AudioClip[] sounds = { new AudioClip(), new AudioClip() };
		AudioSource source = null;
		Animation logo = null;
		EngineHost.RegisterScene("Intro", () =>
		{
			GameObject soundForAll = new GameObject("SoundForAll");
			source = soundForAll.AddComponent<AudioSource>();
			soundForAll.AddComponent<SoundContainer>().sound = sounds;
			AnimationClip intro = new AnimationClip { name = "intro", length = 1f, legacy = true };
			// The event fires at 0.5 s of the 1 s clip, and its int parameter 1 picks `sounds[1]`
			// from the container.
			intro.AddEvent(new AnimationEvent { functionName = "StartSound", time = 0.5f, intParameter = 1 });
			GameObject holder = new GameObject("Logo");
			logo = holder.AddComponent<Animation>();
			logo.AddClip(intro, intro.name);
			logo.clip = intro;
			holder.AddComponent<HollyWoodEffectInAdapter>();
		});
		Application.LoadLevel("Intro");
		EngineHost.Step(11);
		Assert.True(logo.IsPlaying("intro"));
		// After 11 steps the clip is playing but has not yet reached its event, so no sound has
		// played.
		Assert.Null(source.lastPlayed);

		EngineHost.Step(10);
		Assert.Same(sounds[1], source.lastPlayed);
		Assert.True(logo.isPlaying);

		// After 32 steps in all, the 1 s clip has ended.
		EngineHost.Step(11);
		Assert.False(logo.isPlaying);
		Assert.Empty(EngineHost.Exceptions);
	}

	private static HttpListener Serve(string body, out string url)
	{
		// Finds a free port the same way as the broker test: bind port 0, read the chosen port,
		// release it for the `HttpListener`.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		url = "http://127.0.0.1:" + port + "/";
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add(url);
		listener.Start();
		new Thread(() =>
		{
			// `Close` makes `GetContext` throw; the empty catch lets the background thread end
			// quietly.
			try
			{
				while (listener.IsListening)
				{
					HttpListenerContext context = listener.GetContext();
					byte[] bytes = Encoding.UTF8.GetBytes(body);
					context.Response.OutputStream.Write(bytes, 0, bytes.Length);
					context.Response.Close();
				}
			}
			catch (Exception)
			{
			}
		}) { IsBackground = true }.Start();
		// The caller owns the listener; disposing it stops the server thread.
		return listener;
	}
}
