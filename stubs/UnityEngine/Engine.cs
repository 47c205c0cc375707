// Stand-in for Unity's player loop (Unity is not rebuilt): the host-side API, which Unity itself
// does not have, that runs the frames of the scene built by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();

		internal static readonly List<Invocation> invocations = new List<Invocation>();

		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>
		/// One frame: Start for components not yet started, FixedUpdate, Update, then the coroutines
		/// running since the frame began, then the Invoke calls that are due.
		/// </summary>
		public static void Frame()
		{
			List<Coroutine> running = coroutines.ToList();
			Time.time += Time.deltaTime;
			List<MonoBehaviour> behaviours = GameObject.scene.ToList().SelectMany(go => go.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour behaviour in behaviours.Where(b => !b.started && IsLive(b)))
			{
				behaviour.started = true;
				if (Call(behaviour, "Start", null) is IEnumerator routine)
				{
					behaviour.StartCoroutine(routine);
				}
			}
			foreach (string method in new[] { "FixedUpdate", "Update" })
			{
				foreach (MonoBehaviour behaviour in behaviours.Where(b => b.started && IsLive(b)))
				{
					Call(behaviour, method, null);
				}
			}
			foreach (Coroutine coroutine in running.Where(coroutines.Contains))
			{
				if (!coroutine.owner || !coroutine.Step())
				{
					coroutines.Remove(coroutine);
				}
			}
			foreach (Invocation invocation in invocations.ToList().Where(i => i.time <= Time.time && invocations.Contains(i)))
			{
				invocation.time += invocation.repeatRate;
				if (invocation.repeatRate <= 0f || !invocation.owner)
				{
					invocations.Remove(invocation);
				}
				if (invocation.owner)
				{
					Call(invocation.owner, invocation.methodName, null);
				}
			}
			Input.keys.Clear();
		}

		/// <summary>Runs frames until the condition holds or the seconds have passed; true when it holds.</summary>
		public static bool Run(Func<bool> until, float seconds)
		{
			Stopwatch clock = Stopwatch.StartNew();
			while (!until())
			{
				if (clock.Elapsed.TotalSeconds > seconds)
				{
					return false;
				}
				Frame();
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>Unloads the scene and clears the host settings, as a new start of the player.</summary>
		public static void Reset()
		{
			GameObject.scene.ToList().ForEach(Object.Destroy);
			coroutines.Clear();
			invocations.Clear();
			Input.keys.Clear();
			Application.hasQuit = false;
			Application.platform = RuntimePlatform.WindowsEditor;
			Screen.width = 1280;
			Screen.height = 720;
		}

		private static bool IsLive(MonoBehaviour behaviour)
		{
			return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
		}

		/// <summary>Calls a method by name, private ones included; an exception is logged, as in Unity.</summary>
		internal static object Call(Component target, string methodName, object value)
		{
			(Type, string) key = (target.GetType(), methodName);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = key.Item1; type != null && method == null; type = type.BaseType)
				{
					method = type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).FirstOrDefault(m => m.Name == methodName);
				}
				methods[key] = method;
			}
			try
			{
				return method?.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}
	}
}
