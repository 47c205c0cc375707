// The screens and UI helpers on the engine stand-in, with the sample's atlases
// and images (served from the CDN folder v1 where the scripts read the CDN).
using System.IO;
using UnityEngine;
using Xunit;
using static Sample;

public class ScreenTests
{
	[Fact]
	public void LoadingScreenShowsProgressFadesOutMovesAndDisposes()
	{
		Fresh();
		UseCdnFolder();
		GameObject anchor = Child(null, "Anchor");
		LoadingScreenC screen = LoadingScreenC.getInstance();
		// LoadingScreenC.getInstance attaches the screen under the object named "Anchor" that was
		// made on the line above.
		Assert.Same(anchor.transform, screen.transform.parent);
		screen.show(0, 30);
		// The atlas and the picture arrive over several frames, so the test waits until the
		// Foreground sprite exists and the picture has a texture.
		Frames(() => GameObject.Find("Foreground") != null && GameObject.Find("pic").GetComponent<UITexture>().mainTexture != null);
		UIPanel panel = GameObject.Find("mcContain").GetComponent<UIPanel>();
		UILabel label = GameObject.Find("loadBar").GetComponent<LoadProgressBarC>().GetComponentInChildren<UILabel>();
		// Mode 0 puts the panel at depth 0 and shows the update-check text.
		Assert.Equal(0, panel.depth);
		Assert.Equal("正在检查更新.....", label.text);
		// A value of 150 is out of range, so barValue is clamped to 100 and the foreground takes
		// its full width of 595.
		screen.setPrgress("x", 150);
		Assert.Equal(100, screen.barValue);
		Assert.Equal(595, GameObject.Find("Foreground").GetComponent<UISlicedSprite>().width);

		// A show followed at once by hide leaves the alpha at 1 for 30 frames. Only after that
		// does the panel fade, until the object deactivates with an alpha of zero or below.
		screen.show(0);
		screen.hide();
		for (int i = 0; i < 30; i++)
		{
			Engine.Frame();
		}
		Assert.Equal(1f, panel.alpha);
		Frames(() => !screen.gameObject.activeSelf);
		Assert.True(panel.alpha <= 0f);

		// Mode 1 raises the panel to depth 50 and switches to the loading text.
		screen.show(1);
		Assert.Equal(50, panel.depth);
		Assert.Equal("加载中.....", label.text);

		// changeScene from CODE_UPDATE to BEGIN_LOAD moves the screen under the
		// AutoUpdate/Camera/Anchor chain, destroys CodeUpdate and puts the depth back to 0.
		GameObject autoUpdate = Child(Child(Child(null, "AutoUpdate"), "Camera"), "Anchor");
		Child(null, "CodeUpdate");
		screen.changeScene(LoadingScreenC.CODE_UPDATE, LoadingScreenC.BEGIN_LOAD);
		Assert.Same(autoUpdate.transform, screen.transform.parent);
		Assert.Null(GameObject.Find("CodeUpdate"));
		Assert.Equal(0, panel.depth);

		screen.dispose();
		// A destroyed Unity object compares equal to null through the overloaded ==, so this
		// checks that dispose destroyed the component.
		Assert.True(screen == null);
		Assert.Null(GameObject.Find("LoadingScreenC"));
	}

	[Fact]
	public void ProgressBarLoadsItsAtlasSizesTheForegroundAndOrdersDepths()
	{
		Fresh();
		UseCdnFolder();
		LoadProgressBarC bar = UICreateC.create<LoadProgressBarC>(Child(null, "Anchor"));
		bar.setText("before");
		Frames(() => bar.bg != null);
		UISlicedSprite fg = GameObject.Find("Foreground").GetComponent<UISlicedSprite>();
		UILabel label = bar.GetComponentInChildren<UILabel>();
		Assert.Same(MyUISettingsC.atlasAutoUpdate, fg.atlas);
		Assert.Equal("progressBar_bg", bar.bg.spriteName);
		Assert.Equal("before", label.text);
		bar.setValue(50);
		// The width scales from the full 595, so 50 gives 595*50/100 = 297.5, which becomes 297.
		Assert.Equal(297, fg.width);
		bar.setValue(2);
		// The value 2 would give 11.9, but the width comes out as 30, so a floor of 30 applies.
		Assert.Equal(30, fg.width);
		bar.setText("after");
		Assert.Equal("after", label.text);
		bar.setDepth(10);
		// The label sits 3 above the background and the foreground sits 1 above it, so the label
		// stays on top.
		Assert.Equal((10, 11, 13), (bar.bg.depth, fg.depth, label.depth));

		bar.dispose();
		// The atlas file is moved away while a new bar is created and put back a second later. bg
		// still stays null, so a failed load is not tried again.
		File.Move(Cdn + "/uiatlas/autoUpdate.ab", Root + "/autoUpdate.ab");
		LoadProgressBarC missing = UICreateC.create<LoadProgressBarC>(Child(null, "Anchor"));
		Engine.Run(() => false, 1f);
		File.Move(Root + "/autoUpdate.ab", Cdn + "/uiatlas/autoUpdate.ab");
		Engine.Run(() => false, 1f);
		Assert.Null(missing.bg);
	}

