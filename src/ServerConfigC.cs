/*
 * Exposes server and account settings as static properties. Every property except SdkConfig reads
 * and writes the matching SceneData field. initLocalTest fills them with fixed values for local
 * development and builds the server-list URL template.
 */
using UnityEngine;

class ServerConfigC
{
	private static string sdkConfig;

	/// <summary>
	/// 本地开发环境用到的默认账号密码
	/// </summary>
	public static void initLocalTest()
	{
		// Overwrites the listed settings only; the single_* servers and ports keep their current
		// values.
		userID = "testuser";
		center_server = "center.game.example";
		cdn_server = "cdn.game.example";
		time = "1234214";
		flag = "hi";
		ip = "10.19.190.21";
		isp = 0;
		sign = "test";
		paltform = "test";
		channel = "test";
		market = 0;
		key = "YOUR_KEY_HERE";
		// Only center_server is inserted now. Placeholders {0}–{5} stand for the platform,
		// channel, timestamp, openid, sign and flag query values and are left for a later
		// string.Format-style substitution.
		serverURL = "http://" + center_server + "/hhsy/center/api.php?r=serverlist&platform={0}&channel={1}&timestamp={2}&openid={3}&sign={4}&flag={5}";
		sId = string.Empty;
	}

	public static string sId
	{
		get
		{
			return SceneData.sId;
		}
		set
		{
			SceneData.sId = value;
		}
	}

	public static string serverURL
	{
		get
		{
			return SceneData.serverURL;
		}
		set
		{
			SceneData.serverURL = value;
		}
	}

	public static string key
	{
		get
		{
			return SceneData.key;
		}
		set
		{
			SceneData.key = value;
		}
	}

	/// <summary>
	/// Set from the fourth sdkConfig token in SDKPlatformC.Init, which also turns it into
	/// ChannelID.
	/// </summary>
	public static int market
	{
		get
		{
			return SceneData.market;
		}
		set
		{
			SceneData.market = value;
		}
	}

	public static string channel
	{
		get
		{
			return SceneData.channel;
		}
		set
		{
			SceneData.channel = value;
		}
	}

	public static string paltform
	{
		get
		{
			return SceneData.paltform;
		}
		set
		{
			SceneData.paltform = value;
		}
	}

	public static string sign
	{
		get
		{
			return SceneData.sign;
		}
		set
		{
			SceneData.sign = value;
		}
	}

	public static int isp
	{
		get
		{
			return SceneData.isp;
		}
		set
		{
			SceneData.isp = value;
		}
	}

	public static string ip
	{
		get
		{
			return SceneData.ip;
		}
		set
		{
			SceneData.ip = value;
		}
	}

	public static string flag
	{
		get
		{
			return SceneData.flag;
		}
		set
		{
			SceneData.flag = value;
		}
	}

	public static string time
	{
		get
		{
			return SceneData.time;
		}
		set
		{
			SceneData.time = value;
		}
	}

	public static int single_chatPort
	{
		get
		{
			return SceneData.single_chatPort;
		}
		set
		{
			SceneData.single_chatPort = value;
		}
	}

	public static int single_port
	{
		get
		{
			return SceneData.single_port;
		}
		set
		{
			SceneData.single_port = value;
		}
	}

	public static string single_chatServer
	{
		get
		{
			return SceneData.single_chatServer;
		}
		set
		{
			SceneData.single_chatServer = value;
		}
	}

	public static string single_server
	{
		get
		{
			return SceneData.single_server;
		}
		set
		{
			SceneData.single_server = value;
		}
	}

	public static string cdn_server
	{
		get
		{
			return SceneData.cdn_server;
		}
		set
		{
			SceneData.cdn_server = value;
		}
	}

	public static string center_server
	{
		get
		{
			return SceneData.center_server;
		}
		set
		{
			SceneData.center_server = value;
		}
	}

	public static string userID
	{
		get
		{
			return SceneData.userID;
		}
		set
		{
			SceneData.userID = value;
		}
	}

	/// <summary>
	/// Held in this class rather than SceneData. SDKPlatformC.Init fills it from the
	/// loading/sdkConfig resource.
	/// </summary>
	public static string SdkConfig
	{
		get
		{
			return sdkConfig;
		}
		set
		{
			sdkConfig = value;
		}
	}
}
