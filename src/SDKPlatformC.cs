/*
 * Reads the channel settings from a space-separated text resource and stores the platform, package
 * flag, channel, market and version as shared static state. Most of that state is kept in
 * SceneData. Init must run before CUR_PLATFORM and ChannelID hold configured values.
 */
using System;
using UnityEngine;

public class SDKPlatformC
{
	public static string version;

	public static SDKPlatformCType CUR_PLATFORM
	{
		get
		{
			return (SDKPlatformCType)SceneData.CUR_PLATFORM;
		}
		set
		{
			SceneData.CUR_PLATFORM = (int)value;
		}
	}

	public static bool IsPackageAll
	{
		get
		{
			return SceneData.isPackageAll;
		}
		set
		{
			SceneData.isPackageAll = value;
		}
	}

	/// <summary>
	/// 读取sdkconfig.txt
	/// cur_platform是当前渠道is_packageall是否全渠道测试包地址
	/// </summary>
	public static void Init()
	{
		// A non-empty resource replaces any SdkConfig set earlier. With neither, Init logs and
		// returns, leaving the existing values untouched.
		TextAsset textAsset = Resources.Load<TextAsset>("loading/sdkConfig");
		if (textAsset != null && !string.IsNullOrEmpty(textAsset.text))
		{
			ServerConfigC.SdkConfig = textAsset.text;
		}
		if (string.IsNullOrEmpty(ServerConfigC.SdkConfig))
		{
			NGUIDebug.Log("未读取到sdkConfig配置文件");
			return;
		}
		// Tokens in order are: package flag, platform name or "nosdk" (case-insensitive), channel,
		// market number and version, so "true nosdk" sets only the flag. Malformed tokens make
		// bool.Parse, Enum.Parse or int.Parse throw, and a single token fails at config[1].
		string[] config = ServerConfigC.SdkConfig.Split(' ');
		IsPackageAll = bool.Parse(config[0]);
		if (!config[1].ToLower().Equals("nosdk"))
		{
			CUR_PLATFORM = (SDKPlatformCType)Enum.Parse(typeof(SDKPlatformCType), config[1], true);
			if (config.Length > 2)
			{
				ServerConfigC.channel = config[2];
				if (config.Length > 3)
				{
					ServerConfigC.market = int.Parse(config[3]);
				}
				if (config.Length > 4)
				{
					version = config[4];
				}
			}
		}
		// ChannelID is the market number as text, except on yijie, where the Android activity is
		// asked for it instead.
		if (CUR_PLATFORM != SDKPlatformCType.yijie)
		{
			ChannelID = ServerConfigC.market + string.Empty;
		}
		else
		{
			GetChannelID();
		}
	}

	public static string ChannelID
	{
		get
		{
			return SceneData._channelID;
		}
		set
		{
			SceneData._channelID = value;
		}
	}

	/// <summary>
	/// Calls GetChannelID on the current Android activity through JNI and does not read a result.
	/// It only works on Android.
	/// </summary>
	public static void GetChannelID()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				androidJavaObject.Call("GetChannelID", new object[0]);
			}
		}
	}
}
