// URL rules, styles, screen fitting, window scale and local test settings.
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

public class HelperTests
{
	[Theory]
	[InlineData(RuntimePlatform.Android, "jar:file:///r/c/Assets!/assets/xiyouResources/uiatlas/a.ab", "/p/xiyouResources")]
	[InlineData(RuntimePlatform.IPhonePlayer, "file:///r/c/Assets/Raw/xiyouResources/uiatlas/a.os", "/p/xiyouResources")]
	[InlineData(RuntimePlatform.WindowsWebPlayer, "http://cdn.game.example/v1/xiyouResources/uiatlas/a.web", "http://cdn.game.example/v1/xiyouResources")]
	[InlineData(RuntimePlatform.WindowsPlayer, "file:///r/c/Assets/xiyouResources/uiatlas/a.ab", "/r/xiyouResources")]
	[InlineData(RuntimePlatform.WindowsEditor, "file:///r/c/Assets/StreamingAssets/xiyouResources/uiatlas/a.ab", "/r/xiyouResources")]
	public void UrlsFollowThePlatform(RuntimePlatform platform, string atlas, string resources)
	{
		// Engine.Reset clears the scene and host settings, and every case sets the same paths, so
		// only the platform differs. The audio path is expected to share the atlas's extension
		// (.ab, .os or .web).
		Engine.Reset();
		Application.platform = platform;
		Application.dataPath = "/r/c/Assets";
		Application.persistentDataPath = "/p";
		SceneData.cdn_server = "cdn.game.example";
		UrlManagerC.serverRootPath = "/v1";
		Assert.Equal(atlas, UrlManagerC.ModelPath("a", "uiatlas"));
		Assert.Equal(resources, UrlManagerC.ResourcesRootPath());
		Assert.Equal(Path.GetExtension(atlas), Path.GetExtension(UrlManagerC.GetAudioPath("s")));
	}

	[Fact]
	public void ServerResourcesFollowTheRootPath()
	{
		Engine.Reset();
		SceneData.cdn_server = "cdn.game.example";
		UrlManagerC.serverRootPath = "/v1";
		// serverRes is static, so finally resets it for the later tests, which run one at a time.
		// Switching to /v2 shows the root path is read on each call.
		UrlManagerC.serverRes = true;
		try
		{
			Assert.Equal("http://cdn.game.example/v1/xiyouResources/uiatlas/a.ab", UrlManagerC.ModelPath("a", "uiatlas"));
			UrlManagerC.serverRootPath = "/v2";
			Assert.Equal("http://cdn.game.example/v2/xiyouResources", UrlManagerC.ResourcesRootPath());
			Assert.Equal("http://cdn.game.example/v2/xiyouResources/x.txt", UrlManagerC.GetServerFilePath("/x.txt"));
		}
		finally
		{
			UrlManagerC.serverRes = false;
		}
	}

	[Fact]
	public void StyleGivesTheSkinOfAStyle()
	{
		Assert.Equal("Button_pressedImage", StyleC.getValue("Button", "downSkin"));
		Assert.Equal("close_up", StyleC.getValue("closeButton", "upSkin"));
		// A key the style lacks throws KeyNotFoundException instead of giving null.
		Assert.Throws<KeyNotFoundException>(() => StyleC.getValue("Button", "none"));
	}

	/// <summary>
	/// In the first case, 2400×1080 is wider than 1280×720, so the height 720 is kept and the width
	/// is 2400 × 720 / 1080 = 1600. In the second, 1024×768 keeps the width 1280 and the height is
	/// 1280 × 768 / 1024 = 960. The UIRoot's manual, minimum and maximum heights all take the given
	/// height.
	/// </summary>
	[Theory]
	[InlineData(2400, 1080, 720, 1600, 720, 1280, 720)]
	[InlineData(1024, 768, 960, 1280, 960, 1280, 719)]
	public void ScreenFittingKeepsTheWidthOrTheHeight(int w, int h, int manualHeight, int vw, int vh, int bgw, int bgh)
	{
		Engine.Reset();
		Screen.width = w;
		Screen.height = h;
		UIRoot root = new GameObject("CodeUpdate").AddComponent<UIRoot>();
		MapConfigC.updateScreen();
		Assert.Equal((manualHeight, manualHeight, manualHeight), (root.manualHeight, root.minimumHeight, root.maximumHeight));
		Assert.Equal((vw, vh, bgw, bgh), (MapConfigC.V_width, MapConfigC.V_height, MapConfigC.bgWidth, MapConfigC.bgHeight));
	}

	/// <summary>
	/// The full-screen values equal the smaller of the width and height ratios to 1280×720:
	/// 1920/1280 = 1080/720 = 1.5, and min(1280/1280, 1024/720) = 1. They are compared to four
	/// decimal places.
	/// </summary>
	[Theory]
	[InlineData(false, 1920f, 1080f, 994f / 720f)]
	[InlineData(true, 1920f, 1080f, 1.5f)]
	[InlineData(true, 1280f, 1024f, 1f)]
	public void WindowScaleFitsTheScreenLessTheGaps(bool fullScreen, float screenW, float screenH, float scale)
	{
		Assert.Equal(scale, MainWinUtilC.calWinScale(1280, 720, fullScreen, screenW, screenH), 4);
	}

	[Fact]
	public void LocalTestSettingsAreKeptInSceneData()
	{
		// This runs without Engine.Reset, since the asserts read back only the static SceneData
		// fields that initLocalTest writes.
		ServerConfigC.initLocalTest();
		Assert.Equal(("testuser", "cdn.game.example", "test", 0), (SceneData.userID, SceneData.cdn_server, SceneData.channel, SceneData.market));
		Assert.StartsWith("http://center.game.example/hhsy/center/api.php?r=serverlist", SceneData.serverURL);
		Assert.Equal(string.Empty, SceneData.sId);
	}
}