	[Fact]
	public void BackgroundLoadsItsImageAtItsSizeGraysAndUnloads()
	{
		Fresh();
		UseCdnFolder();
		// The texture takes the requested 300x200 size and also the depth set afterwards.
		SimpleBgC bg = UICreateC.createSimpleBgC(Child(null, "Anchor"), "loading/loading1.jpg", 0, 0, 300, 200);
		bg.depth = 4;
		Frames(() => GameObject.Find("pic")?.GetComponent<UITexture>().mainTexture != null);
		UITexture pic = GameObject.Find("pic").GetComponent<UITexture>();
		Assert.Equal((300, 200, 4), (pic.width, pic.height, pic.depth));
		bg.setGray(true);
		Assert.Equal(Color.gray, pic.color);
		bg.setGray(false);
		Assert.Equal(Color.white, pic.color);
		Texture loaded = pic.mainTexture;
		// The new Url points at a file that does not exist yet. When the file appears a second
		// later it is still not picked up, and the earlier texture stays in place.
		bg.Url = "loading/later.jpg";
		Engine.Run(() => false, 1f);
		File.Copy(Cdn + "/images/loading/loading1.jpg", Cdn + "/images/loading/later.jpg");
		Engine.Run(() => false, 1f);
		Assert.Same(loaded, pic.mainTexture);
		// Unload empties Url, and after that setGray no longer tints the picture.
		bg.Unload();
		Assert.Equal(string.Empty, bg.Url);
		bg.setGray(true);
		Assert.Equal(Color.white, pic.color);
	}

	[Fact]
	public void TipDialogCallsTheClickedButtonsCallbackAndCloses()
	{
		Fresh();
		MyUISettingsC.atlasAutoUpdate = Atlas("autoUpdate");
		Child(null, "Anchor");
		int clicked = 0;
		// The first callback belongs to the confirm button (Button1) and the second to the cancel
		// button (Button2).
		TipDialogC.Show("tip", () => clicked = 1, () => clicked = 2);
		Frames(() => Label("Button2") == "取消");
		Assert.Equal("确定", Label("Button1"));
		UISprite skin = GameObject.Find("Button2").GetComponent<ButtonC>().GetComponentInChildren<UISprite>();
		Assert.Equal(2, skin.depth);
		// Pressing swaps the button skin to the pressed sprite, and releasing swaps it back.
		GameObject.Find("Button2").SendMessage("OnPress", true);
		Assert.Equal("Button_pressedImage", skin.spriteName);
		GameObject.Find("Button2").SendMessage("OnPress", false);
		Assert.Equal("Button_defaultImage", skin.spriteName);
		Click("Button2");
		Assert.Equal(2, clicked);
		Assert.False(TipDialogC.IsOpen());

		TipDialogC.Show("tip", () => clicked = 1);
		// The style is set after Show and before the frames that build the dialog, so the dialog
		// opens with one button and a close control.
		TipDialogC.style = 1;
		Frames(() => GameObject.Find("close") != null && Label("Button1") != null);
		Assert.True(TipDialogC.IsOpen());
		Assert.Null(GameObject.Find("Button2"));
		// clicked keeps its earlier value of 2, so close does not run the confirm callback.
		// Closing also resets style to 0.
		Click("close");
		Assert.Equal(2, clicked);
		Assert.False(TipDialogC.IsOpen());
		Assert.Equal(0, TipDialogC.style);

		TipDialogC.Show("tip", () => clicked = 1);
		Frames(() => Label("Button1") != null);
		Click("Button1");
		Assert.Equal(1, clicked);
	}

