// The code update scene as the example builds it, on the packed sample served by
// the CDN stand-in (inlay code version 100, server 101, res_path "3,v1" for the sample's channel 3).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using UnityEngine;
using Xunit;
using static Sample;

/// <summary>
/// Each test starts from Fresh, builds the scene the way Program does, and runs frames until
/// Application.hasQuit, which the SDKLogo entry raises once the game code has started.
/// </summary>
public class CodeUpdateTests
{
	[Fact]
	public void ServerNewerDownloadsBothDllsLoadsThemAndStartsTheGame()
	{
		Fresh();
		// With both bundled DLLs gone, reaching quit means the DLLs were downloaded; the asserts
		// then check the saved version, the loaded assembly and the SDKLogoDLL component on
		// CodeUpdate.
		File.Delete(Inlay + "/message_protobuf.unity3d");
		File.Delete(Inlay + "/work.unity3d");
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.Equal("101", File.ReadAllText(Local + "/codeVersion.txt"));
		Assert.True(File.Exists(Local + "/message_protobuf.unity3d"));
		Assert.NotNull(SceneData.protoBuff3);
		Assert.NotNull(SceneData.assembly.GetType("SDKLogo"));
		Assert.NotNull(GameObject.Find("CodeUpdate").GetComponent<SDKLogoDLL>());
	}

	[Fact]
	public void UpToDateLoadsTheInlayDllsOrTheNewerLocalOnes()
	{
		Fresh();
		// The server code version now equals the bundled 100, and work.unity3d is taken off the
		// CDN folder, so finishing without a local copy shows that none was downloaded.
		File.WriteAllText(Cdn + "/version_android.txt", "resource=1\napk=1\ncode=100");
		File.Move(Cdn + "/work.unity3d", Root + "/work.unity3d");
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.Equal("100", File.ReadAllText(Local + "/codeVersion.txt"));
		Assert.False(File.Exists(Local + "/work.unity3d"));

		// The local copies are marked 102, newer than both the bundled and the server version. The
		// bundled work.unity3d is moved away, so only the local copy exists. Restart keeps these
		// files but clears the static state.
		File.Copy(Inlay + "/message_protobuf.unity3d", Local + "/message_protobuf.unity3d");
		File.Move(Inlay + "/work.unity3d", Local + "/work.unity3d");
		File.WriteAllText(Local + "/codeVersion.txt", "102");
		Restart();
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.Equal("102", File.ReadAllText(Local + "/codeVersion.txt"));
	}

	[Fact]
	public void WithoutTheInlayVersionTheInlayDllsAreLoadedUnchecked()
	{
		Fresh();
		// Without the bundled version file, no version is written and nothing is downloaded, even
		// though the server offers 101.
		File.Delete(Root + "/client/Assets/StreamingAssets/unPackageVersion.txt");
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.False(File.Exists(Local + "/codeVersion.txt"));
		Assert.False(File.Exists(Local + "/work.unity3d"));
	}

	[Fact]
	public void ResPathChoosesTheFolderByChannelAndVersion()
	{
		Fresh();
		// Three lines name channel 3, and the expected /v3 is the one carrying 1.0. The v1 tree is
		// renamed to v3, so a local work.unity3d shows the files came from the chosen folder.
		File.WriteAllText(Root + "/cdn/xiyouResources/res_path.txt", "3,v9,2.0\n5,v5\n3,v3,1.0\n3,v1\n");
		Directory.Move(Root + "/cdn/v1", Root + "/cdn/v3");
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.Equal("/v3", UrlManagerC.serverRootPath);
		Assert.True(File.Exists(Local + "/work.unity3d"));
	}

	[Fact]
	public void YijieReadsTheConfigThenWaitsForTheChannelFromTheSdk()
	{
		Fresh();
		// As the asserts read it, the first field sets IsPackageAll, the second the platform, the
		// fourth the market and the fifth the version.
		File.WriteAllText(Root + "/client/Assets/StreamingAssets/sdkConfig.txt", "true yijie test 5 1.0");
		GameObject root = Program.CreateScene();
		// This runs one second of frames with no channel from the SDK, and the result of Run is
		// ignored. The update is expected to wait there without showing LoadingScreenC.
		Engine.Run(() => false, 1f);
		Assert.Equal(SDKPlatformCType.yijie, SDKPlatformC.CUR_PLATFORM);
		Assert.True(SDKPlatformC.IsPackageAll);
		Assert.Equal("1.0", SDKPlatformC.version);
		Assert.Equal(5, ServerConfigC.market);
		Assert.Null(SDKPlatformC.ChannelID);
		Assert.Null(GameObject.Find("LoadingScreenC"));

		// SendMessage calls ReceiveChannelID at once, so channel and market are set before the
		// next frame; market 3 then leads to the /v1 folder.
		root.SendMessage("ReceiveChannelID", "yj 3");
		Assert.Equal("yj", ServerConfigC.channel);
		Assert.Equal(3, ServerConfigC.market);
		Frames(() => Application.hasQuit);
		Assert.Equal("/v1", UrlManagerC.serverRootPath);

		Restart();
		// For junhai, the third field becomes the channel, and the loading screen appears without
		// waiting for the SDK.
		File.WriteAllText(Root + "/client/Assets/StreamingAssets/sdkConfig.txt", "false junhai chan");
		Program.CreateScene();
		Frames(() => GameObject.Find("LoadingScreenC") != null);
		Assert.Equal(("chan", SDKPlatformCType.junhai), (ServerConfigC.channel, SDKPlatformC.CUR_PLATFORM));
	}

