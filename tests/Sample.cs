// Test helpers: the CDN stand-in for the whole run, and for each test a fresh engine and a fresh
// copy of the packed sample (client, CDN and local folders under Root).
using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Tests run one at a time because they share the engine's static state and one Root folder.
/// </summary>
static class Sample
{
	/// <summary>
	/// Four levels up from the test output folder.
	/// </summary>
	static readonly string Repo = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));

	/// <summary>
	/// The process id keeps concurrent test runs apart.
	/// </summary>
	public static readonly string Root = Path.Combine(Path.GetTempPath(), "startup-tests-" + Environment.ProcessId);

	public static string Inlay => Root + "/client/Assets/StreamingAssets/xiyouResources";

	public static string Cdn => Root + "/cdn/v1/xiyouResources";

	public static string Local => Root + "/xiyouResources";

	static Process cdn;

	static string port = "0";

	[ModuleInitializer]
	internal static void Init()
	{
		StartCdn();
		// HTTP clients that honour http_proxy reach the local server, whatever host a URL names.
		Environment.SetEnvironmentVariable("http_proxy", "http://127.0.0.1:" + port);
		AppDomain.CurrentDomain.ProcessExit += (s, e) =>
		{
			StopCdn();
			Directory.Delete(Root, true);
		};
	}

	public static void StartCdn()
	{
		Directory.CreateDirectory(Root + "/cdn");
		cdn = Python("server.py", Root + "/cdn", port);
		// The first start passes port 0 and reads the chosen port from the server's first output
		// line; later starts reuse it, so the proxy setting stays valid.
		port = cdn.StandardOutput.ReadLine().Split(':')[^1];
	}

	public static void StopCdn()
	{
		cdn.Kill();
		cdn.WaitForExit();
	}

	static Process Python(string script, params string[] args)
	{
		ProcessStartInfo start = new ProcessStartInfo("python3") { RedirectStandardOutput = true, RedirectStandardError = true };
		start.ArgumentList.Add(Repo + "/stubs/cdn/" + script);
		foreach (string arg in args)
		{
			start.ArgumentList.Add(arg);
		}
		Process process = Process.Start(start);
		// Reading stderr keeps the child from blocking on a full pipe.
		process.BeginErrorReadLine();
		return process;
	}

	/// <summary>A new start of the player on a freshly packed sample.</summary>
	public static void Fresh()
	{
		if (Directory.Exists(Root))
		{
			Directory.Delete(Root, true);
		}
		Python("pack.py", Repo + "/stubs/cdn/sample", Root, AppContext.BaseDirectory).WaitForExit();
		Restart();
	}

	/// <summary>A new start of the player on the same files: the scene and the static state are cleared.</summary>
	public static void Restart()
	{
		Engine.Reset();
		Application.dataPath = Root + "/client/Assets";
		LoadingScreenC.isShow = false;
		UrlManagerC.serverRootPath = string.Empty;
		SceneData.cdn_server = null;
		SDKPlatformC.ChannelID = ServerConfigC.SdkConfig = null;
		SceneData.CUR_PLATFORM = 0;
		SceneData.protoBuff3 = SceneData.assembly = null;
		MyUISettingsC.atlas = MyUISettingsC.atlas2 = MyUISettingsC.atlas3 = MyUISettingsC.number = MyUISettingsC.atlasAutoUpdate = null;
	}

	/// <summary>The CDN folder as CodeUpdateC sets it for the sample's channel.</summary>
	public static void UseCdnFolder()
	{
		SceneData.cdn_server = "cdn.game.example";
		UrlManagerC.serverRootPath = "/v1";
	}

	public static void Frames(Func<bool> until)
	{
		// Fails the test if the condition does not hold within 20 seconds.
		Assert.True(Engine.Run(until, 20f));
	}

	public static UIAtlas Atlas(string name)
	{
		WWW www = new WWW("file://" + Inlay + "/uiatlas/" + name + ".ab");
		Frames(() => www.isDone);
		return (UIAtlas)www.assetBundle.Load(name, typeof(UIAtlas));
	}

	public static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent?.transform;
		return child;
	}

	public static string Label(string button)
	{
		return GameObject.Find(button)?.GetComponent<ButtonC>().label?.text;
	}

	public static void Click(string name)
	{
		GameObject.Find(name).SendMessage("OnClick");
	}
}
