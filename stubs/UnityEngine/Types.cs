// Stand-in for Unity's UnityEngine (Unity is not rebuilt): values, host settings, input, log and
// the Android bridge, with only the members that the scripts call.
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace UnityEngine
{
	public record struct Vector3(float x, float y, float z)
	{
		public static Vector3 zero
		{
			get { return new Vector3(0f, 0f, 0f); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1f, 1f, 1f); }
		}
	}

	public record struct Quaternion(float x, float y, float z, float w)
	{
		public static Quaternion identity
		{
			get { return new Quaternion(0f, 0f, 0f, 1f); }
		}
	}

	public record struct Color(float r, float g, float b, float a)
	{
		public static Color white
		{
			get { return new Color(1f, 1f, 1f, 1f); }
		}

		public static Color gray
		{
			get { return new Color(0.5f, 0.5f, 0.5f, 1f); }
		}
	}

	public record struct Color32(byte r, byte g, byte b, byte a)
	{
		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf
	{
		public static float Max(float a, float b)
		{
			return Math.Max(a, b);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return random.Next(min, max);
		}
	}

	public enum RuntimePlatform
	{
		OSXEditor,
		WindowsPlayer,
		WindowsWebPlayer,
		WindowsEditor,
		IPhonePlayer,
		Android
	}

	/// <summary>The host sets platform and paths; Quit raises the flag the host waits for.</summary>
	public static class Application
	{
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;

		public static string dataPath { get; set; }

		public static string persistentDataPath { get; set; }

		public static bool hasQuit { get; set; }

		public static void Quit()
		{
			hasQuit = true;
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;
	}

	/// <summary>time is the game clock, one fixed step a frame; realtimeSinceStartup is the wall clock.</summary>
	public static class Time
	{
		private static readonly Stopwatch clock = Stopwatch.StartNew();

		internal const float deltaTime = 1f / 60f;

		internal static float time;

		public static float realtimeSinceStartup
		{
			get { return (float)clock.Elapsed.TotalSeconds; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>Host side: the key goes down in the next frame.</summary>
		public static void PressKey(KeyCode key)
		{
			keys.Add(key);
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return keys.Contains(key);
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		internal static void LogException(Exception e)
		{
			Console.WriteLine(e);
		}
	}

	public class BoxCollider : Component
	{
		public Vector3 size;

		public Vector3 center;
	}

	/// <summary>Device stand-in: there is no Java side, so calls are logged and nothing answers.</summary>
	public class AndroidJavaObject : IDisposable
	{
		private readonly string className;

		public AndroidJavaObject(string className)
		{
			this.className = className;
		}

		public T GetStatic<T>(string fieldName)
		{
			Debug.Log("Android: " + className + "." + fieldName);
			return typeof(T) == typeof(AndroidJavaObject) ? (T)(object)new AndroidJavaObject(className + "." + fieldName) : default(T);
		}

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + className + "." + methodName + "(), no device answers");
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className)
		{
		}
	}
}