	[Fact]
	public void WithoutTheConfigTheUpdateRunsFromTheCdnRoot()
	{
		Fresh();
		// With no config, res_path.txt sits in the CDN folder itself and the v1 tree becomes
		// cdn/xiyouResources, so the update is expected to run with an empty root path.
		File.Delete(Root + "/client/Assets/StreamingAssets/sdkConfig.txt");
		File.Move(Root + "/cdn/xiyouResources/res_path.txt", Cdn + "/res_path.txt");
		Directory.Delete(Root + "/cdn/xiyouResources");
		Directory.Move(Cdn, Root + "/cdn/xiyouResources");
		Program.CreateScene();
		Frames(() => Application.hasQuit);
		Assert.Equal(string.Empty, UrlManagerC.serverRootPath);
		Assert.Equal("101", File.ReadAllText(Local + "/codeVersion.txt"));
	}

	[Fact]
	public void NetworkFailureOffersReconnectThenUpdateAndTheButtonsRetry()
	{
		Fresh();
		Program.CreateScene();
		Frames(() => UrlManagerC.serverRootPath == "/v1");
		// The CDN stops only after the root path is set. work.unity3d is held back while it
		// restarts, and after the first click Button1 is expected to read "更新". Putting the file
		// back lets the second click finish the update.
		StopCdn();
		Frames(() => Label("Button1") == "重连");
		File.Move(Cdn + "/work.unity3d", Root + "/work.unity3d");
		StartCdn();
		Click("Button1");
		Frames(() => Label("Button1") == "更新");
		File.Move(Root + "/work.unity3d", Cdn + "/work.unity3d");
		Click("Button1");
		Frames(() => Application.hasQuit);
		Assert.Equal("101", File.ReadAllText(Local + "/codeVersion.txt"));
	}

	[Fact]
	public void ALoadPastItsTimeoutIsStartedAgainAndTheOldOneStops()
	{
		Fresh();
		string version = Root + "/client/Assets/StreamingAssets/unPackageVersion.txt";
		File.Move(version, Root + "/version.txt");
		// mkfifo puts a named pipe at the version path. Opening a pipe for reading blocks until a
		// writer opens it.
		Process.Start("mkfifo", version).WaitForExit();
		TextWriter output = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		try
		{
			Program.CreateScene();
			// The test waits for the log line that shows the inlay version load began, then runs
			// half a second more of frames.
			Frames(() => log.ToString().Contains("loadInlayVersion"));
			Engine.Run(() => false, 0.5f);
			// the first read waits on the pipe; the read started after the timeout finds the file
			File.Move(version, Root + "/pipe");
			File.Move(Root + "/version.txt", version);
			Frames(() => Application.hasQuit);
			// The writer releases the first, blocked read, and Join must succeed within five
			// seconds. The extra half second lets that stale read finish and log.
			Thread writer = new Thread(() => File.WriteAllText(Root + "/pipe", "resource=1\ncode=100")) { IsBackground = true };
			writer.Start();
			Assert.True(writer.Join(5000));
			Engine.Run(() => false, 0.5f);
		}
		finally
		{
			// Restoring the console in finally keeps later tests from writing into this
			// StringWriter.
			Console.SetOut(output);
		}
		Assert.Contains("load inlay version error!", log.ToString());
		// Engine writes caught exceptions to the console, so a captured log with no "Exception"
		// means neither read threw.
		Assert.DoesNotContain("Exception", log.ToString());
	}

	[Fact]
	public void EscapeAsksBeforeQuitting()
	{
		Fresh();
		File.Delete(Cdn + "/version_android.txt");
		Program.CreateScene();
		Frames(() => Label("Button1") == "重连");
		// Engine.Frame clears pressed keys at its end, so only the next frame's Update sees
		// Escape.
		Input.PressKey(KeyCode.Escape);
		Frames(() => Label("Button2") == "取消");
		// Click sends OnClick at once, so the dialog state and hasQuit are checked without running
		// frames.
		Click("Button2");
		Assert.False(TipDialogC.IsOpen());
		Assert.False(Application.hasQuit);

		Input.PressKey(KeyCode.Escape);
		Frames(() => Label("Button1") == "确定");
		Click("Button1");
		Assert.True(Application.hasQuit);
	}
}
