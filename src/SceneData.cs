/*
 * Holds only static fields, so each value lasts for the whole process and every reader shares it.
 * None is set here except serverRootPath, which starts empty rather than null.
 */
using System.Reflection;

/// <summary>
/// 跨场景保存的数据：服务器、账号、渠道和已加载的程序集
/// </summary>
public class SceneData
{
	public static string serverRootPath = string.Empty;

	public static string center_server;

	public static string cdn_server;

	public static string upload_server;

	public static string single_server;

	public static int single_port;

	public static string single_chatServer;

	public static int single_chatPort;

	public static string userID;

	public static string time;

	public static string flag;

	public static string ip;

	public static int isp;

	public static string sign;

	public static string paltform;

	public static string channel;

	public static int market;

	public static string key;

	public static string serverURL;

	public static string sId;

	public static int CUR_PLATFORM;

	public static bool isPackageAll;

	public static string _channelID;

	public static Assembly protoBuff3;

	/// <summary>
	/// Read by SDKLogoDLL.Start, which adds this assembly's SDKLogo type; null means no game code
	/// has been loaded.
	/// </summary>
	public static Assembly assembly;
}