	[Fact]
	public void UICreateFindsTheAtlasSlicesBorderedSpritesAndWiresClicks()
	{
		Fresh();
		MyUISettingsC.atlas = Atlas("iconantlas2");
		MyUISettingsC.atlas2 = Atlas("iconantlas1");
		MyUISettingsC.atlas3 = Atlas("autoUpdate");
		GameObject p = Child(null, "p");
		GameObject clicked = null;
		// Each sprite is taken from whichever atlas holds it. Passing a click handler adds a
		// BoxCollider sized to the sprite, here 160x220.
		UISprite girl = UICreateC.createUISprite(p, "girl", 1, 2, go => clicked = go);
		Assert.Same(MyUISettingsC.atlas3, girl.atlas);
		Assert.Equal(UISprite.Type.Simple, girl.type);
		Assert.Equal(new Vector3(160, 220, 0), girl.GetComponent<BoxCollider>().size);
		girl.gameObject.SendMessage("OnClick");
		Assert.Same(girl.gameObject, clicked);

		// black_bg comes out sliced, and with no handler it gets no collider.
		UISprite black = UICreateC.createUISprite(p, "black_bg");
		Assert.Same(MyUISettingsC.atlas2, black.atlas);
		Assert.Equal(UISprite.Type.Sliced, black.type);
		Assert.Null(black.GetComponent<BoxCollider>());

		Assert.Equal(Color.white, UICreateC.createLabel(p, "a").color);
		Assert.Equal(new Color(0, 0, 0, 1), UICreateC.createBlackLabel(p, "b").color);
		SimpleBgC bg = UICreateC.createSimpleBgC(p, string.Empty, 5, 6, 30, 40);
		Assert.Equal((30, 40, new Vector3(5, 6, 0)), (bg.width, bg.height, bg.transform.localPosition));

		ButtonC button = UICreateC.createButton(p, "ok", 7, 8);
		// The object is renamed so that the Label helper can find it by "ok".
		button.gameObject.name = "ok";
		Frames(() => Label("ok") != null);
		Assert.Equal(("ok", 18), (button.label.text, button.label.fontSize));
		Assert.Equal(new Vector3(85, 45, 0), button.GetComponent<BoxCollider>().size);
	}

	[Fact]
	public void LoadResourceLoadsTheIconAtlasesSkippingLoadedOnes()
	{
		Fresh();
		UIAtlas number = Atlas("autoUpdate");
		// An atlas assigned beforehand is kept and not replaced by the loader.
		MyUISettingsC.number = number;
		Child(null, "loader").AddComponent<LoadResourceC>();
		Frames(() => MyUISettingsC.atlas2 != null);
		Assert.Same(number, MyUISettingsC.number);
		Assert.NotNull(MyUISettingsC.atlas.GetSprite("black_bg"));
		Assert.NotNull(MyUISettingsC.atlas3);

		// With the iconantlas3 file deleted, atlas3 stays null while atlas2 still loads.
		File.Delete(Inlay + "/uiatlas/iconantlas3.ab");
		MyUISettingsC.atlas3 = MyUISettingsC.atlas2 = null;
		Child(null, "loader").AddComponent<LoadResourceC>();
		Frames(() => MyUISettingsC.atlas2 != null);
		Assert.Null(MyUISettingsC.atlas3);
	}

	[Fact]
	public void ImageButtonShowsHoverAndPressSprites()
	{
		Engine.Reset();
		GameObject button = Child(null, "button");
		UISprite sprite = NGUITools.AddWidget<UISprite>(button);
		ImageButtonTestC image = button.AddComponent<ImageButtonTestC>();
		image.normalSprite = "normal";
		image.hoverSprite = "hover";
		image.pressedSprite = "pressed";
		// One frame runs before the messages so that the component is initialised.
		Engine.Frame();
		button.SendMessage("OnHover", true);
		Assert.Equal("hover", sprite.spriteName);
		button.SendMessage("OnPress", true);
		Assert.Equal("pressed", sprite.spriteName);
		// Releasing goes back to the normal sprite even though a hover was sent earlier.
		button.SendMessage("OnPress", false);
		Assert.Equal("normal", sprite.spriteName);
	}
}
