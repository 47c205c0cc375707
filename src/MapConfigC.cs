/*
 * Computes the NGUI virtual screen size for the device and the largest 16:9 rectangle that fits
 * inside it. Both results go into static fields read by other UI code. updateScreen configures the
 * first UI root it finds among three names, and returns early if none exists or it has no UIRoot.
 */
using UnityEngine;

public class MapConfigC
{
	public static int DEFAULT_WIDTH = 1280;

	public static int DEFAULT_HEIGHT = 720;

	public static int DEFAULT_H_WIDTH = 640;

	public static int DEFAULT_H_HEIGHT = 360;

	public static int V_width = 1280;

	public static int V_height = 720;

	public static int bgWidth = 1280;

	public static int bgHeight = 720;

	private static float scaleRatio = 0f;

	private static string[] uiroot = new string[3]
	{
		"UI Root (2D)",
		"CodeUpdate",
		"AutoUpdate"
	};

	public static void updateScreen()
	{
		GameObject root = null;
		for (int i = 0; i < uiroot.Length; i++)
		{
			root = GameObject.Find(uiroot[i]);
			if (root != null)
			{
				break;
			}
		}
		if (root == null)
		{
			return;
		}
		UIRoot uiRoot = root.GetComponent<UIRoot>();
		if (uiRoot == null)
		{
			return;
		}
		float screenAspect = (float)Screen.width / Screen.height;
		// Views at about 16:9 or wider keep a fixed virtual height of 720. Narrower ones keep a
		// virtual width of 1280 and derive the height: a 2048x1536 screen gives scaleRatio 1.6 and
		// a height of 960.
		if (screenAspect >= 1.77f)
		{
			uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
			uiRoot.manualHeight = DEFAULT_HEIGHT;
			uiRoot.minimumHeight = DEFAULT_HEIGHT;
			uiRoot.maximumHeight = DEFAULT_HEIGHT;
			scaleRatio = (float)Screen.height / DEFAULT_HEIGHT;
		}
		else
		{
			uiRoot.scalingStyle = UIRoot.Scaling.FixedSize;
			scaleRatio = (float)Screen.width / DEFAULT_WIDTH;
			int height = (int)(Screen.height / scaleRatio);
			uiRoot.manualHeight = height;
			uiRoot.minimumHeight = height;
			uiRoot.maximumHeight = height;
		}
		V_width = (int)(Screen.width / scaleRatio);
		V_height = (int)(Screen.height / scaleRatio);
		float viewAspect = (float)V_width / V_height;
		float bgAspect = 1.7778f;
		// Fits a 16:9 box inside the view. Views wider than that are limited by height, all others
		// by width.
		if (viewAspect > bgAspect)
		{
			bgWidth = (int)(V_height * bgAspect);
			bgHeight = V_height;
		}
		else
		{
			bgWidth = V_width;
			bgHeight = (int)(V_width / bgAspect);
		}
	}
}
