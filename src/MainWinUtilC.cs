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
		float num = screenW - (float)((!isFullScreen) ? widthGap : 0);
		float num2 = screenH - (float)((!isFullScreen) ? heightGap : 0);
		float num3 = num2 / (float)winH;
		float num4 = num3 * (float)winW;
		float num5 = num2;
		if (num4 > num)
		{
			float num6 = num / num4;
			num4 = num;
			num5 *= num6;
		}
		float num8 = num5 / (float)winH;
		return num8;
	}
}
