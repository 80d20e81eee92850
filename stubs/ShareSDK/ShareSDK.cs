// Stand-in for ShareSDK (a social share service): logs each call; a share menu answers Success at once.
using System;
using System.Collections;

namespace cn.sharesdk.unity3d
{
	public enum PlatformType
	{
		SinaWeibo,
		QZone,
		WeChatSession,
		WeChatTimeline,
		QQ,
		Any
	}

	public enum ResponseState
	{
		Success,
		Fail
	}

	public enum ContentType
	{
		Image = 2
	}

	public enum MenuArrowDirection
	{
		Up
	}

	public delegate void ShareResultEvent(ResponseState state, PlatformType type, Hashtable shareInfo, Hashtable error, bool end);

	public static class ShareSDK
	{
		public static void open(string appKey)
		{
			Console.WriteLine("[ShareSDK] open " + appKey);
		}

		public static void setCallbackObjectName(string objectName)
		{
			Console.WriteLine("[ShareSDK] callback object " + objectName);
		}

		public static void setPlatformConfig(PlatformType type, Hashtable config)
		{
			Console.WriteLine("[ShareSDK] config " + type + " " + config.toJson());
		}

		/// <summary>
		/// Calls resultHandler at once with Success, the first listed platform (Any when none) and
		/// the content itself as shareInfo; error is null and end true.
		/// </summary>
		public static void showShareMenu(PlatformType[] platforms, Hashtable content, int x, int y, MenuArrowDirection direction, ShareResultEvent resultHandler)
		{
			PlatformType type = (platforms != null && platforms.Length > 0) ? platforms[0] : PlatformType.Any;
			Console.WriteLine("[ShareSDK] share to " + type + ": " + content.toJson());
			if (resultHandler != null)
			{
				resultHandler(ResponseState.Success, type, content, null, true);
			}
		}
	}
}
