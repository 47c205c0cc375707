/*
 * Each setter stores its value for Start and, once Start has built the widgets, also applies it.
 * setSize after Start reaches only the background, so the label keeps the size it got in Start.
 * Clicks pass this button's object to onClick.
 */
using UnityEngine;

/// <summary>
/// 按钮：样式Button的皮肤作背景（按下时downSkin）和文字，点击时回调onClick
/// 背景和文字在Start中创建，之前的设置在Start时生效
/// </summary>
public class ButtonC : MonoBehaviour
{
	private const string STYLE = "Button";

	public UIAtlas atlas;

	public UILabel label;

	public UIEventListener.VoidDelegate onClick;

	private UISprite bg;

	private string text = string.Empty;

	private int w = 85;

	private int h = 45;

	private int depth;

	private int fontSize = 18;

	private void Start()
	{
		bg = NGUITools.AddWidget<UISprite>(gameObject);
		bg.name = "Background";
		bg.atlas = atlas;
		bg.type = UISprite.Type.Sliced;
		bg.spriteName = StyleC.getValue(STYLE, "upSkin");
		bg.SetDimensions(w, h);
		label = NGUITools.AddWidget<UILabel>(gameObject);
		label.name = "Label";
		label.bitmapFont = MyUISettingsC.font;
		label.text = text;
		label.fontSize = fontSize;
		label.SetDimensions(w, h);
		// Runs after both widgets exist, because setDepth checks only bg before it writes to
		// label; depth 5 gives the background 5 and the label 6, above it.
		setDepth(depth);
		// Added last so it can take the widgets' size; NGUI sends OnPress and OnClick only to
		// objects that have a collider.
		NGUITools.AddWidgetCollider(gameObject);
	}

	public int FontSize
	{
		set
		{
			fontSize = value;
			if (label != null)
			{
				label.fontSize = value;
			}
		}
	}

	public void setText(string value)
	{
		text = value;
		if (label != null)
		{
			label.text = value;
		}
	}

	public void setSize(int w, int h)
	{
		this.w = w;
		this.h = h;
		if (bg != null)
		{
			bg.SetDimensions(w, h);
		}
	}

	public void setLocation(float x, float y, float z)
	{
		transform.localPosition = new Vector3(x, y, z);
	}

	public void setDepth(int d)
	{
		depth = d;
		if (bg != null)
		{
			bg.depth = d;
			label.depth = d + 1;
		}
	}

	private void OnPress(bool pressed)
	{
		if (bg != null)
		{
			bg.spriteName = StyleC.getValue(STYLE, pressed ? "downSkin" : "upSkin");
		}
	}

	private void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}
}
