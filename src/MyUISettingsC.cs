/*
 * Holds static references to the UI font and the atlases shared by the interface. Atlases stay
 * null until they are assigned from outside, while the font loads from Resources on first read.
 */
using UnityEngine;

public class MyUISettingsC
{
	private static UIFont massetFont;

	private static UIFont yuantiFont;

	private static UIAtlas _atlas1;

	private static UIAtlas _atlas2;

	private static UIAtlas _atlas3;

	private static UIAtlas mAutoUpdate;

	private static UIAtlas _number;

	/// <summary>
	/// Returns the same object as font, so reading it also triggers the lazy load.
	/// </summary>
	public static UIFont assetFont
	{
		get
		{
			return font;
		}
	}

	public static UIAtlas atlasAutoUpdate
	{
		get
		{
			return mAutoUpdate;
		}
		set
		{
			mAutoUpdate = value;
		}
	}

	public static UIAtlas atlas
	{
		get
		{
			return _atlas1;
		}
		set
		{
			_atlas1 = value;
		}
	}

	public static UIAtlas atlas2
	{
		get
		{
			return _atlas2;
		}
		set
		{
			_atlas2 = value;
		}
	}

	public static UIAtlas atlas3
	{
		get
		{
			return _atlas3;
		}
		set
		{
			_atlas3 = value;
		}
	}

	/// <summary>
	/// Loaded on first access and cached. If the load fails, the getter returns null and tries
	/// again on the next read.
	/// </summary>
	public static UIFont font
	{
		get
		{
			if (yuantiFont == null)
			{
				yuantiFont = Resources.Load("font/yuanti_font", typeof(UIFont)) as UIFont;
			}
			return yuantiFont;
		}
		set
		{
			yuantiFont = value;
		}
	}

	public static UIAtlas number
	{
		get
		{
			return _number;
		}
		set
		{
			_number = value;
		}
	}
}
