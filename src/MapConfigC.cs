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
		GameObject gameObject = null;
		for (int i = 0; i < uiroot.Length; i++)
		{
			gameObject = GameObject.Find(uiroot[i]);
			if (gameObject != null)
			{
				break;
			}
		}
		if (gameObject == null)
		{
			return;
		}
		UIRoot component = gameObject.GetComponent<UIRoot>();
		if (component == null)
		{
			return;
		}
		float num2 = (float)Screen.width / (float)Screen.height;
		if (num2 >= 1.77f)
		{
			component.scalingStyle = UIRoot.Scaling.FixedSize;
			component.manualHeight = DEFAULT_HEIGHT;
			component.minimumHeight = DEFAULT_HEIGHT;
			component.maximumHeight = DEFAULT_HEIGHT;
			scaleRatio = (float)Screen.height * 1f / (float)DEFAULT_HEIGHT;
		}
		else
		{
			component.scalingStyle = UIRoot.Scaling.FixedSize;
			scaleRatio = (float)Screen.width * 1f / (float)DEFAULT_WIDTH;
			int num3 = (int)((float)Screen.height / scaleRatio);
			component.manualHeight = num3;
			component.minimumHeight = num3;
			component.maximumHeight = num3;
		}
		V_width = (int)((float)Screen.width / scaleRatio);
		V_height = (int)((float)Screen.height / scaleRatio);
		float num4 = (float)V_width / 1f / (float)V_height;
		float num5 = 1.7778f;
		if (num4 > num5)
		{
			bgWidth = (int)((float)V_height * num5);
			bgHeight = V_height;
		}
		else
		{
			bgWidth = V_width;
			bgHeight = (int)((float)V_width / num5);
		}
	}
}
