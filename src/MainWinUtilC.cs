// 窗口工具类

using UnityEngine;

public class MainWinUtilC
{
	// 宽高的间隙
	private static int widthGap = 110;

	private static int heightGap = 86;

	/// <summary>
	/// 计算窗口缩放比
	/// </summary>
	/// <param name="winW">窗口宽度</param>
	/// <param name="winH">窗口高度</param>
	/// <param name="isFullScreen">是否全屏</param>
	/// <param name="screenW">屏幕宽度</param>
	/// <param name="screenH">屏幕高度</param>
	/// <returns> 缩放比 </returns>
	public static float calWinScale(int winW, int winH, bool isFullScreen, float screenW, float screenH)
	{
		float availableW = screenW - (!isFullScreen ? widthGap : 0);
		float availableH = screenH - (!isFullScreen ? heightGap : 0);
		float scale = availableH / winH;
		float scaledW = scale * winW;
		float scaledH = availableH;
		if (scaledW > availableW)
		{
			float shrink = availableW / scaledW;
			scaledW = availableW;
			scaledH *= shrink;
		}
		return scaledH / winH;
	}
}
