// NGUI replacement (NGUI is not available here): the widgets and helpers that the scripts call,
// written from their callers. Widgets hold their state; nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISpriteData
{
	public string name;

	public int width;

	public int height;

	public int borderLeft;

	public int borderRight;

	public int borderTop;

	public int borderBottom;
}

public class UIAtlas : MonoBehaviour
{
	public List<UISpriteData> spriteList = new List<UISpriteData>();

	public UISpriteData GetSprite(string name)
	{
		return spriteList.Find(s => s.name == name);
	}
}

public class UIFont : MonoBehaviour
{
}

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight
	}

	public int depth;

	public Pivot pivot = Pivot.Center;

	public Color color = Color.white;

	public int width = 100;

	public int height = 100;

	/// <summary>Keeps the BoxCollider of the widget the widget's size.</summary>
	public bool autoResizeBoxCollider;

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
		BoxCollider box = GetComponent<BoxCollider>();
		if (autoResizeBoxCollider && box != null)
		{
			box.size = new Vector3(w, h, 0f);
		}
	}

	public virtual void MakePixelPerfect()
	{
	}
}

public class UISprite : UIWidget
{
	public enum Type
	{
		Simple,
		Sliced
	}

	public UIAtlas atlas;

	public string spriteName;

	public Type type;

	/// <summary>Takes the size of the sprite in the atlas.</summary>
	public override void MakePixelPerfect()
	{
		UISpriteData sprite = atlas != null ? atlas.GetSprite(spriteName) : null;
		if (sprite != null)
		{
			SetDimensions(sprite.width, sprite.height);
		}
	}
}

public class UISlicedSprite : UISprite
{
}

public class UILabel : UIWidget
{
	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight
	}

	public enum Effect
	{
		None,
		Shadow,
		Outline
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always
	}

	public string text = string.Empty;

	public UIFont bitmapFont;

	public int fontSize = 16;

	public NGUIText.Alignment alignment;

	public Overflow overflowMethod;

	public Effect effectStyle;

	public Color effectColor;

	public Crispness keepCrispWhenShrunk;

	public int spacingY;

	/// <summary>The label's font, whichever kind it is; only bitmap fonts exist here.</summary>
	public UnityEngine.Object ambigiousFont
	{
		get { return bitmapFont; }
		set { bitmapFont = value as UIFont; }
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;

	public Shader shader;
}

public class UIPanel : MonoBehaviour
{
	public enum RenderQueue
	{
		Automatic,
		StartAt,
		Explicit
	}

	public int depth;

	public float alpha = 1f;

	public RenderQueue renderQueue;

	public int startingRenderQueue = 3000;
}

public class UIRoot : MonoBehaviour
{
	public enum Scaling
	{
		PixelPerfect,
		FixedSize,
		FixedSizeOnMobiles
	}

	public Scaling scalingStyle;

	public int manualHeight = 720;

	public int minimumHeight = 320;

	public int maximumHeight = 1536;
}

/// <summary>Receives the click message that NGUI sends to the object under the touch.</summary>
public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);

	public VoidDelegate onClick;

	private void OnClick()
	{
		if (onClick != null)
		{
			onClick(gameObject);
		}
	}

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		return listener != null ? listener : go.AddComponent<UIEventListener>();
	}
}

public static class NGUITools
{
	/// <summary>A new child object on the parent's layer, with the component.</summary>
	public static T AddChild<T>(GameObject parent) where T : Component
	{
		GameObject go = new GameObject(typeof(T).Name);
		go.layer = parent.layer;
		go.transform.parent = parent.transform;
		return go.AddComponent<T>();
	}

	public static T AddWidget<T>(GameObject go) where T : UIWidget
	{
		return AddChild<T>(go);
	}

	/// <summary>Adds (or finds) the object's BoxCollider, sized to cover its widgets.</summary>
	public static BoxCollider AddWidgetCollider(GameObject go)
	{
		BoxCollider box = go.GetComponent<BoxCollider>();
		if (box == null)
		{
			box = go.AddComponent<BoxCollider>();
		}
		int w = 0;
		int h = 0;
		foreach (UIWidget widget in go.GetComponentsInChildren<UIWidget>())
		{
			w = Math.Max(w, widget.width);
			h = Math.Max(h, widget.height);
		}
		box.size = new Vector3(w, h, 0f);
		return box;
	}
}

public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified
	}
}

public static class NGUIDebug
{
	public static void Log(params object[] objs)
	{
		Debug.Log(string.Join(", ", objs));
	}
}
